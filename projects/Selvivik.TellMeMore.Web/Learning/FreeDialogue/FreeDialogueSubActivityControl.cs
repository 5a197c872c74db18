/*
 * Renders one free-dialogue exchange and configures its speech recognition. The server side fills
 * the avatar and context from the parent FreeDialogueActivityControl's ActivityData, and sets the
 * initial visibility of the audio, script, suggestion, balloon, interlocutor and voiceover child
 * controls. Most behaviour lives in the client component named in the attributes; it receives its
 * configuration through the ExtenderControlProperty getters: child client IDs, element IDs derived
 * from ClientID, CSS class names, client event names and values from the parent's
 * PresentationActivityBehaviour. InitializeControlProperties registers the sound curve, beep and
 * recognition ActiveX scripts, the parent calls LoadData after sub-activity data loads, and
 * OnPreRender configures the recognition control last.
 */
using System;
using Selvivik.Web;
using System.Drawing;
using Selvivik.TellMeMore.Web.Common;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using Selvivik.TellMeMore.Localization;
using static Selvivik.TellMeMore.Paths;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
    /// <summary>
    /// The client component and its script resource, and the callback processor type and its
    /// assembly, are bound here by name strings.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.FreeDialogueSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.FreeDialogue.FreeDialogueSubActivityControl.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.FreeDialogue.FreeDialogueSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class FreeDialogueSubActivityControl : SpeechRecoSubActivityControlBase<SubActivityFreeDialogue>
    {
        protected Label AvatarRole;
        protected Label AvatarUserName;
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoCtrl;
        protected ContextDropDownMenu contextDropDownMenu;
        protected AudioControl audioControl;
        protected VoiceoverControl voiceoverControl;
        protected VeilControl veilControl;
        protected ContextControl contextControl;
        protected SuggestionControl suggestionControl;
        protected InterlocutorControl interlocutorControl;
        protected SpeechBalloon speechBalloonControl;
        protected ScriptAudioControl scriptAudioControl;
        protected ScriptControl scriptControl;
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;

        /// <summary>
        /// The cast throws InvalidCastException when the parent activity control is of another
        /// type.
        /// </summary>
        private FreeDialogueActivityControl FreeDialogueActivityControl { get { return (FreeDialogueActivityControl)ActivityControl; } }

        /// <summary>
        /// Passed to the recognition control as its vocabulary in DefineSpeechRecognitionComponent.
        /// </summary>
        private String TranscriptionsForVocabulary { get; set; }

        /// <summary>
        /// Gets Uri for accessing avatar of user
        /// </summary>
        public string UserImage { get; set; }

        /// <summary>
        /// Gets Uri for accessing background of the control
        /// </summary>
        public string Background { get; set; }

        /// <summary>
        /// Gets title of the script.
        /// </summary>
        public string ScriptTitle { get { return LocalizationUtility.GetResourceString("STR_CONVERSATION_SCRIPT"); } }

        #region ExtenderProperties


        /// <summary>
        /// Gets id of current extender on client side.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                // The client component's id is this control's ClientID, the same value assigned to
                // recoCtrl.ActivityBehaviorId, which ties recognition to this component.
                return ClientID;
            }
        }


        /// <summary>
        /// Gets id of AudioControl on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("audioControlId")]
        public string SelvivikAudioControlId
        {
            get
            {
                return audioControl.ClientID;
            }
        }

        /// <summary>
        /// Gets id of contextDropDownContrl on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("contextDropDownControlId")]
        public string SelvivikContextDropDownMenuId
        {
            get
            {
                return contextDropDownMenu.ClientID;
            }
        }

        /// <summary>
        /// Gets id of contextControl on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("contextControlId")]
        public string ContextControlId
        {
            get
            {
                return contextControl.ClientID;
            }
        }

        /// <summary>
        /// Gets id of veilControl on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("veilControlId")]
        public string VeilControlId
        {
            get
            {
                return veilControl.ClientID;
            }
        }

        /// <summary>
        /// Gets id of interloctor control on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("interlocutorControlId")]
        public string InterlocutorControlId
        {
            get
            {
                return interlocutorControl.ClientID;
            }
        }

        /// <summary>
        /// Gets id of suggestion control on client side.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("suggestionControlId")]
        public string SuggestionControlId
        {
            get
            {
                return suggestionControl.ClientID;
            }
        }
        
        [ExtenderControlProperty()]
        [ClientPropertyName("speechBalloonControlId")]
        public string SpeechBalloonControlId
        {
            get
            {
                return speechBalloonControl.ClientID;
            }
        }
        
        [ExtenderControlProperty()]
        [ClientPropertyName("playContainerId")]
        public string PlayContainerId
        {
            get
            {
                // A derived ID rather than a server control's: for a ClientID of "x_sub" it yields
                // "x_sub_p". The suffixes _p, _s, _d, _da, _a and _sc are all distinct, which
                // keeps these derived IDs from colliding.
                return ClientID + "_p";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("scriptTitleId")]
        public string ScriptTitleId
        {
            get
            {
                return ClientID + "_s";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("dialogueContainerId")]
        public string DialogueContainerId
        {
            get
            {
                return ClientID + "_d";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("avatarUserNameId")]
        public string AvatarUserNameId
        {
            get
            {
                // "_da" is a different suffix from DialogueContainerId's "_d", so the two IDs
                // never coincide.
                return ClientID + "_da";
            }
        }
        
        [ExtenderControlProperty()]
        [ClientPropertyName("avatarUserNameHighlightCss")]
        public string AvatarUserNameHighlightCss
        {
            get
            {
                // The CSS class for the user-name element while it is highlighted;
                // AvatarUserNameNormalCss gives the class for its normal state.
                return "activeRole";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("avatarUserNameNormalCss")]
        public string AvatarUserNameNormalCss
        {
            get
            {
                return "role";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("avatarControlId")]
        public string AvatarControlId
        {
            get
            {
                return ClientID + "_a";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptControlId")]
        public string ScriptControlId
        {
            get
            {
                return scriptControl.ClientID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptContainerId")]
        public string ScriptContainerId
        {
            get
            {
                return this.ClientID + "_sc";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptAudioControlId")]
        public string ScriptAudioControlId
        {
            get
            {
                return scriptAudioControl.ClientID;
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("voiceoverControlId")]
        public string VoiceoverControlId
        {
            get
            {
                return voiceoverControl.ClientID;
            }
        }

        /// <summary>
        /// Null until the parent's OnSubActivityDataLoaded sets it from the activity information
        /// control's client ID.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("instructionId")]
        public string InstructionId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("helpOnScreenId")]
        public string HelpOnScreenId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptInstructionValue")]
        public string ScriptInstructionValue
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_CONVERSATION_CATCHPHRASE_Script");
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptScreenDetailValue")]
        public string ScriptScreenDetailValue
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_CONVERSATION_INSTRUCTION_Script");
            }
        }
        
        [ExtenderControlProperty]
        [ClientPropertyName("recoChangedEventName")]
        public string RecoChangedEventName
        {
            get
            {
                // Event names the client component uses; they are fixed strings, so the names the
                // client script uses must match these values exactly.
                return "RecoChangedEvent";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("contextEventName")]
        public string ContextEventName
        {
            get
            {
                return "getContext";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("firstDialogueEventName")]
        public string FirstDialogueEventName
        {
            get
            {
                return "getFirstDialogue";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("scriptEventName")]
        public string ScriptEventName
        {
            get
            {
                return "getScript";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("recoThreshold")]
        public int RecoThreshold
        {
            get
            {
                // The same behaviour value that DefineSpeechRecognitionComponent assigns to
                // recoCtrl.Threshold, so the client component and the recognition control share
                // one threshold.
                return ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("speechBallonFlag")]
        public int SpeechBallonFlag
        {
            get
            {
                // Passed as an int taken straight from the behaviour settings, not converted to
                // bool.
                return ActivityControl.PresentationActivityBehaviour.FreeDialogueEnableBalloon;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("enableDisplayContextDefault")]
        public bool EnableDisplayContextDefault
        {
            get
            {
                // Whether the client shows the context by default comes from the presentation
                // behaviour rather than from this control.
                return ActivityControl.PresentationActivityBehaviour.FreeDialogueDisplayContext;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("speechRecoMessageBoxId")]
        public string SpeechRecoMessageBoxId
        {
            get
            {
                return tmmSpeechRecoMessageBox.ClientID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("emptyPattern")]
        public string EmptyPattern
        {
            get
            {
                // Passed to the client unchanged, together with EmptyPatternFlag's -1.
                return "*";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("emptyPatternFlag")]
        public int EmptyPatternFlag
        {
            get
            {
                return -1;
            }
        }

        #endregion

        private void InitializeControlPropertiesInternal()
        {
            //Register Scripts
            ScriptUtility.RegisterSoundCurvesScriptResource(this);
            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
        }

        /// <summary>
        /// In this class it is called only from OnPreRender, and always with true, so curves are
        /// always generated.
        /// </summary>
        private void DefineSpeechRecognitionComponent(bool generateCurves)
        {
            // init recoCtrl
            recoCtrl.LanguageID = ActivityControl.RecoLanguageId;
            // The vocabulary comes from TranscriptionsForVocabulary, and the set vocabulary is
            // cleared.
            recoCtrl.Vocabulary = TranscriptionsForVocabulary;
            recoCtrl.VocabularyForSets = string.Empty;
            recoCtrl.RecoMode = SpeechRecognitionMode;
            recoCtrl.UseTranscriptions = true;
            recoCtrl.GenerateCurves = generateCurves;
            recoCtrl.EnableCallback = true;
            // Matches JSObjectId, so the recognition control addresses this control's client
            // component.
            recoCtrl.ActivityBehaviorId = ClientID;
            recoCtrl.ManualMode = false;
            // Read through the typed parent property; the cast there fails if the parent is not a
            // FreeDialogueActivityControl.
            recoCtrl.DisplayMessages = FreeDialogueActivityControl.DisplayRecoMessages;
            // Same value the client receives through RecoThreshold.
            recoCtrl.Threshold = ActivityControl.PresentationActivityBehaviour.RecoThreshold;
        }

        /// <summary>
        /// Returns before touching any child control when the parent has no ActivityData; otherwise
        /// UserActorIdentity and Context must be non-null, since their members are read.
        /// </summary>
        private void SaveSubActivityData(SubActivity subActivity)
        {
            // This local shadows the inherited ActivityControl property, so for the rest of the
            // method that name refers to the typed parent.
            FreeDialogueActivityControl ActivityControl = this.ActivityControl as FreeDialogueActivityControl;

            if (null == ActivityControl.ActivityData)
            {
                return;
            }

            //Set the avatar information
            AvatarRole.Text = LocalizationUtility.GetResourceString("STR_CONVERSATION_YOUR_ROLE");
            AvatarUserName.Text = ActivityControl.ActivityData.UserActorIdentity.Role;
            // The avatar picture is turned into a PNG address, while the context icon and
            // background below go through GetMediumUrlAddress.
            UserImage = MediumUtility.GetPortableNetworkGraphicAddress(ActivityControl.ActivityData.UserActorIdentity.Picture);

            contextControl.IconUrl = MediumUtility.GetMediumUrlAddress(ActivityControl.ActivityData.Context.Icon);
            contextDropDownMenu.ContextButtonText = LocalizationUtility.GetResourceString("STR_CONVERSATION_CONTEXT_BUTTON");
            contextDropDownMenu.TooltipCss = "toolTipWithTitle";

            //Set the context information
            Background = MediumUtility.GetMediumUrlAddress(ActivityControl.ActivityData.Context.BackgroundImage);
            contextControl.TitleText = LocalizationUtility.GetResourceString("STR_CONVERSATION_CONTEXT_POPUP_TITLE");
            // The context menu starts hidden even though its button text and tooltip class are set
            // above.
            contextDropDownMenu.VisibleControl = false;

            ////Sound player related setting
            audioControl.VisibleControl = true;
            // The audio control stays part of the page but is not displayed, and its stop button
            // is disabled.
            audioControl.Display = false;
            audioControl.EnableStop = false;

            //SetInterlocutor Information according to index--Define Sound Player Image
            interlocutorControl.Display = false;
            // The interlocutor control starts hidden with a blank placeholder image.
            interlocutorControl.InterlocutorImage = "about:blank;";

            suggestionControl.VisibleControl = false;
            suggestionControl.Display = false;
            speechBalloonControl.VisibleControl = false;
            scriptControl.Display = false;
            // Sound curves for the script use the free-dialogue curves component, drawn in the
            // colour given as six hex digits with no leading '#'.
            scriptControl.CurveFlashPath = ComponentFilePath.FreeDialogSoundCurves;
            scriptControl.CurveColor = "9ec8e4";
            contextControl.Display = false;
            
            voiceoverControl.Display = false;
            //Define Sound Control of interlocutor's speech script
            scriptAudioControl.VisibleControl = true;
            // Unlike most of the child controls above, the script audio control is shown from the
            // start, with next and previous enabled below.
            scriptAudioControl.Display = true;
            //Sound player related setting
            veilControl.DisplayPlayButton = false;
            //Define Sound Control of interlocutor's speech script

            scriptAudioControl.EnableNext = true;
            scriptAudioControl.EnablePrevious = true;

            suggestionControl.HeaderText = LocalizationUtility.GetResourceString("STR_SUGGESTED_ANSWERS");

            //Initialize loop counter on client script
            SetProcessorStateData("limitCount", ActivityControl.PresentationActivityBehaviour.FreeDialogueLoopSameQuestionMaxCount);            
        }

        #region Methods - Event Handlers - Overrides - ViewState Management


        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();
            // The base initialization runs first, then the sound curve, beep and ActiveX scripts
            // this control needs are registered.
            InitializeControlPropertiesInternal();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The recognition control is configured at pre-render, after load-time code such as
            // the parent's LoadData call has already run.
            DefineSpeechRecognitionComponent(true);
        }

        #endregion Methods - Event Handlers - Overrides - ViewState Management

        public void LoadData(SubActivity subActivity)
        {
            SaveSubActivityData(subActivity);
        }

        public override void LoadControls()
        {
            base.LoadControls();
        }
    }
}
