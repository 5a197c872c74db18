/*
 * Manages clients under a host: adding, listing and counting pupils. It also handles logos, a
 * default administrative group, and reverse lookups from a pupil or an administrative group.
 */
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaClient : IDaDataAccess<Client>,
        IDaDataReader<Client>, IDaTransaction
    {
        void Add(Client clientObject, SelvivikId hostId);

        Collection<Client> SelectAllByHost(SelvivikId hostId);

        int CountPupils(SelvivikId clientId);

        /// <summary>
        /// The returned logo id is the key that AssignLogoAsDefault and DeleteLogo take, always
        /// together with the client id.
        /// </summary>
        SelvivikId AddLogo(string imageName, SelvivikId clientId);

        void AssignLogoAsDefault(SelvivikId logoId, SelvivikId clientId);

        void DeleteLogo(SelvivikId logoId, SelvivikId clientId);

        /// <summary>
        /// Links a client to one default administrative group; calling it again replaces that link
        /// in the contract's terms, since only one id is passed.
        /// </summary>
        void SetDefaultAdministrativeGroup(SelvivikId clientId, SelvivikId administrativeGroupId);

        /// <summary>
        /// Resolves one client from a pupil; LoadByAdminGroupId resolves one from an administrative
        /// group.
        /// </summary>
        Client GetClientFromPupil(SelvivikId pupilId);

        Client LoadByAdminGroupId(SelvivikId adminGroupId);

        /// <summary>
        /// Checks if a given group is stored in the system.
        /// </summary>
        /// <param name="clientId">The group we want to check.</param>
        bool ClientExists(SelvivikId clientId);
    }
}
