using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Interface used to manage the hr manager data.
    /// </summary>
    public interface IDaHRManager : IDaDataAccess<HRManager>, IDaDataReader<HRManager>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified manager.
        /// </summary>
        /// <param name="manager">The manager</param>
        /// <param name="userId">The user Id</param>
        /// <param name="clientId">The host Id</param>
        void Add(HRManager manager, SelvivikId userId, SelvivikId clientId);

        /// <summary>
        /// Selects all by client identifier.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <returns>Returns a HRManager Collection</returns>
        Collection<HRManager> SelectAllByClient(SelvivikId clientId);
    }
}
