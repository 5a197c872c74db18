/*
 * Manages administrative groups under a client, and pupil membership in them. A group is added
 * under a client id and listed per client. Pupils are attached or detached by id pairs and counted
 * per group. A pupil's group can be looked up in reverse.
 */
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaAdministrativeGroup : IDaDataAccess<AdministrativeGroup>,
        IDaDataReader<AdministrativeGroup>, IDaTransaction
    {
        /// <summary>
        /// Separate from AdministrativeGroupExists below; this one returns a bool from a group id,
        /// where that one checks only for storage.
        /// </summary>
        bool GroupIsACorrectAdministrativeGroup(SelvivikId administrativeGroupId);

        void Add(AdministrativeGroup adminGroup, SelvivikId clientId);

        Collection<AdministrativeGroup> SelectAllByClientId(SelvivikId clientId);

        int CountPupils(SelvivikId adminGroupId);

        /// <summary>
        /// Takes the pupil id first and the group id second, the same order as DetachPupil, and
        /// returns nothing.
        /// </summary>
        void AttachPupil(SelvivikId pupilId, SelvivikId adminGroupId);

        void DetachPupil(SelvivikId pupilId, SelvivikId adminGroupId);

        /// <summary>
        /// Returns a single group, not a collection.
        /// </summary>
        AdministrativeGroup GetAdministrativeGroupFromPupil(SelvivikId pupilId);
        /// <summary>
        /// Checks if a given administrative group is stored in the system.
        /// </summary>
        /// <param name="adminGroupId">The administrative group we want to check.</param>
        bool AdministrativeGroupExists(SelvivikId adminGroupId);
    }
}
