/*
 * Builds and renders the dialogue expression sub-activity as a subclass of
 * DialogueExpressionWithoutRecoSubActivityControl. FrameworkInitialize calls BuildControlTree.
 * That method builds the question panel through BuildQuestionArea and the video and audio
 * extenders through BuildPlayerExtender, assigns every control to an inherited field, and appends
 * nine children to Controls. The three extenders all find their target by the answer list's ID
 * string "tmmAnswerListBox". The answer list refers to the audio extender by its behavior ID.
 * RenderContent lays the children out by index, so build order and render indices are coupled.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web;

using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web.Learning;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;

namespace ASP
{
    /**
    * 
    * @brief This control is the user control used for dialogue expression activities.
    */
    public class objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecosubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithoutRecoSubActivityControl
    {
        private static bool stringResourceLoaded;

        public objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecosubactivitycontrol_ascx()
        {
            // This sets the .ascx location that relative URLs inside this control resolve against.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithoutRecoSubActivityControl.ascx";
            if (!stringResourceLoaded)
            {
                stringResourceLoaded = true;
            }
        }

        /// <summary>
        /// The tree is built right after base initialization, so the inherited fields hold their
        /// controls before later lifecycle stages.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Applies the page's theme skin first and the ID second, then returns the control so it
        /// can be assigned in the same statement.
        /// </summary>
        private T Skinned<T>(T control, string id) where T : Control
        {
            control.ApplyStyleSheetSkin(Page);
            control.ID = id;
            return control;
        }

        /// <summary>
        /// Strings become LiteralControls and other objects are passed unchanged, in argument
        /// order. That order decides each child's index.
        /// </summary>
        private static void AddChildren(Control parent, params object[] children)
        {
            IParserAccessor accessor = parent;
            foreach (object child in children)
            {
                string text = child as string;
                accessor.AddParsedSubObject(text != null ? new LiteralControl(text) : child);
            }
        }

        /// <summary>
        /// Returns the question panel, whose children are, in order: the audio link, the question,
        /// the question replacer and the translation label, interleaved with whitespace literals.
        /// </summary>
        private System.Web.UI.WebControls.Panel BuildQuestionArea()
        {
            System.Web.UI.WebControls.HyperLink audioLink = Skinned(new System.Web.UI.WebControls.HyperLink(), "linkAudio");
            // A bare javascript: URL navigates nowhere when clicked. The link also starts hidden,
            // so it renders nothing until shown.
            audioLink.NavigateUrl = "javascript:";
            audioLink.Visible = false;
            linkAudio = audioLink;

            // The question is a plain b element given its ID directly, without a theme skin.
            HtmlGenericControl question = new HtmlGenericControl("b");
            question.ID = "lblQuestion";
            lblQuestion = question;

            // The inline display: none means only lblQuestion shows at first, while the replacer
            // stays in the markup for client-side use.
            HtmlGenericControl questionReplacer = new HtmlGenericControl("b");
            questionReplacer.ID = "lblQuestionTextReplacer";
            questionReplacer.Attributes["Style"] = "display: none;";
            lblQuestionTextReplacer = questionReplacer;

            // A hidden label with the flagButton class whose only child is a non-breaking-space
            // literal.
            System.Web.UI.WebControls.Label translation = Skinned(new System.Web.UI.WebControls.Label(), "lblQuestionTranslation");
            translation.CssClass = "flagButton";
            translation.Attributes["Style"] = "display: none;";
            AddChildren(translation, "&nbsp;");
            lblQuestionTranslation = translation;

            System.Web.UI.WebControls.Panel questionArea = Skinned(new System.Web.UI.WebControls.Panel(), "pnlQuestionArea");
            pnlQuestionArea = questionArea;
            // The anchor opens in one literal and closes in the last one, so the translation label
            // renders inside a hidden a element. Reordering these arguments would break that
            // markup.
            AddChildren(questionArea,
                "\r\n                                        ",
                audioLink,
                "\r\n                                        ",
                question,
                "\r\n                                            ",
                questionReplacer,
                "\r\n                                        <a style=\"display: none;\">&nbsp;",
                translation,
                "</a>\r\n                                    ");
            return questionArea;
        }

        /// <summary>
        /// Creates a skinned extender with the given ID and client behavior ID. The target is
        /// always the ID string "tmmAnswerListBox", which must match the answer list's ID.
        /// </summary>
        private Selvivik.Web.WebControls.MediumPlayerExtender BuildPlayerExtender(string id, string behaviorId)
        {
            Selvivik.Web.WebControls.MediumPlayerExtender extender = Skinned(new Selvivik.Web.WebControls.MediumPlayerExtender(), id);
            extender.BehaviorID = behaviorId;
            extender.TargetControlID = "tmmAnswerListBox";
            return extender;
        }

        private void BuildControlTree()
        {
            Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar videoBar = Skinned(new Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar(), "tmmVideoPlayerControlBar");
            tmmVideoPlayerControlBar = videoBar;

            System.Web.UI.WebControls.Panel questionArea = BuildQuestionArea();

            Selvivik.TellMeMore.WebControls.Learning.AnswerListBox answers = Skinned(new Selvivik.TellMeMore.WebControls.Learning.AnswerListBox(), "tmmAnswerListBox");
            // Must equal the behavior ID passed to BuildPlayerExtender for tmmAudioPlayerExtender,
            // because the list refers to that extender only by this string.
            answers.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer";
            answers.ShowAudioMenuIcon = false;
            answers.ItemAudioText = "";
            answers.GroupName = "AnswerGroup";
            answers.EnableItemPostBack = false;
            tmmAnswerListBox = answers;

            Selvivik.Web.WebControls.SelvivikButton solution = Skinned(new Selvivik.Web.WebControls.SelvivikButton(), "tmmSolution");
            // The solution button starts hidden inside a PlaceHolder, which writes no tag itself.
            // Once visible, the button appears directly inside the buttonList div.
            solution.Visible = false;
            tmmSolution = solution;

            System.Web.UI.WebControls.PlaceHolder buttonHolder = new System.Web.UI.WebControls.PlaceHolder();
            buttonHolder.ID = "PlaceHolder1";
            AddChildren(buttonHolder, solution);
            PlaceHolder1 = buttonHolder;

            // The video and audio extenders differ only in ID and behavior ID, and both attach to
            // the same answer list.
            Selvivik.Web.WebControls.MediumPlayerExtender videoPlayer = BuildPlayerExtender("tmmVideoPlayerExtender", "behaviorVideoPlayer");
            tmmVideoPlayerExtender = videoPlayer;

            Selvivik.Web.WebControls.MediumPlayerExtender audioPlayer = BuildPlayerExtender("tmmAudioPlayerExtender", "behaviorAudioPlayer");
            tmmAudioPlayerExtender = audioPlayer;

            Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender animation = Skinned(new Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender(), "tmmAnswerAnimationExtender");
            animation.TargetControlID = "tmmAnswerListBox";
            // The client handlers are given as function-name strings, so nothing checks at compile
            // time that those functions exist.
            animation.OnClientAnswerAnimationFinished = "onAnswerAnimationFinished";
            animation.OnClientComputerAnswerAnimationFinished = "onComputerAnswerAnimationFinished";
            tmmAnswerAnimationExtender = animation;

            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl soundPlayer = Skinned(new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl(), "tmmSoundPlayer");
            tmmSoundPlayer = soundPlayer;

            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorDialogue = Skinned(new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl(), "errorMessageDialogue");
            errorMessageDialogue = errorDialogue;

            // Index map for RenderContent: 0 video bar, 1 question panel, 2 answer list, 3
            // placeholder, 4 video extender, 5 audio extender, 6 animation extender, 7 sound
            // player, 8 error dialogue.
            AddChildren(this, videoBar, questionArea, answers, buttonHolder, videoPlayer, audioPlayer, animation, soundPlayer, errorDialogue);
            SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// ClientID goes on the contentArea div rather than on an outer wrapper. Content placed
        /// after that div's closing tag is therefore not inside the element carrying the control's
        /// id.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            ControlCollection parts = container.Controls;
            writer.Write("\r\n<div class=\"contentArea\" id=\"");
            writer.Write(ClientID);
            writer.Write("\">\r\n    <div class=\"videoPlayBar\">\r\n                ");
            parts[0].RenderControl(writer);
            // The question panel is nested four anonymous divs deep inside questionArea.
            writer.Write("\r\n    </div>\r\n    <div class=\"dialogueArea\">\r\n        <div class=\"mainArea\">\r\n" +
                    "            <div class=\"questionArea\">\r\n                <div>\r\n                    <div>\r\n" +
                    "                        <div>\r\n                            <div>\r\n                                ");
            parts[1].RenderControl(writer);
            writer.Write("\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            ");
            // The answer list renders after questionArea and before the buttonList div, inside
            // mainArea.
            parts[2].RenderControl(writer);
            writer.Write("\r\n            <div class=\"buttonList\">\r\n                ");
            parts[3].RenderControl(writer);
            writer.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n    ");
            // The three extenders render after dialogueArea closes but still within contentArea.
            parts[4].RenderControl(writer);
            writer.Write("\r\n    ");
            parts[5].RenderControl(writer);
            writer.Write("\r\n    ");
            parts[6].RenderControl(writer);
            // The sound player gets its own SoundContainer div outside contentArea.
            writer.Write("\r\n</div>\r\n<div id=\"SoundContainer\">\r\n    ");
            parts[7].RenderControl(writer);
            writer.Write("\r\n</div>\r\n");
            // The error dialogue renders last, outside both divs, with no trailing markup.
            parts[8].RenderControl(writer);
        }
    }
}
