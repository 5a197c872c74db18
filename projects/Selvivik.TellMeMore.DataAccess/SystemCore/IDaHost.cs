using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Data access for hosts, which own clients, offers and pedagogic groups.
    /// </summary>
    public interface IDaHost : IDaDataAccess<Host>,
        IDaDataReader<Host>, IDaTransaction
    {
        int CountOffers(SelvivikId hostId);

        int CountClients(SelvivikId hostId);

        /// <summary>
        /// Returns an unsigned count, unlike the other count methods.
        /// </summary>
        uint CountActivePupils(SelvivikId hostId);

        /// <summary>
        /// Hosts a user account can administer.
        /// </summary>
        Collection<Host> GetHostListForAdministration(SelvivikId userAccountId);

        /// <summary>
        /// The three setters below choose a host's default offer, client and pedagogic group.
        /// </summary>
        void SetDefaultOffer(SelvivikId hostId, SelvivikId offerId);

        void SetDefaultClient(SelvivikId hostId, SelvivikId clientId);

        void SetDefaultPedagogicGroup(SelvivikId hostId, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Returns only the host id; LoadByClientId loads the whole host.
        /// </summary>
        SelvivikId GetHostIdFromClient(SelvivikId clientId);

        Host LoadByClientId(SelvivikId clientId);

        Host LoadByPedagogicGroupId(SelvivikId pedagogicGroupId);

        /// <summary>
        /// Hosts linked to a host administrator.
        /// </summary>
        Collection<Host> GetHostsForHostAdministrator(SelvivikId hostAdministratorId);

        /// <summary>
        /// Checks if a given host is stored in the system.
        /// </summary>
        /// <param name="hostId">The group we want to check.</param>
        bool HostExists(SelvivikId hostId);

        /// <summary>
        /// Get the Default Host Id by searching in the TutorHost table
        /// </summary>
        SelvivikId GetDefaultHostIdOfTutor(SelvivikId tutorId);

        /// <summary>
        /// Get the Default Host by searching in the TutorHost table joining the Host Entity
        /// </summary>
        Host GetDefaultHostOfTutor(SelvivikId tutorId);

        /// <summary>
        /// All hosts of a tutor; the two methods above return only the default one.
        /// </summary>
        Collection<Host> GetHostListByTutor(SelvivikId tutorId);
    }
}
