/*
 * Declares the server-side handles for the markup of the dialogue comprehension sub-activity: the
 * question area, audio link, question text and its replacer, translation label, answer list, the
 * two action buttons, the sound player, and the media and animation extenders. The other parts of
 * the partial class fill these controls with the question and answers, and pass their client IDs
 * and behavior IDs to the browser script.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Types;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.Learning.Dialogue;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// DialogueComprehensionWithoutRecoSubActivityControl.
    /// </summary>
    public partial class DialogueComprehensionWithoutRecoSubActivityControl
    {
        #region Fields (private)

        private const string QUESTION_REPLACER_NAME = "replacer";

        protected VideoPlayerControlBar tmmVideoPlayerControlBar;
        protected PlaceHolder pnlQuestionArea;
        protected HyperLink hlAudioLink;
        protected HtmlGenericControl lblQuestionText;
        /// <summary>
        /// Filled by ListComputerQuestion only when the question text is hidden behind its
        /// localized placeholder.
        /// </summary>
        protected HtmlGenericControl lblQuestionTextReplacer;
        protected Label lblQuestionTranslation;
        protected AnswerListBox tmmAnswerListBox;
        protected PlaceHolder phButtonArea;
        protected SelvivikButton tmmDiscard;
        protected SelvivikButton tmmCorrect;
        protected SoundPlayerCtrl tmmSoundPlayer;
        /// <summary>
        /// Its BehaviorID goes to the client as videoPlayerExtenderId, and the audio extender's
        /// goes as audioPlayerExtenderId.
        /// </summary>
        protected MediumPlayerExtender tmmVideoPlayerExtender;
        protected MediumPlayerExtender tmmAudioPlayerExtender;
        protected AnswerAnimationExtender tmmAnswerAnimationExtender;

        #endregion
    }
}
