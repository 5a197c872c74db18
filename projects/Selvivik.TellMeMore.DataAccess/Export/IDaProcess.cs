using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Export
{
    /// <summary>
    /// IDaProcess interface
    /// </summary>
    public interface IDaProcess : IDaDataAccess<Process>, IDaDataReader<Process>, IDaTransaction
    {
        /// <summary>
        /// Defines the process item max step.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="processItemId">The process item id.</param>
        /// <param name="maxStep">The max step.</param>
        void DefineProcessItemMaxStep(SelvivikId processId, SelvivikId processItemId, int maxStep);

        /// <summary>
        /// Starts the process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        void StartProcess(SelvivikId processId);

        /// <summary>
        /// Requests the process cancellation.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns>True if process is cancelled properly, false otherwise.</returns>
        bool RequestProcessCancellation(SelvivikId processId);

        /// <summary>
        /// Gets the process item.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="processItemId">The process item id.</param>
        /// <returns>The process item.</returns>
        ProcessItem GetProcessItem(SelvivikId processId, SelvivikId processItemId);

        /// <summary>
        /// Steps the in process item.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="processItemId">The process item id.</param>
        /// <param name="currentStep">The current step.</param>
        /// <returns>False if state is not InProgress, true otherwise.</returns>
        bool StepInProcessItem(SelvivikId processId, SelvivikId processItemId, int currentStep);

        /// <summary>
        /// Finalizes the process item.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="processItemId">The process item id.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileSize">Size of the file.</param>
        /// <returns>True if process is finalized properly, false otherwise.</returns>
        bool FinalizeProcessItem(SelvivikId processId, SelvivikId processItemId, string fileName, int fileSize);

        /// <summary>
        /// Finalizes the process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        void FinalizeProcess(SelvivikId processId);

        /// <summary>
        /// Checks if the process is still alive.
        /// </summary>
        /// <param name="processId">The process id.</param>
        bool ProcessStillAlive(SelvivikId processId);
    }
}
