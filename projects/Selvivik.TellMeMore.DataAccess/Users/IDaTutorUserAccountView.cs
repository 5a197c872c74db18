/*
 * Read-only view contract for tutor user accounts, inheriting only the reader and transaction
 * contracts and adding a by-host query.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaTutorUserAccountView :
		IDaDataReader<TutorUserAccountView>, IDaTransaction
	{
		Collection<TutorUserAccountView> SelectAllByHost(SelvivikId hostId);
	}
}
