using System.Security.Permissions;
using Selvivik.Tracing;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    /// <summary>
    /// Base class for Export Media
    /// </summary>
	public class BpExportMediaBase
	{
        /// <summary>
        /// Gets a value indicating whether Audio Export is enabled based on user licence.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [audio export enabled]; otherwise, <c>false</c>.
        /// </value>
		public bool AudioExportEnabled
		{
			// Delegates to the licence-based flag on the audio export object; this class adds no
			// check of its own.
			get { return BoExportAudio.Instance.AudioExportEnabled; }
		}

        /// <summary>
        /// Gets the export process state.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns>The state of the export process</returns>
        public ProcessState GetExportProcessState(SelvivikId processId)
        {
            // Reads the state from a freshly fetched process, so each call reflects the current
            // job state rather than a cached copy.
            return BoExportMedia.Instance.GetProcess(processId).StateOfProcess;
        }

        /// <summary>
        /// Gets the export process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns>The export process</returns>
        public Process GetExportProcess(SelvivikId processId)
        {
            return BoExportMedia.Instance.GetProcess(processId);
        }

        /// <summary>
        /// Cancels the export process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns>True if operation succeeds</returns>
        public bool CancelExportProcess(SelvivikId processId)
        {
            // Returns whatever the export object reports; a false result means the cancel did not
            // take effect.
            return BoExportMedia.Instance.CancelProcess(processId);
        }
	}
}
