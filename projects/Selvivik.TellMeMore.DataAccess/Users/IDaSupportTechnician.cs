/*
 * Data access for support technicians. It adds to the shared access, reader and transaction
 * contracts a host-scoped Add and calls that attach, detach and count the clients linked to a
 * technician.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaSupportTechnician :
		IDaDataAccess<SupportTechnician>, IDaDataReader<SupportTechnician>, IDaTransaction
	{
		void Add(SupportTechnician technician, SelvivikId userId, SelvivikId hostId);
		/// <summary>
		/// Argument order here and in DetachClient is client id first, then technician id.
		/// </summary>
		void AttachClient(SelvivikId clientId, SelvivikId technicianId);
		void DetachClient(SelvivikId clientId, SelvivikId technicianId);
		int  CountClients(SelvivikId technicianId);
	}
}
