/*
 * Declares, as protected fields of a partial BaseForAjaxControl, the server controls of one free
 * dialogue sub-activity: two avatar labels, a speech recognition control, a context drop-down
 * menu, audio and voiceover controls, a veil, a context view, suggestion and interlocutor
 * controls, a speech balloon, script and script-audio controls, and a speech recognition message
 * box.
 */
using System.Web;
using Selvivik.TellMeMore.CoreBusinessLogic;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning.FreeDialogue;
using Selvivik.TellMeMore.Exceptions;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.HTML;
using Selvivik.TellMeMore.Web.Process.Learning.FreeDialogue;
using Selvivik.TellMeMore.Web.Logging;
using Selvivik.TellMeMore.WebControls;

namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
	public partial class FreeDialogueSubActivityControl : BaseForAjaxControl
	{
        
        /// <summary>
        /// ASP.NET binds each field to the markup control whose id matches its name, so a field and
        /// its id must be renamed together.
        /// </summary>
        protected System.Web.UI.WebControls.Label AvatarRole;
        
        protected System.Web.UI.WebControls.Label AvatarUserName;
        
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoCtrl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu contextDropDownMenu;
        
        protected Selvivik.TellMeMore.WebControls.Learning.AudioControl audioControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl voiceoverControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.VeilControl veilControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.ContextControl contextControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.SuggestionControl suggestionControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl interlocutorControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon speechBalloonControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl scriptAudioControl;
        
        protected Selvivik.TellMeMore.WebControls.Learning.ScriptControl scriptControl;
        
        /// <summary>
        /// These fields are null until the control tree is built, so no code may use them before
        /// the control's initialisation.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox tmmSpeechRecoMessageBox;
    }
}
