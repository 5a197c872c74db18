/*
 * Declares the data-access contract for host administrator records. It combines the shared access,
 * reader and transaction contracts with calls that link an administrator to hosts by id and query
 * administrators per host.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaHostAdministrator
		: IDaDataAccess<HostAdministrator>,
		IDaDataReader<HostAdministrator>,
		IDaTransaction
	{
		void Add(HostAdministrator hostAdministrator, SelvivikId userId);
		void DefineDefaultHostForHostAdministrator(SelvivikId administratorId, SelvivikId hostId);
		/// <summary>
		/// The defaultHost flag lets the new link be marked as the default host at the moment it is
		/// added.
		/// </summary>
		void AddHostToHostAdministrator(SelvivikId administratorId, SelvivikId hostId, bool defaultHost);
		void RemoveHostFromHostAdministrator(SelvivikId administratorId, SelvivikId hostId);
		Collection<HostAdministrator> GetHostAdministratorsForHost(SelvivikId hostId);
		int CountHostAdministrators(SelvivikId hostId);
	}
}
