/*
 * Builds the control tree and markup for the comprehension sub-activity, from the video bar and
 * question area to the answer list, sound player and client-side extenders. FrameworkInitialize
 * calls __BuildControlTree, which calls one builder per child. Every builder creates its control,
 * stores it in the inherited field of the same name and sets its properties. The tree appends the
 * ten results to this control's Controls in a set order. It then installs __Render__control1,
 * which writes the static div layout and renders the children by index. The builder order and the
 * render indices must change together, and the three extenders reach the answer list through its
 * ID.
 */
namespace ASP {
    /// <summary>
    /// Page class for the comprehension sub-activity control. It subclasses the code-behind and
    /// builds ten top-level child controls, which the render method addresses by index 0 to 9.
    /// </summary>
    public class objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithRecoSubActivityControl {

        private static bool __initialized;


        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx() {
            // Gives the instance the app-relative path of its markup file, which is the base for
            // any relative paths the control resolves.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithRecoS" +
                "ubActivityControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request profile. It is only valid while a request Context exists.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast is direct, so a profile object of any other type throws
                // InvalidCastException instead of yielding null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance for this request, cast to the site's global_asax
        /// type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // This is also a direct cast, so an application instance that is not global_asax
                // throws InvalidCastException.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __BuildControltmmVideoPlayerControlBar() {
            global::Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __ctrl;
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar();
            // Storing the control in the inherited field before anything else lets the code-behind
            // reach it by name once the tree is built.
            this.tmmVideoPlayerControlBar = __ctrl;
            // ApplyStyleSheetSkin applies the page's style sheet theme before the explicit
            // settings that follow, so those settings win over any skin value for the same
            // property.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmVideoPlayerControlBar";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblQuestion() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            // Renders as a "b" element. Script and code-behind can swap its text with the hidden
            // replacer built next.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("b");
            // No ApplyStyleSheetSkin call is made for this HtmlGenericControl, so no theme skin
            // touches the question element.
            this.lblQuestion = __ctrl;
            // This user control is a naming container, so under the default client ID mode the
            // rendered id is this ID prefixed by the control's ClientID. That keeps two instances
            // on one page apart.
            __ctrl.ID = "lblQuestion";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblQuestionTextReplacer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("b");
            this.lblQuestionTextReplacer = __ctrl;
            // The style attribute set next hides the element, but unlike Visible false it still
            // renders with its id, so client script can find it.
            __ctrl.ID = "lblQuestionTextReplacer";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Style", "display: none;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblQuestionTranslation() {
            global::System.Web.UI.WebControls.Label __ctrl;
            // A Label renders as a span, so the hidden anchor written around it holds a span with
            // the flagButton class.
            __ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblQuestionTranslation = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblQuestionTranslation";
            // The "flagButton" class and the single non-breaking space give the label some content
            // to draw and click while it has no text of its own.
            __ctrl.CssClass = "flagButton";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Style", "display: none;");
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // A Label turns a lone LiteralControl passed to AddParsedSubObject into its Text. The
            // label therefore starts with Text "&nbsp;", and any Text assigned later replaces that
            // space instead of adding to it.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("&nbsp;"));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControlPlaceHolder2() {
            global::System.Web.UI.WebControls.PlaceHolder __ctrl;
            // A PlaceHolder writes no tag of its own, so its five children go straight into the
            // innermost plain div of the question area as child 1 of this control.
            __ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolder2 = __ctrl;
            __ctrl.ID = "PlaceHolder2";
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            // No whitespace literal separates lblQuestion from its replacer, so the two b elements
            // are written with nothing between them.
            __ctrl1 = this.__BuildControllblQuestion();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControllblQuestionTextReplacer();
            __parser.AddParsedSubObject(__ctrl2);
            // This literal opens an anchor, and the literal added after the label closes it.
            // Moving either one breaks the nesting.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    <a style=\"display: none;\">&nbsp;"));
            global::System.Web.UI.WebControls.Label __ctrl3;
            __ctrl3 = this.__BuildControllblQuestionTranslation();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</a> "));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __BuildControlrecoCtrl() {
            global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __ctrl;
            // This is child 2, written inside the speechRecoArea div. Its ID is recoCtrl here,
            // while the expression variant uses tmmRecognition.
            __ctrl = new global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition();
            this.recoCtrl = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "recoCtrl";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox __BuildControltmmAnswerListBox() {
            global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox __ctrl;
            // This is child 3, written inside the answer area div and targeted by all three
            // extenders.
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox();
            this.tmmAnswerListBox = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmAnswerListBox";
            // Must match the BehaviorID given to tmmAudioPlayerExtender ("behaviorAudioPlayer").
            // Otherwise the list cannot find its audio player on the client.
            __ctrl.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer";
            // The item audio text is set to an empty string. The expression variant uses the same
            // value here, as it does for GroupName.
            __ctrl.ItemAudioText = "";
            __ctrl.GroupName = "AnswerGroup";
            // Selecting an answer does not post back. Answers are handled on the client through
            // the extenders and the animation callbacks.
            __ctrl.EnableItemPostBack = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControltmmSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
            // The button is the only child of PlaceHolder1, which writes no tag, so child 4
            // renders just this button inside the buttonList div.
            __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSolution = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmSolution";
            // The Text is fixed here, while the expression variant assigns none. The inline
            // display:none that follows keeps the button in the markup but hidden until its style
            // is changed.
            __ctrl.Text = "Solution";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "display:none");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControlPlaceHolder1() {
            global::System.Web.UI.WebControls.PlaceHolder __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolder1 = __ctrl;
            __ctrl.ID = "PlaceHolder1";
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl1;
            __ctrl1 = this.__BuildControltmmSolution();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __BuildControltmmSoundPlayer() {
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __ctrl;
            // This is child 5. In this variant SoundContainer, and so this player, sits inside
            // dialogueArea and contentArea.
            __ctrl = new global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmSoundPlayer";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.MediumPlayerExtender __BuildControltmmVideoPlayerExtender() {
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl;
            // The video and audio extenders are one type and differ only in ID and BehaviorID. The
            // BehaviorID is the name under which each one is found on the client.
            __ctrl = new global::Selvivik.Web.WebControls.MediumPlayerExtender();
            this.tmmVideoPlayerExtender = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmVideoPlayerExtender";
            __ctrl.BehaviorID = "behaviorVideoPlayer";
            // Both player extenders and the animation extender target tmmAnswerListBox by ID, so
            // that ID has to stay "tmmAnswerListBox".
            __ctrl.TargetControlID = "tmmAnswerListBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.MediumPlayerExtender __BuildControltmmAudioPlayerExtender() {
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl;
            // Children 6, 7 and 8 are the three extenders, and the render method writes them after
            // every layout div has closed.
            __ctrl = new global::Selvivik.Web.WebControls.MediumPlayerExtender();
            this.tmmAudioPlayerExtender = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmAudioPlayerExtender";
            __ctrl.BehaviorID = "behaviorAudioPlayer";
            __ctrl.TargetControlID = "tmmAnswerListBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender __BuildControltmmAnswerAnimationExtender() {
            global::Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender __ctrl;
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender();
            this.tmmAnswerAnimationExtender = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmAnswerAnimationExtender";
            __ctrl.TargetControlID = "tmmAnswerListBox";
            // These are names of client-side JavaScript functions that the page must define. A
            // rename on either side fails only in the browser.
            __ctrl.OnClientAnswerAnimationFinished = "onAnswerAnimationFinished";
            __ctrl.OnClientComputerAnswerAnimationFinished = "onComputerAnswerAnimationFinished";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox __BuildControltmmSpeechRecoMessageBox() {
            global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox __ctrl;
            // This is child 9, the last control rendered, written after the three extenders.
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox();
            this.tmmSpeechRecoMessageBox = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmSpeechRecoMessageBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx __ctrl) {
            // The build order sets each child's index: video bar 0, PlaceHolder2 1, recoCtrl 2,
            // answer list 3, PlaceHolder1 4, sound player 5, video extender 6, audio extender 7,
            // animation extender 8, message box 9. Inserting or moving a child shifts the later
            // indices, and __Render__control1 then renders the wrong control in each slot.
            global::Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __ctrl1;
            __ctrl1 = this.__BuildControltmmVideoPlayerControlBar();
            // No whitespace literals are added at this level, which keeps Controls at exactly ten
            // entries so that render indices 0 to 9 line up.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.WebControls.PlaceHolder __ctrl2;
            __ctrl2 = this.__BuildControlPlaceHolder2();
            __parser.AddParsedSubObject(__ctrl2);
            global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __ctrl3;
            __ctrl3 = this.__BuildControlrecoCtrl();
            __parser.AddParsedSubObject(__ctrl3);
            global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox __ctrl4;
            __ctrl4 = this.__BuildControltmmAnswerListBox();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.WebControls.PlaceHolder __ctrl5;
            __ctrl5 = this.__BuildControlPlaceHolder1();
            __parser.AddParsedSubObject(__ctrl5);
            global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl __ctrl6;
            __ctrl6 = this.__BuildControltmmSoundPlayer();
            __parser.AddParsedSubObject(__ctrl6);
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl7;
            __ctrl7 = this.__BuildControltmmVideoPlayerExtender();
            __parser.AddParsedSubObject(__ctrl7);
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl8;
            __ctrl8 = this.__BuildControltmmAudioPlayerExtender();
            __parser.AddParsedSubObject(__ctrl8);
            global::Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender __ctrl9;
            __ctrl9 = this.__BuildControltmmAnswerAnimationExtender();
            __parser.AddParsedSubObject(__ctrl9);
            global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox __ctrl10;
            __ctrl10 = this.__BuildControltmmSpeechRecoMessageBox();
            __parser.AddParsedSubObject(__ctrl10);
            // This replaces the normal child rendering, so only the indexed children that
            // __Render__control1 writes appear in the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes static markup interleaved with the children. The div tags are only balanced
        /// across the literals and the children taken together.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // parameterContainer is this instance, the control the delegate was installed on, so
            // its Controls are the ten children built by __BuildControlTree.
            __w.Write("\r\n<div id=\"");
            // Uses the ClientID of this control as the outer div id, so each instance on a page
            // gets a distinct id.
            __w.Write(this.ClientID);
            __w.Write("\" class=\"contentArea\">\r\n    <div class=\"videoPlayBar\">\r\n                ");
            parameterContainer.Controls[0].RenderControl(__w);
            // Tally of open divs: contentArea and videoPlayBar open, and videoPlayBar closes after
            // child 0. Then dialogueArea, questionArea and four plain divs open, so seven are open
            // when child 1 renders.
            __w.Write("\r\n    </div>\r\n    <div class=\"dialogueArea\">\r\n            <div class=\"questionArea\">\r\n" +
                    "                <div>\r\n                    <div>\r\n                        <div>\r\n" +
                    "                            <div>\r\n                                ");
            parameterContainer.Controls[1].RenderControl(__w);
            // These closing tags match opening tags written by the literal after the video bar,
            // not by this one.
            __w.Write("\r\n                        </div>\r\n                    </div>\r\n                </div" +
                    ">\r\n            </div>\r\n        </div>\r\n        \r\n        <div class=\"speechRecoA" +
                    "rea\">\r\n                ");
            // After the five closes only dialogueArea and contentArea remain open, so the speech,
            // answer, button and sound sections all sit inside dialogueArea.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div class=\"answerAreaWihtReco\">\r\n            ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div class=\"buttonList\">\r\n            ");
            // Child 4 is PlaceHolder1, so only the hidden solution button appears in buttonList.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n    <div id=\"SoundContainer\">\r\n        ");
            // Child 5 renders in SoundContainer. The literal after it closes SoundContainer,
            // dialogueArea and contentArea, which brings the open count to zero.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    </div>\r\n</div>\r\n");
            // Children 6 to 9 follow outside contentArea, separated only by line breaks.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n");
            parameterContainer.Controls[9].RenderControl(__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first and the tree is built after it. The children,
            // their fields and the render delegate therefore exist before the later lifecycle
            // events reach this control.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
