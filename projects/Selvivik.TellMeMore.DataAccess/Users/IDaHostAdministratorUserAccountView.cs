/*
 * Read-only view contract for host administrator user accounts: it inherits the reader and
 * transaction contracts but no write contract, and adds a by-host query.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaHostAdministratorUserAccountView : 
		IDaDataReader<HostAdministratorUserAccountView>, IDaTransaction
	{
		Collection<HostAdministratorUserAccountView> SelectAllByHost(SelvivikId hostId);
	}
}
