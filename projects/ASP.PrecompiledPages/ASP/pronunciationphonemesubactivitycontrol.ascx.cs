/*
 * Builds a two-step pronunciation exercise control from a fixed set of sixteen child controls,
 * then writes the surrounding HTML itself. FrameworkInitialize calls BuildControlTree, and each
 * Build method creates one control, stores it in a member inherited from the base class, applies
 * the page's stylesheet skin and sets its ID. BuildStepOneContent nests the video bar, explanation
 * label, both word lists and three continue buttons inside a placeholder with literal markup and a
 * small script. The audio extenders find their targets through string IDs and behavior IDs, so
 * those strings must stay in step. RenderContent then writes each child by its position in
 * Controls, with step two and the second screen helper hidden at first.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;

namespace ASP
{
/// <summary>
/// The two steps of the exercise: a video explanation with two word lists to listen to, then speech
/// recognition with sound curves, attempt history and audio playback.
/// </summary>
public class objects_usercontrols_learning_training_pronunciationphoneme_pronunciationphonemesubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.PronunciationPhonemeSubActivityControl
{
    /// <summary>
    /// Static, so every instance of this control shares it. The first construction sets it to true
    /// and it stays true for the life of the application domain.
    /// </summary>
    private static bool initialized;

    public objects_usercontrols_learning_training_pronunciationphoneme_pronunciationphonemesubactivitycontrol_ascx() {
        // Records the app-relative path of the .ascx markup this control stands for, so the
        // control reports that location as its template source.
        AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/PronunciationPhoneme/PronunciationPhonemeSubActivityControl.ascx";
        if (!initialized) {
            initialized = true;
        }
    }
  
    /// <summary>
    /// A direct cast, so an InvalidCastException is thrown if the context's profile is not a
    /// DefaultProfile, while a null profile passes through as null.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    
    /// <summary>
    /// Same cast pattern as Profile: the request's application instance must be of type
    /// global_asax, or the getter throws.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return (global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// The base call runs first, then the whole child tree is built, so every child and every
    /// inherited control member exists before Init and any later lifecycle event reads them.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        BuildControlTree();
    }

    /// <summary>
    /// Every Build method follows this order: create the control, assign the inherited member,
    /// apply the page skin, then set the ID. RenderContent and the extenders' TargetControlID
    /// strings depend on these IDs.
    /// </summary>
    private SelvivikButton BuildInstructionStepOneButton() {
        SelvivikButton button = new SelvivikButton();
        tmmInstructionStepOne = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmInstructionStepOne";
        return button;
    }

    private SelvivikButton BuildInstructionStepTwoButton() {
        SelvivikButton button = new SelvivikButton();
        tmmInstructionStepTwo = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmInstructionStepTwo";
        return button;
    }

    private System.Web.UI.WebControls.Label BuildInstructionsLabel() {
        System.Web.UI.WebControls.Label label = new System.Web.UI.WebControls.Label();
        lblInstructions = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "lblInstructions";
        return label;
    }

    private ScreenHelperControl BuildScreenHelper1() {
        ScreenHelperControl helper = new ScreenHelperControl();
        screenHelper1 = helper;
        helper.ApplyStyleSheetSkin(Page);
        helper.ID = "screenHelper1";
        return helper;
    }

    private ScreenHelperControl BuildScreenHelper2() {
        ScreenHelperControl helper = new ScreenHelperControl();
        screenHelper2 = helper;
        helper.ApplyStyleSheetSkin(Page);
        helper.ID = "screenHelper2";
        return helper;
    }

    private ActivityInformation BuildActivityInformation() {
        ActivityInformation information = new ActivityInformation();
        activityInformation = information;
        information.ApplyStyleSheetSkin(Page);
        information.ID = "activityInformation";
        return information;
    }

    private Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar BuildVideoPlayerControlBar() {
        Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar bar = new Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar();
        VideoPlayerControlBar = bar;
        bar.ApplyStyleSheetSkin(Page);
        bar.ID = "VideoPlayerControlBar";
        // The bar gets the same videoContainerArea class as the div that BuildStepOneContent wraps
        // around it.
        bar.CssClass = "videoContainerArea";
        return bar;
    }

    private System.Web.UI.WebControls.Label BuildPhoneticExplanationLabel() {
        System.Web.UI.WebControls.Label label = new System.Web.UI.WebControls.Label();
        lblPhoneticExplanation = label;
        label.ApplyStyleSheetSkin(Page);
        label.ID = "lblPhoneticExplanation";
        return label;
    }

    private AnswerListBox BuildPhoneticWordListGroupOne() {
        AnswerListBox list = new AnswerListBox();
        tmmPhoneticWordListGroupOne = list;
        list.ApplyStyleSheetSkin(Page);
        list.ID = "tmmPhoneticWordListGroupOne";
        // This behavior ID must match the BehaviorID of tmmAudioPlayerExtender, so the first list
        // plays through that extender.
        list.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer";
        // Both word lists set an empty ItemAudioText.
        list.ItemAudioText = "";
        // Both word lists share the group name AnswerGroup.
        list.GroupName = "AnswerGroup";
        // Selecting an item does not post back; playback happens in the browser.
        list.EnableItemPostBack = false;
        // Style is set as a raw attribute through IAttributeAccessor rather than a typed property,
        // so the value is written exactly as given.
        IAttributeAccessor attributes = list;
        attributes.SetAttribute("Style", "background-color: Transparent");
        return list;
    }

    private AnswerListBox BuildPhoneticWordListGroupTwo() {
        AnswerListBox list = new AnswerListBox();
        tmmPhoneticWordListGroupTwo = list;
        list.ApplyStyleSheetSkin(Page);
        list.ID = "tmmPhoneticWordListGroupTwo";
        // This must match the BehaviorID of MediumPlayerExtender1, which targets the second list.
        list.AudioPlayerExtenderBehaviorId = "behaviorAudioPlayer2";
        list.ItemAudioText = "";
        list.GroupName = "AnswerGroup";
        list.EnableItemPostBack = false;
        // Only the second list turns on the audio menu icon, which is the one visible difference
        // between the two lists.
        list.ShowAudioMenuIcon = true;
        IAttributeAccessor attributes = list;
        attributes.SetAttribute("Style", "background-color: Transparent");
        return list;
    }

    private SelvivikButton BuildContinueToStepTwoLeftButton() {
        SelvivikButton button = new SelvivikButton();
        tmmContinueToStepTwoLeft = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmContinueToStepTwoLeft";
        // The left and right buttons have empty text and sit on either side of the labelled middle
        // button in the commandButtonArea div.
        button.Text = "";
        return button;
    }

    private SelvivikButton BuildContinueToStepTwoButton() {
        SelvivikButton button = new SelvivikButton();
        tmmContinueToStepTwo = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmContinueToStepTwo";
        // The label is a fixed English string set in code, not taken from a resource.
        button.Text = "Continue To Step 2 : Pronunciation";
        return button;
    }

    private SelvivikButton BuildContinueToStepTwoRightButton() {
        SelvivikButton button = new SelvivikButton();
        tmmContinueToStepTwoRight = button;
        button.ApplyStyleSheetSkin(Page);
        button.ID = "tmmContinueToStepTwoRight";
        button.Text = "";
        return button;
    }

    private System.Web.UI.WebControls.PlaceHolder BuildStepOneContent() {
        System.Web.UI.WebControls.PlaceHolder placeHolder = new System.Web.UI.WebControls.PlaceHolder();
        phStepOneContent = placeHolder;
        placeHolder.ID = "phStepOneContent";
        IParserAccessor parser = placeHolder;
        // The literals are HTML fragments that open and close elements across several calls. For
        // example, the videoContainerArea div opened here is closed only by the next literal, so
        // adding, removing or reordering a call breaks the nesting.
        parser.AddParsedSubObject(new LiteralControl("\r\n                <div class=\"videoContainerArea\">\r\n                    "));
        parser.AddParsedSubObject(BuildVideoPlayerControlBar());
        // The script defines ipa_setIpa and ipa_setIpa2, which write a phoneme character into
        // lbStepOnePhoneme or lbStepTwoPhoneme. The color is passed without its hash, so
        // ipa_setIpa("a", "FF0000") sets the color to "#FF0000". lbStepTwoPhoneme is written by
        // RenderContent, outside this placeholder. Each function does nothing if $get finds no
        // element.
        parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n                <div>\r\n" +
                "                    <div class=\"ipaCharOneArea\" id=\"lbStepOnePhoneme\"></div>\r\n" +
                "                    <script type=\"text/javascript\">\r\n" +
                "                        function ipa_setIpa(ipaChar, color) { var e = $get(\"lbStepOnePhoneme\"); if (e) { e.innerHTML = ipaChar; e.style.color = \"#\" + color; } }\r\n" +
                "                        function ipa_setIpa2(ipaChar, color) { var e = $get(\"lbStepTwoPhoneme\"); if (e) { e.innerHTML = ipaChar; e.style.color = \"#\" + color; } }\r\n" +
                "                    </script>\r\n                    <div>\r\n" +
                "                        <div class=\"phoneticExplanation\">\r\n                            "));
        parser.AddParsedSubObject(BuildPhoneticExplanationLabel());
        parser.AddParsedSubObject(new LiteralControl("\r\n                        </div>\r\n                        <div class=\"phoneticWordListArea\">\r\n                            <div class=\"phoneticWordListOneItem\">\r\n                                "));
        // The first list is placed in phoneticWordListOneItem and the second list in
        // phoneticWordListTwoItem.
        parser.AddParsedSubObject(BuildPhoneticWordListGroupOne());
        parser.AddParsedSubObject(new LiteralControl("\r\n                            </div>\r\n                            <div class=\"phoneticWordListTwoItem\">\r\n                                "));
        parser.AddParsedSubObject(BuildPhoneticWordListGroupTwo());
        parser.AddParsedSubObject(new LiteralControl("\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"commandButtonArea\">\r\n                            "));
        // The buttons are added left, middle, right, so they render in that order inside the
        // commandButtonArea div.
        parser.AddParsedSubObject(BuildContinueToStepTwoLeftButton());
        parser.AddParsedSubObject(BuildContinueToStepTwoButton());
        parser.AddParsedSubObject(BuildContinueToStepTwoRightButton());
        parser.AddParsedSubObject(new LiteralControl("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            "));
        return placeHolder;
    }

    private HtmlGenericControl BuildPhoneticWordChooseBox() {
        // Rendered as a ul; it starts with only a whitespace literal, so its items come from
        // elsewhere.
        HtmlGenericControl list = new HtmlGenericControl("ul");
        tmmPhoneticWordChooseBox = list;
        list.ID = "tmmPhoneticWordChooseBox";
        IParserAccessor parser = list;
        // The literal is whitespace only, so the ul renders empty unless items are added to it
        // later.
        parser.AddParsedSubObject(new LiteralControl("\r\n                "));
        return list;
    }

    private Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition BuildRecognition() {
        Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recognition = new Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition();
        tmmRecognition = recognition;
        recognition.ApplyStyleSheetSkin(Page);
        recognition.ID = "tmmRecognition";
        return recognition;
    }

    private SoundCurvesGraph BuildSoundCurvesGraph() {
        SoundCurvesGraph graph = new SoundCurvesGraph();
        tmmSoundCurvesGraph = graph;
        graph.ApplyStyleSheetSkin(Page);
        graph.ID = "tmmSoundCurvesGraph";
        // This behavior ID is the client-side handle for the graph; MediumPlayerExtender2 targets
        // this graph by its server ID.
        graph.BehaviorID = "behaviorSoundCurver";
        return graph;
    }

    private MediumPlayerExtender BuildMediumPlayerExtender2() {
        MediumPlayerExtender extender = new MediumPlayerExtender();
        MediumPlayerExtender2 = extender;
        extender.ApplyStyleSheetSkin(Page);
        extender.ID = "MediumPlayerExtender2";
        // behaviorAudioPlayer3 is not referenced by either word list here. Unlike the list
        // extenders, this extender is reached only through its target graph.
        extender.BehaviorID = "behaviorAudioPlayer3";
        // TargetControlID names the sound curves graph by its ID, so renaming tmmSoundCurvesGraph
        // breaks this link.
        extender.TargetControlID = "tmmSoundCurvesGraph";
        return extender;
    }

    private PronunciationHistoryPanel BuildHistoryPanel() {
        PronunciationHistoryPanel panel = new PronunciationHistoryPanel();
        historyPanel = panel;
        panel.ApplyStyleSheetSkin(Page);
        panel.ID = "historyPanel";
        return panel;
    }

    private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl BuildSoundPlayer() {
        Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl player = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
        tmmSoundPlayer = player;
        player.ApplyStyleSheetSkin(Page);
        player.ID = "tmmSoundPlayer";
        return player;
    }

    private MediumPlayerExtender BuildAudioPlayerExtender() {
        MediumPlayerExtender extender = new MediumPlayerExtender();
        tmmAudioPlayerExtender = extender;
        extender.ApplyStyleSheetSkin(Page);
        extender.ID = "tmmAudioPlayerExtender";
        // It shares behaviorAudioPlayer with the first list's AudioPlayerExtenderBehaviorId, so
        // changing one string means changing the other.
        extender.BehaviorID = "behaviorAudioPlayer";
        // It targets the first word list and uses the behavior ID that list refers to in
        // AudioPlayerExtenderBehaviorId.
        extender.TargetControlID = "tmmPhoneticWordListGroupOne";
        return extender;
    }

    private MediumPlayerExtender BuildMediumPlayerExtender1() {
        MediumPlayerExtender extender = new MediumPlayerExtender();
        MediumPlayerExtender1 = extender;
        extender.ApplyStyleSheetSkin(Page);
        extender.ID = "MediumPlayerExtender1";
        // behaviorAudioPlayer2 is the value the second list sets in AudioPlayerExtenderBehaviorId.
        extender.BehaviorID = "behaviorAudioPlayer2";
        // It targets the second word list and uses behaviorAudioPlayer2, the ID that list expects.
        extender.TargetControlID = "tmmPhoneticWordListGroupTwo";
        return extender;
    }

    private SpeechRecoMessageBox BuildSpeechRecoMessageBox() {
        SpeechRecoMessageBox messageBox = new SpeechRecoMessageBox();
        tmmSpeechRecoMessageBox = messageBox;
        messageBox.ApplyStyleSheetSkin(Page);
        messageBox.ID = "tmmSpeechRecoMessageBox";
        return messageBox;
    }

    /// <summary>
    /// The order of these calls sets the indexes RenderContent uses (0 to 15). Inserting or moving
    /// a control means updating every later index there.
    /// </summary>
    private void BuildControlTree() {
        // AddParsedSubObject on a plain control appends to its Controls collection, so the sixteen
        // calls below fill positions 0 to 15 in call order. For example, BuildStepOneContent is
        // the seventh call and lands at index 6.
        IParserAccessor parser = this;
        parser.AddParsedSubObject(BuildInstructionStepOneButton());
        parser.AddParsedSubObject(BuildInstructionStepTwoButton());
        parser.AddParsedSubObject(BuildInstructionsLabel());
        parser.AddParsedSubObject(BuildScreenHelper1());
        parser.AddParsedSubObject(BuildScreenHelper2());
        parser.AddParsedSubObject(BuildActivityInformation());
        parser.AddParsedSubObject(BuildStepOneContent());
        parser.AddParsedSubObject(BuildPhoneticWordChooseBox());
        parser.AddParsedSubObject(BuildRecognition());
        parser.AddParsedSubObject(BuildSoundCurvesGraph());
        parser.AddParsedSubObject(BuildMediumPlayerExtender2());
        parser.AddParsedSubObject(BuildHistoryPanel());
        parser.AddParsedSubObject(BuildSoundPlayer());
        parser.AddParsedSubObject(BuildAudioPlayerExtender());
        parser.AddParsedSubObject(BuildMediumPlayerExtender1());
        parser.AddParsedSubObject(BuildSpeechRecoMessageBox());
        // With a render delegate set, rendering this control calls RenderContent instead of
        // rendering the children one after another. Children appear only where RenderContent
        // writes them, and a child it skips is never output.
        SetRenderMethodDelegate(RenderContent);
    }

    /// <summary>
    /// container is the control whose delegate this is, so container.Controls is the list filled by
    /// BuildControlTree.
    /// </summary>
    private void RenderContent(HtmlTextWriter writer, Control container) {
        writer.Write("\r\n<div id=\"");
        // The outer div takes this control's ClientID, so its id stays unique when the control is
        // nested in naming containers.
        writer.Write(ClientID);
        // The two instruction buttons are the tab headers that switch between step one and step
        // two.
        writer.Write("\" class=\"contentArea\">\r\n    <div>\r\n        <ul class=\"tabHeaderArea\">\r\n            <li>\r\n                ");
        // Index 0 is tmmInstructionStepOne and index 1 is tmmInstructionStepTwo, each in its own
        // li.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n            </li>\r\n            <li>\r\n                ");
        container.Controls[1].RenderControl(writer);
        writer.Write("\r\n            </li>\r\n        </ul>\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");
        // Index 2 is lblInstructions, written inside the h2 heading.
        container.Controls[2].RenderControl(writer);
        writer.Write("</h2>\r\n            <div id=\"divscreenHelper1\">\r\n                ");
        // Index 3 is screenHelper1, visible by default, and index 4 is screenHelper2, shown only
        // once the client changes its display style.
        container.Controls[3].RenderControl(writer);
        // The second screen helper starts hidden; divscreenHelper1/2 and divStepOne1/divStepTwo2
        // are toggled by ID on the client.
        writer.Write("\r\n            </div>\r\n            <div id=\"divscreenHelper2\" style=\"display: none;\">\r\n                ");
        container.Controls[4].RenderControl(writer);
        writer.Write("\r\n            </div>\r\n        </div>\r\n        <div class=\"learningTop\">\r\n            ");
        // Index 5 is activityInformation, written in the learningTop block under the instructions.
        container.Controls[5].RenderControl(writer);
        writer.Write("\r\n        </div>\r\n    </div>\r\n    <div class=\"contentBox\">\r\n        <div id=\"divStepOne1\">\r\n            ");
        // Index 6 is the step one placeholder with the video, the explanation, both word lists and
        // the continue buttons.
        container.Controls[6].RenderControl(writer);
        // Step two starts hidden and only step one shows on first render. The phoneme box holds
        // fixed text here.
        writer.Write("\r\n        </div>\r\n        <div id=\"divStepTwo2\" style=\"display: none\" class=\"stepWrap\">\r\n            <div class=\"phoneticWordsChooseArea\">\r\n                <div class=\"ipaCharTwoArea\" id=\"lbStepTwoPhoneme\">\r\n                    d</div>\r\n                ");
        // Index 7 is the tmmPhoneticWordChooseBox ul, written next to the step two phoneme box
        // that ipa_setIpa2 can overwrite.
        container.Controls[7].RenderControl(writer);
        writer.Write("\r\n            </div>\r\n            <dl class=\"mainArea\">\r\n                <dd class=\"speechRecoArea\">\r\n                    ");
        // Index 8 is tmmRecognition, written inside the speechRecoArea dd.
        container.Controls[8].RenderControl(writer);
        writer.Write("\r\n                </dd>\r\n                <dd>\r\n                    ");
        // Index 9 is the sound curves graph and index 10 is MediumPlayerExtender2, which targets
        // that graph. Both are written in the same dd.
        container.Controls[9].RenderControl(writer);
        writer.Write("\r\n                    ");
        container.Controls[10].RenderControl(writer);
        writer.Write("\r\n                </dd>\r\n                ");
        // The history panel renders straight into the dl, next to the dd elements.
        container.Controls[11].RenderControl(writer);
        writer.Write("\r\n            </dl>\r\n        </div>\r\n    </div>\r\n    <div id=\"SoundContainer\">\r\n        ");
        // Index 12 is tmmSoundPlayer, written in the SoundContainer div outside both step blocks,
        // so it stays in the markup whichever step is showing.
        container.Controls[12].RenderControl(writer);
        writer.Write("\r\n    </div>\r\n    ");
        // Indexes 13 and 14 are the extenders for the first and second word lists. They are
        // written after the content box, still inside the contentArea div.
        container.Controls[13].RenderControl(writer);
        writer.Write("\r\n    ");
        container.Controls[14].RenderControl(writer);
        writer.Write("\r\n</div>\r\n");
        // The speech recognition message box is rendered after the closing contentArea div,
        // outside this control's outer element.
        container.Controls[15].RenderControl(writer);
        // The trailing line break ends the control's output after the message box.
        writer.Write("\r\n");
    }
}
}
