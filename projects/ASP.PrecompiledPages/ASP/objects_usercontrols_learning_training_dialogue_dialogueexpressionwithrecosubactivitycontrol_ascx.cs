/*
 * Builds the control tree and markup for the expression sub-activity. It uses the same ten
 * top-level child types and order as the comprehension variant, except that a Panel takes the
 * question slot. FrameworkInitialize calls __BuildControlTree, whose builders each create a
 * control, store it in the inherited field of the same name and set its properties. The tree
 * appends the children to Controls and installs __Render__control1, which writes the div layout
 * and renders the children by index. The Panel holds a hidden audio link, the question text, its
 * hidden replacer and a hidden translation label. The build order and the render indices must stay
 * in step.
 */
namespace ASP {
    /// <summary>
    /// Page class for the expression sub-activity control. It has the same ten-child layout as the
    /// comprehension variant, but a Panel holds the question area.
    /// </summary>
    public class objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithRecoSubActivityControl {

        private static bool __initialized;


        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx() {
            // Gives the instance the app-relative path of its markup file, which is the base for
            // any relative paths the control resolves.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithRecoS" +
                "ubActivityControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request profile. It is only valid while a request Context exists.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast is direct, so a profile object of another type throws
                // InvalidCastException instead of yielding null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance for this request.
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
            // Each builder assigns the inherited field before setting properties, so the
            // code-behind can use the control once FrameworkInitialize returns.
            this.tmmVideoPlayerControlBar = __ctrl;
            // The page's style sheet theme is applied first, so the explicit settings after this
            // line override any skin value for the same property.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmVideoPlayerControlBar";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.HyperLink __BuildControlhlAudioLink() {
            global::System.Web.UI.WebControls.HyperLink __ctrl;
            // A HyperLink renders as an anchor, and it is the first control inside the Panel,
            // ahead of the question text.
            __ctrl = new global::System.Web.UI.WebControls.HyperLink();
            this.hlAudioLink = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "hlAudioLink";
            // With "javascript:" as the target, a click runs an empty script and the page stays
            // where it is.
            __ctrl.NavigateUrl = "javascript:";
            // Visible false drops the link from the output entirely, unlike the inline
            // display:none used on the other hidden elements. The code-behind must set Visible to
            // true before render for the link to exist on the client.
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblQuestionText() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            // This renders as a b element, and with no ApplyStyleSheetSkin call it takes no theme
            // skin.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("b");
            this.lblQuestionText = __ctrl;
            // The user control is a naming container and the Panel is not. Under the default
            // client ID mode the rendered id is therefore this ID prefixed by the user control's
            // ClientID.
            __ctrl.ID = "lblQuestionText";
            return __ctrl;
        }
        
