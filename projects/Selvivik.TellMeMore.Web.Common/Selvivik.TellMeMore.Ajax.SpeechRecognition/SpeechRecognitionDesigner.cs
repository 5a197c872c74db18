namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    using System.Web.UI;
    using System.Web.UI.Design;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Designer for the SpeechRecognition Control
    /// </summary>
    [TargetControlType(typeof(Panel))]
    internal class SpeechRecognitionDesigner : ControlDesigner
    {
        /// <summary>
        /// Initializes a new instance of the SpeechRecognitionDesigner class.
        /// </summary>
        public SpeechRecognitionDesigner()
        {
        }
    }
}
