/*
 * Stores administrator portal parameters attached to a host id.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaAdministratorPortalParameters : IDaDataAccess<AdministratorPortalParameters>,
        IDaDataReader<AdministratorPortalParameters>, IDaTransaction
    {
        /// <summary>
        /// Ties the parameters to the host given as the second argument.
        /// </summary>
        void Add(AdministratorPortalParameters parameters, SelvivikId hostId);
    }
}