        /// <summary>
        /// A hidden counterpart to lblQuestionText. It is present in the markup so script can swap
        /// the two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblQuestionTextReplacer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("b");
            this.lblQuestionTextReplacer = __ctrl;
            // The display:none attribute keeps the element and its id in the output while hidden,
            // unlike the Visible false used on hlAudioLink.
            __ctrl.ID = "lblQuestionTextReplacer";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Style", "display: none;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblQuestionTranslation() {
            global::System.Web.UI.WebControls.Label __ctrl;
            // A Label renders as a span, so the hidden anchor around it holds a span with the
            // flagButton class.
            __ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblQuestionTranslation = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblQuestionTranslation";
            // The "flagButton" class and the non-breaking space give the label content to draw
            // before any text is set.
            __ctrl.CssClass = "flagButton";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Style", "display: none;");
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // A Label takes a lone parsed literal as its Text, so the label starts with Text
            // "&nbsp;" and a later Text assignment replaces it.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("&nbsp;"));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlQuestionArea() {
            global::System.Web.UI.WebControls.Panel __ctrl;
            // A Panel renders a div with its own id, so this question area has one more wrapper
            // element than the comprehension variant's PlaceHolder2. Setting its Visible to false
            // removes all of its children from the output at once.
            __ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlQuestionArea = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "pnlQuestionArea";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The Panel gets whitespace literals between its children, nine entries in all.
            // Nothing reads them by index, unlike the top-level children.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            global::System.Web.UI.WebControls.HyperLink __ctrl1;
            // hlAudioLink starts with Visible false, so unless code sets it to true, the first
            // element written inside the Panel is the question text.
            __ctrl1 = this.__BuildControlhlAudioLink();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControllblQuestionText();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControllblQuestionTextReplacer();
            __parser.AddParsedSubObject(__ctrl3);
            // Opens an anchor that the literal after the translation label closes. The label has
            // to stay between the two.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    <a style=\"display: none;\">&nbsp;"));
            global::System.Web.UI.WebControls.Label __ctrl4;
            __ctrl4 = this.__BuildControllblQuestionTranslation();
            __parser.AddParsedSubObject(__ctrl4);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</a>\r\n                                "));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __BuildControltmmRecognition() {
            global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __ctrl;
            // This is child 2, rendered in speechRecoArea. The comprehension variant names the
            // same control recoCtrl.
            __ctrl = new global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition();
            this.tmmRecognition = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmRecognition";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox __BuildControltmmAnswerListBox() {
            global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox __ctrl;
            // This is child 3, written in the answer area and targeted by all three extenders.
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.AnswerListBox();
            this.tmmAnswerListBox = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmAnswerListBox";
            // Must match tmmAudioPlayerExtender's BehaviorID so the list can drive audio playback
            // on the client.
            __ctrl.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer";
            // Visible true is the default value, so this line has no effect.
            __ctrl.Visible = true;
            __ctrl.ItemAudioText = "";
            // The group name and the empty item audio text are the same values as in the
            // comprehension variant.
            __ctrl.GroupName = "AnswerGroup";
            // Answer selection stays on the client and does not post back.
            __ctrl.EnableItemPostBack = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControltmmSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
            // Unlike the comprehension variant, no Text is assigned here, so the button's label
            // comes from its defaults, a skin, or code that runs later.
            __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSolution = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            // The inline display:none set next hides the button while leaving it in the markup.
            __ctrl.ID = "tmmSolution";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Style", "display: none");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControlPlaceHolder1() {
            global::System.Web.UI.WebControls.PlaceHolder __ctrl;
            // The PlaceHolder writes no tag, so child 4 renders just the solution button inside
            // buttonList.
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
            // This is child 5. Here SoundContainer is written after contentArea has closed, so the
            // player sits outside the layout divs.
            __ctrl = new global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmSoundPlayer";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.MediumPlayerExtender __BuildControltmmVideoPlayerExtender() {
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl;
            // The video and audio extenders share a type and differ only in ID and BehaviorID, the
            // name each one is found under on the client.
            __ctrl = new global::Selvivik.Web.WebControls.MediumPlayerExtender();
            this.tmmVideoPlayerExtender = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmVideoPlayerExtender";
            __ctrl.BehaviorID = "behaviorVideoPlayer";
            // Both media extenders and the animation extender attach to tmmAnswerListBox by ID.
            __ctrl.TargetControlID = "tmmAnswerListBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.MediumPlayerExtender __BuildControltmmAudioPlayerExtender() {
            global::Selvivik.Web.WebControls.MediumPlayerExtender __ctrl;
            __ctrl = new global::Selvivik.Web.WebControls.MediumPlayerExtender();
            // This is child 7, rendered between the video extender and the animation extender
            // after all layout divs have closed.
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
            // This is child 8, and the render method writes it after the SoundContainer div.
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationExtender();
            this.tmmAnswerAnimationExtender = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmAnswerAnimationExtender";
            __ctrl.TargetControlID = "tmmAnswerListBox";
            // These are client-side JavaScript function names that the page must define. A
            // mismatch fails only in the browser.
            __ctrl.OnClientAnswerAnimationFinished = "onAnswerAnimationFinished";
            __ctrl.OnClientComputerAnswerAnimationFinished = "onComputerAnswerAnimationFinished";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox __BuildControltmmSpeechRecoMessageBox() {
            global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox __ctrl;
            // This is child 9 and the last control rendered.
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox();
            this.tmmSpeechRecoMessageBox = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmSpeechRecoMessageBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx __ctrl) {
            // The build order sets each child's index: video bar 0, pnlQuestionArea 1,
            // tmmRecognition 2, answer list 3, PlaceHolder1 4, sound player 5, video extender 6,
            // audio extender 7, animation extender 8, message box 9. Inserting or moving a child
            // shifts every later index and misplaces the controls that __Render__control1 writes.
            global::Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __ctrl1;
            __ctrl1 = this.__BuildControltmmVideoPlayerControlBar();
            // No whitespace literals are added at this level, so Controls holds exactly ten
            // entries and indices 0 to 9 line up with the render method.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.WebControls.Panel __ctrl2;
            __ctrl2 = this.__BuildControlpnlQuestionArea();
            __parser.AddParsedSubObject(__ctrl2);
            global::Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __ctrl3;
            __ctrl3 = this.__BuildControltmmRecognition();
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
            // This replaces default child rendering, so only the children the delegate writes by
            // index are output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Unlike the comprehension variant, SoundContainer is written after the contentArea div
        /// has closed. The remaining five children follow at top level.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // parameterContainer is this instance, the control the delegate was installed on, so
            // its Controls are the ten children from __BuildControlTree.
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            // Tally of open divs: contentArea and videoPlayBar open, and videoPlayBar closes after
            // child 0. Then dialogueArea, mainArea, questionArea and four plain divs open, so
            // eight are open when child 1 renders.
            __w.Write("\" class=\"contentArea\">\r\n    <div class=\"videoPlayBar\">\r\n        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    <div class=\"dialogueArea\">\r\n        <div class=\"mainArea\">\r\n" +
                    "            <div class=\"questionArea\">\r\n                <div>\r\n                    <div>\r\n" +
                    "                        <div>\r\n                            <div>\r\n                                ");
            // Child 1 is the Panel, which adds its own div inside the four plain divs.
            parameterContainer.Controls[1].RenderControl(__w);
            // These closing tags balance opening tags written by the literal after the video bar.
            __w.Write("\r\n                        </div>\r\n                    </div>\r\n                </di" +
                    "v>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"speechRecoArea\">" +
                    "\r\n            ");
            // After the five closes, contentArea, dialogueArea and mainArea remain open, so the
            // speech, answer and button sections sit inside mainArea.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div class=\"answerAreaWihtReco\">\r\n            ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div class=\"buttonList\">\r\n            ");
            // Child 4 is PlaceHolder1, so only the hidden solution button appears in buttonList.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n<div id=\"SoundContainer\">\r\n " +
                    "   ");
            // The three closes before SoundContainer end mainArea, dialogueArea and contentArea.
            // The count is then zero, and SoundContainer opens at top level with child 5 inside
            // it.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
            // Children 6 to 9 follow SoundContainer at top level, separated only by line breaks.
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
            // The base initialization runs first and the tree is built after it, so the children,
            // their fields and the render delegate exist before the later lifecycle events reach
            // this control.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
