using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the modules access options
    /// </summary>
    public interface IDaModulesAccessOptions : IDaDataAccess<ModulesAccessOptions>, IDaDataReader<ModulesAccessOptions>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified modules access options to one host.
        /// </summary>
        /// <param name="modulesAccessOptions">The modules access options.</param>
        /// <param name="hostId">The host identifier.</param>
        void AddToHost(ModulesAccessOptions modulesAccessOptions, SelvivikId hostId);

        /// <summary>
        /// Adds the specified modules access options.
        /// </summary>
        /// <param name="modulesAccessOptions">The modules access options.</param>
        /// <param name="tutorId">The tutor identifier.</param>
        void AddToTutor(ModulesAccessOptions modulesAccessOptions, SelvivikId tutorId);

        /// <summary>
        /// Loads the modules access by host identifier.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>Returns a ModuleAccessOptions</returns>
        ModulesAccessOptions LoadByHostId(SelvivikId hostId);

        /// <summary>
        /// Loads the modules access by tutor identifier.
        /// </summary>
        /// <param name="tutorId">The tutor identifier.</param>
        /// <returns>Returns a ModuleAccessOptions</returns>
        ModulesAccessOptions LoadByTutorId(SelvivikId tutorId);

        /// <summary>
        /// Deletes one modules access options from a specified host.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        void DeleteFromHost(SelvivikId hostId);

        /// <summary>
        /// Deletes one modules access options from a specified tutor.
        /// </summary>
        /// <param name="tutorId">The tutor identifier.</param>
        void DeleteFromTutor(SelvivikId tutorId);
    }
}
