using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the specific content management options
    /// </summary>
    public interface IDaSpecificContentManagementOptions : IDaDataAccess<SpecificContentManagementOptions>, IDaDataReader<SpecificContentManagementOptions>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified specific content management options.
        /// </summary>
        /// <param name="specificContentManagementOptions">The specific content management options.</param>
        /// <param name="tutorId">The tutor identifier.</param>
        void Add(SpecificContentManagementOptions specificContentManagementOptions, SelvivikId tutorId);
    }
}
