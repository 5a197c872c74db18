/*
 * Builds a speech-recognition dubbing exercise in which the learner voices one character of a
 * video script while the other characters' lines play from the video. LoadData does the main work:
 * it walks the activity's characters and script paragraphs and flattens them into string fragments
 * shaped like script array literals, which it stores in private string properties. Public getters
 * marked as extender properties hand those strings, and a few control ids, to the client component
 * unchanged. InitializeControlProperties registers the player and recognition scripts, and
 * OnPreRender resolves button images and configures recoCtrl. Until LoadData runs, every
 * script-data getter returns null.
 */
#region External Namespaces Required
using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;
using System.Text;
using System.Collections.Generic;
using Selvivik.TellMeMore.Types;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.TellMeMore.Controls.WebComponents;
#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    #region Namespace Definitions
    using Ajax = AjaxControlToolkit;
    #endregion

    /// <summary>
    /// Class definition.
    /// </summary>
    [Selvivik.Web.CallbackProcessor("Selvivik.TellMeMore.Web.Learning.RolePlayingDubbingSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [Ajax.ClientScriptResource("Selvivik.Web.WebControls.RolePlayingDubbingSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingDubbing.RolePlayingDubbingSubActivity.js")]
    public class RolePlayingDubbingSubActivity : SpeechRecoSubActivityControlBase<SubActivityRolePlayingDubbing>
    {
        #region Members
        /// <summary>
        /// Only this box's ClientID is used, through SpeechRecoMessageBoxId, so the client script
        /// can find it.
        /// </summary>
        protected SpeechRecoMessageBox tmmSpeechRecoMessageBox;
        protected SpeechRecoMessageBox SpeechRecoMessageBox1;
        /// <summary>
        /// Receives the localized STR_DUBB_YOUR_ROLE caption in LoadData.
        /// </summary>
        protected Label lblA;
        protected System.Web.UI.WebControls.Image Image1;
        /// <summary>
        /// Receives the name of the playable character in LoadData.
        /// </summary>
        protected Label lblActor;
        /// <summary>
        /// Holds the playable character's index as text. LoadData fills it in the character loop,
        /// parses it with int.Parse for every script paragraph, and copies it into UserIndexData.
        /// If no character is Playable, it keeps its markup text, and int.Parse throws when that
        /// text is not a number.
        /// </summary>
        protected Label lbUserIndex;
        /// <summary>
        /// Set up in DefineSpeechRecognitionComponent during OnPreRender, after LoadData has built
        /// the vocabulary strings.
        /// </summary>
        protected Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition recoCtrl;
        protected Label lblTittle;
        protected Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl VideoPlayerCtrl1;
        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
        #endregion

        #region Properties

        //shown data structures by Jscript
        private string ScriptTextData { get; set; }
        /// <summary>
        /// Like the other private strings in this group, it is written once by LoadData and
        /// returned as-is by a public getter. It holds one {"Time": [...]} block per paragraph,
        /// with every reco item's start and end time.
        /// </summary>
        private string ScriptTimeData { get; set; }
        /// <summary>
        /// Phonetic transcriptions of the learner's reco items only, joined with
        /// VocabularySeparator and with the trailing separator trimmed.
        /// </summary>
        private string TranscriptionsForVocabulary { get; set; }
        /// <summary>
        /// Start times of the same reco items in the same order, so entry n here belongs to entry n
        /// of TranscriptionsForVocabulary.
        /// </summary>
        private string TranscriptionsForVocabularyTime { get; set; }
        /// <summary>
        /// One {"Data": [...]} block per paragraph, each listing that paragraph's reco-item
        /// entries.
        /// </summary>
        private string ScriptData { get; set; }
        /// <summary>
        /// Text spans of the learner's paragraphs only; ScriptTextDataVideo holds those of all
        /// other characters.
        /// </summary>
        private string ScriptTextDataUser { get; set; }
        private string ScriptTextDataVideo { get; set; }
        /// <summary>
        /// Time pairs of the learner's paragraphs only; ScriptTimeDataVideo holds those of the
        /// other characters.
        /// </summary>
        private string ScriptTimeDataUser { get; set; }
        private string ScriptTimeDataVideo { get; set; }
        private string UserIndexData { get; set; }
        private string CharacterIndexData { get; set; }
        private string VideoPathData { get; set; }
        /// <summary>
        /// Array of one-key objects mapping a character index to its avatar URL, e.g. two
        /// characters give [{'0':'url0'},{'1':'url1'},].
        /// </summary>
        private string characterImageUrl { get; set; }


        /// <summary>
        /// Filled from the STR_LISTEN_MY_DUBB_CATCHPHRASE resource in LoadData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("listenshortinstruction")]
        public string ListenShortInstruction { get; set; }


        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("listenlonginstruction")]
        public string ListenLongInstruction { get; set; }



        /// <summary>
        /// Returns the avatar array built in LoadData, not a single image URL.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("characterimage")]
        public string CharacterImage
        {
            get
            {

                return characterImageUrl;
            }
        }

        /// <summary>
        /// URL of the activity video, resolved in LoadData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("videoPath")]
        public string VideoPath
        {
            get
            {
                return VideoPathData;
            }
        }

        /// <summary>
        /// Same index as lbUserIndex, copied to a string at the end of LoadData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("UserIndex")]
        public string UserIndex
        {
            get
            {
                return UserIndexData;
            }
        }

        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("CharacterIndex")]
        public string CharacterIndex
        {
            get
            {
                return CharacterIndexData;
            }
        }

        /// <summary>
        /// Returns ScriptTimeDataUser; null before LoadData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptTimeUser")]
        public string ScriptTimeUser
        {
            get
            {
                return ScriptTimeDataUser;
            }
        }

        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptTimeVideo")]
        public string ScriptTimeVideo
        {
            get
            {
                return ScriptTimeDataVideo;
            }
        }


        /// <summary>
        /// Returns the per-paragraph Data blocks stored in ScriptData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptInfor")]
        public string ScriptInfor
        {
            get
            {
                return ScriptData;
            }
        }

        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptTextVideo")]
        public string ScriptTextVideo
        {
            get
            {
                return ScriptTextDataVideo;
            }
        }
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptTextUser")]
        public string ScriptTextUser
        {
            get
            {
                return ScriptTextDataUser;
            }
        }
        /// <summary>
        /// The recognition vocabulary: the learner's phonetic transcriptions joined with
        /// VocabularySeparator.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("recoVocabulary")]
        public string RecoVocabulary
        {
            get
            {
                return TranscriptionsForVocabulary;
            }
        }

        /// <summary>
        /// Start times aligned entry by entry with RecoVocabulary.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("recoVocabularyTime")]
        public string RecoVocabularyTime
        {
            get
            {
                return TranscriptionsForVocabularyTime;
            }
        }

        /// <summary>
        /// Read live from the activity behaviour on every call. DefineSpeechRecognitionComponent
        /// gives recoCtrl.Threshold the same value, so client and recognizer share one target.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("targetScore")]
        public int TargetScore
        {
            get
            {
                return ActivityControl.PresentationActivityBehaviour.RecoThreshold;
            }
        }

        /// <summary>
        /// Time blocks for all paragraphs, learner's and others' alike.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptTime")]
        public string ScriptTime
        {
            get
            {
                return ScriptTimeData;
            }
        }

        /// <summary>
        /// Display HTML for all paragraphs, with one div per reco item.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("scriptText")]
        public string ScriptText
        {
            get
            {
                return ScriptTextData;
            }
        }


        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("speechRecoMessageBoxId")]
        public string SpeechRecoMessageBoxId
        {
            // Exposes the message box's ClientID rather than a stored value, so it tracks the
            // control's naming container.
            get { return tmmSpeechRecoMessageBox.ClientID; }
        }

        /// <summary>
        /// Set by RegisterComponentsScript from ComponentFilePath.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("rolePlayingVideoSupportPlayer")]
        public string RolePlayingVideoSupportPlayer { get; set; }


        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("rolePlayingVideoSupportPlayerId")]
        public string RolePlayingVideoSupportPlayerId { get; set; }


        /// <summary>
        /// Receives the toolBar argument of LoadData.
        /// </summary>
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("toolbarId")]
        public string ToolBarId { get; set; }
        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("instructionId")]
        public string InstructionId { get; set; }

        [Ajax.ExtenderControlProperty]
        [Ajax.ClientPropertyName("helpOnScreenId")]
        public string HelpOnScreenId { get; set; }

        /// <summary>
        /// These label strings and the two image URLs below are plain public properties without
        /// extender attributes. LoadData and OnPreRender fill them.
        /// </summary>
        public string lblbuttonName { get; set; }

        public string lblrightzone { get; set; }
        public string lblSlowLeve { get; set; }
        public string lblMediumLeve { get; set; }
        public string lblFastLeve { get; set; }

        /// <summary>
        /// Resolved from the theme folder in OnPreRender, as is pngListen.
        /// </summary>
        public string pngSpeak { get; set; }

        public string pngListen { get; set; }



        #endregion

        #region Methods
        /// <summary>
        /// Register both SoundPlayer and VideoPlayer script
        /// </summary>
        private void RegisterComponentsScript()
        {
            // Registers the video player script. It then records the player file path and this
            // control's own ClientID as the support-player id for the client side.
            ScriptUtility.RegisterVideoPlayerScriptResource(this);

            this.RolePlayingVideoSupportPlayer = ComponentFilePath.RolePlayingVideoSupportPlayer;
            this.RolePlayingVideoSupportPlayerId = this.ClientID;
        }

        /// <summary>
        /// Defines the speech recognition item.
        /// </summary>
        private void DefineSpeechRecognitionComponent()
        {
            // Every setting is copied from the activity or fixed here. Nothing is read from
            // recoCtrl's prior state, so calling this again simply reapplies the same values.
            this.recoCtrl.LanguageID = this.ActivityControl.RecoLanguageId;
            // Set-based vocabulary is cleared; this class builds its vocabulary from phonetic
            // transcriptions in LoadData instead.
            this.recoCtrl.VocabularyForSets = string.Empty;
            this.recoCtrl.RecoMode = this.SpeechRecognitionMode;
            this.recoCtrl.UseTranscriptions = true;
            this.recoCtrl.GenerateCurves = false;
            this.recoCtrl.EnableCallback = true;
            // Points the recognizer at this component's client id, so its callbacks reach this
            // sub-activity.
            this.recoCtrl.ActivityBehaviorId = this.ClientID;
            this.recoCtrl.ManualMode = false;
            this.recoCtrl.DisplayMessages = true;
            // Same threshold that TargetScore returns.
            this.recoCtrl.Threshold = this.ActivityControl.PresentationActivityBehaviour.RecoThreshold;
        }

        /// <summary>
        /// Get Help On Word With Sentence Html
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <returns></returns>
        private string GetHelpOnWordHtml(Sentence sentence)
        {
            // Builds the paragraph HTML from the text transcription and the slice data from
            // LearningUtility.GetSentenceHtml. Only the slices GetSentenceHtml outputs are used;
            // its return value is discarded.
            string phoneticSentence = string.Empty;
            SentenceSlices[] mediumDatas = null;
            LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, out mediumDatas,
                    new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks));
            phoneticSentence = SentenceSlices.Join(sentence.Transcriptions[TranscriptionType.Text], (c => (c == '\"') ? HttpUtility.HtmlEncode("\"") : c.ToString()), mediumDatas);
            return phoneticSentence;

        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="activityRolePlayingDubbing">The activity role playing dubbing.</param>
        /// <param name="toolBar">The tool bar.</param>
        public void LoadData(ActivityRolePlayingDubbing activityRolePlayingDubbing, string toolBar)
        {

            // LoadData fills every client-facing string in one pass. Call it before the properties
            // are read, since the getters only return what it stored.
            ListenShortInstruction = LocalizationUtility.GetResourceString("STR_LISTEN_MY_DUBB_CATCHPHRASE");

            ListenLongInstruction = LocalizationUtility.GetResourceString("STR_LISTEN_MY_DUBB_INSTRUCTION");

            this.ToolBarId = toolBar;
            // Shows the plain-text transcription of the activity title.
            this.lblTittle.Text = activityRolePlayingDubbing.Title.Transcriptions[TranscriptionType.Text].ToString();




            // Localized captions for the answer button and the three recording-speed levels.
            lblbuttonName = LocalizationUtility.GetResourceString("STR_ONE_SOLUTION_ANSWER");
            lblrightzone = LocalizationUtility.GetResourceString("STR_RECORDING_SPEED_TITLE");
            lblFastLeve = LocalizationUtility.GetResourceString("STR_RECORDING_SPEED_HARD");
            lblMediumLeve = LocalizationUtility.GetResourceString("STR_RECORDING_SPEED_MEDIUM");
            lblSlowLeve = LocalizationUtility.GetResourceString("STR_RECORDING_SPEED_EASY");

            this.lblA.Text = LocalizationUtility.GetResourceString("STR_DUBB_YOUR_ROLE");

            // Picture medium for the learner's avatar. Its Reference is set only when a playable
            // character is found; otherwise Image1 gets the URL of a medium with no reference.
            Medium characterMedium = new Medium();
            characterMedium.MediumType = MediumType.Picture;

            string characterImage = string.Empty;
            // For each character, resolves the avatar URL. Single and double quotes are replaced
            // with numeric character references so the URL cannot close the quoted literal it is
            // placed in.
            for (int i = 0; i < activityRolePlayingDubbing.Characters.Count; i++)//geth all character's head pic
            {
                Medium character = new Medium();
                character.MediumType = MediumType.Picture;
                character.Reference = activityRolePlayingDubbing.Characters[i].Avatar.Reference;

                string resource = MediumUtility.GetMediumUrlAddress(character).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString();

                characterImage = characterImage + "{'" + i + "':'" + resource + "'},";
                //if the character is the user
                if (activityRolePlayingDubbing.Characters[i].Playable)
                {
                    characterMedium.Reference = activityRolePlayingDubbing.Characters[i].Avatar.Reference;

                    this.lblActor.Text = activityRolePlayingDubbing.Characters[i].Name.ToString();
                    this.lbUserIndex.Text = i.ToString();
                }

            }

            this.Image1.ImageUrl = MediumUtility.GetMediumUrlAddress(characterMedium);


            this.characterImageUrl = "[" + characterImage + "]";
            // These locals share names with the ScriptText and ScriptInfor properties and hide
            // them inside this method. The same goes for VideoPath further down.
            string ScriptText = String.Empty;
            string ScriptInfor = String.Empty;
            StringBuilder TranscriptionsForVocabularyBuilder = new StringBuilder();
            StringBuilder TranscriptionsForVocabularyBuilderTime = new StringBuilder();
            string scriptTextUser = String.Empty;
            string scriptTextVideo = String.Empty;
            // The paragraphs* strings accumulate across all paragraphs, while sentence, line,
            // sentencetext* and paragraphTime are per-paragraph buffers that are cleared at the
            // end of each iteration.
            string paragraphsTime = String.Empty;
            string paragraphsText = String.Empty;
            string scriptInforUser = String.Empty;

            string scriptInforVideo = String.Empty;

            string sentence = String.Empty;
            string paragraphTime = String.Empty;
            string sentencetextt = String.Empty;
            string sentencetextu = String.Empty;
            string sentencetextv = String.Empty;
            string line = String.Empty;


            //show the video
            Medium Video = new Medium();
            Video.MediumType = MediumType.Video;
            Video.Reference = activityRolePlayingDubbing.Video.Reference;
            // Resolves the video URL once; it does not change per paragraph.
            string VideoPath = MediumUtility.GetMediumUrlAddress(Video);

            VideoPathData = VideoPath;
            // Running number over every reco item of every paragraph, learner's and others',
            // written as 'idexsub'. Example: paragraph 0 with 3 items gets 0, 1, 2, and a
            // single-item paragraph 1 then gets 3.
            int commentWordIndex = 0;

            for (int i = 0; i < activityRolePlayingDubbing.ScriptParagraphs.Count; i++)
            {

                // A paragraph is the learner's when its CharacterIndex equals the parsed playable
                // index; the label text is parsed again on each iteration.
                if (activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex == int.Parse(lbUserIndex.Text.ToString()))
                {
                    //if have <reco> info
                    if (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count > 1)
                    {
                        for (int commentIndex = 0; commentIndex < activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count; commentIndex++)
                        {
                            // Each entry carries the character index, the escaped phonetic
                            // transcription, start and end time, the global idexsub, and an
                            // absolutely positioned span with the item's text. Substring uses an
                            // inclusive end: StartIndex 4 and EndIndex 8 give length 8 − 4 + 1 =
                            // 5. Span ids are "u" plus the item index, which restarts at 0 in
                            // every paragraph.
                            ScriptText = ScriptText + "{'characterIndex':'" + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex
                                + "','phonetictranscription':'" + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].PhoneticTranscription.Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                                + "','time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartTime
                              + "','charactorindex':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex.ToString() + "','text':'<span id=u"
                              + commentIndex.ToString() + " style=\"position:absolute\">"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                              + " </span>','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndTime
                              + "','idexsub':'"
                              + commentWordIndex
                              + "'},";
                            commentWordIndex = commentWordIndex + 1;
                            // Collects the same spans without the other fields for
                            // ScriptTextDataUser.
                            sentencetextu = sentencetextu + "{'text':'<span id=u"
                                                         + commentIndex.ToString() + " style=\"position:absolute\">"
                                                         + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex + 1)).ToString().Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                              + " </span>'},";


                            // Collects the start/end pair of each item for ScriptTimeDataUser.
                            sentence = sentence + "{'time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartTime
                              + "','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndTime
                              + "'},";

                            // Only learner paragraphs reach the vocabulary. Each transcription and
                            // its start time are appended with a separator, so both builders stay
                            // aligned.
                            TranscriptionsForVocabularyBuilder.Append(activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].PhoneticTranscription.ToString());
                            TranscriptionsForVocabularyBuilder.Append(this.VocabularySeparator);
                            TranscriptionsForVocabularyBuilderTime.Append(activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartTime);
                            TranscriptionsForVocabularyBuilderTime.Append(this.VocabularySeparator);
                        }
                    }
                    else
                    {
                        // Same entry as in the loop, fixed to item 0 and span id u0.
                        ScriptText = ScriptText + "{'characterIndex':'" + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex
                            + "','phonetictranscription':'" + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].PhoneticTranscription.Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                            + "','time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime
                              + "','charactorindex':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex.ToString() + "','text':'<span id=u"
                              + "0".ToString() + " style=\"position:absolute\">"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                              + " </span>','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndTime
                              + "','idexsub':'"
                              + commentWordIndex
                              + "'},";
                        commentWordIndex = commentWordIndex + 1;

                        // Assigned rather than appended; the buffer was cleared at the end of the
                        // previous paragraph, so the result is the same.
                        sentencetextu = "{'text':'<span id=u"
                                                         + "0".ToString() + " style=\"position:absolute\">"
                                                         + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                                                         + " </span>'},";

                        sentence = sentence + "{'time':'"
                          + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime
                          + "','endtime':'"
                          + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndTime
                          + "'},";

                        TranscriptionsForVocabularyBuilder.Append(activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].PhoneticTranscription.ToString());
                        TranscriptionsForVocabularyBuilder.Append(this.VocabularySeparator);
                        TranscriptionsForVocabularyBuilderTime.Append(activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime);
                        TranscriptionsForVocabularyBuilderTime.Append(this.VocabularySeparator);
                    }
                    // Wraps this paragraph's spans in {"Text": [...]}. The outer key is
                    // double-quoted and the inner keys single-quoted, so these strings are script
                    // literals rather than strict JSON.
                    scriptTextUser = scriptTextUser + "{\"Text\": [" + sentencetextu + "]},";


                    scriptInforUser = scriptInforUser + "{\"Time\": [" + sentence + "]},";

                }
                else
                {
                    // Paragraphs of other characters get the same structure with two differences.
                    // Span ids use the prefix "v", and there is no phonetictranscription field.
                    // Nothing from them goes into the vocabulary.
                    if (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count > 1)
                    {

                        for (int commentIndex = 0; commentIndex < activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count; commentIndex++)
                        {

                            ScriptText = ScriptText + "{'characterIndex':'" + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex
                              + "','time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartTime
                              + "','charactorindex':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex.ToString() + "','text':'<span id=v"
                              + commentIndex.ToString() + " style=\"position:absolute\">"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                              + " </span>','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndTime
                              + "','idexsub':'"
                              + commentWordIndex
                              + "'},";
                            commentWordIndex = commentWordIndex + 1;
                            // Span list for ScriptTextDataVideo, reset per paragraph like
                            // sentencetextu.
                            sentencetextv = sentencetextv + "{'text':'<span id=v"
                                                       + commentIndex.ToString() + " style=\"position:absolute\">"
                                                       + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartIndex + 1)).ToString().Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                                                       + " </span>'},";


                            // Time pairs for ScriptTimeDataVideo, kept in the per-paragraph buffer
                            // line.
                            line = line + "{'time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].StartTime
                              + "','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[commentIndex].EndTime
                              + "'},";
                        }
                    }
                    else
                    {
                        ScriptText = ScriptText + "{'characterIndex':'" + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex
                             + "','time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime
                              + "','charactorindex':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].CharacterIndex.ToString() + "','text':'<span id=v"
                              + "0".ToString() + " style=\"position:absolute\">"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                              + " </span>','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndTime
                              + "','idexsub':'"
                              + commentWordIndex
                              + "'},";
                        commentWordIndex = commentWordIndex + 1;
                        // Assignment again matches an append, because sentencetextv is empty at
                        // this point.
                        sentencetextv = "{'text':'<span id=v"
                                                        + "0".ToString() + " style=\"position:absolute\">"
                                                        + activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text].Substring(
                              activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex,
                              (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndIndex - activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartIndex + 1)).Replace("'", @"&#180;").Replace("\"", @"&#34;").ToString()
                                                        + " </span>'},";


                        line = line + "{'time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime
                              + "','endtime':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndTime
                              + "'},";

                    }

                    // Adds one Text block and one Time block per non-learner paragraph.
                    scriptTextVideo = scriptTextVideo + "{\"Text\": [" + sentencetextv + "]},";
                    scriptInforVideo = scriptInforVideo + "{\"Time\": [" + line + "]},";
                }



                // Second pass over the same paragraph, run for every character. It builds the full
                // display HTML and time list used by ScriptTextData and ScriptTimeData.
                int currentEndTime = 0;
                // Put comment on external script
                if (activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count > 1)
                {
                    // The paragraph's own slices, such as link data; the HTML string
                    // GetSentenceHtml returns is not used.
                    SentenceSlices[] mediumDatas;
                    LearningUtility.GetSentenceHtml(activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText, ActivityControl.TranslationLanguage, out mediumDatas,
                            new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks));
                    // Number of extra slice sets placed ahead of the paragraph's own slices, and
                    // also the length of each argument array.
                    int SLICES_ADDITIONAL = 1;

                    SentenceSlices commentFormat = new SentenceSlices();
                    // Written as a composite format: {{ yields a literal brace and {0} takes the
                    // id from BeginTagArgs. Each reco-item range is thus wrapped as {"text":"<div
                    // id='…'>…</div>"},.
                    commentFormat.BeginTagFormat = " {{\"text\":\"<div id='{0}'>";
                    commentFormat.EndTagFormat = "</div>\"},";
                    commentFormat.BeginTagArgs = new Collection<object[]>();

                    commentFormat.Positions = new Collection<IPosition>();

                    for (int j = 0; j < activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems.Count; j++)
                    {
                        currentEndTime = activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[j].EndTime;
                        commentFormat.Positions.Add(new SentencePosition(activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[j].StartIndex,
                            activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[j].EndIndex));
                        object[] parameters = new object[SLICES_ADDITIONAL];
                        // Div id is the paragraph and item indexes concatenated as text; paragraph
                        // 1, item 2 gives "12".
                        parameters[0] = i.ToString() + j.ToString();
                        commentFormat.BeginTagArgs.Add(parameters);
                        // Records start and end time per item; currentEndTime ends up holding the
                        // last item's end time.
                        paragraphTime = paragraphTime + "{'time':'"
                              + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[j].StartTime
                              + "','endtime':'"
                              + currentEndTime + "'},";
                    }

                    SentenceSlices[] slices = new SentenceSlices[mediumDatas.Length + SLICES_ADDITIONAL];

                    slices[0] = commentFormat;
                    mediumDatas.CopyTo(slices, SLICES_ADDITIONAL);

                    // Double quotes in the text are HTML-encoded so they cannot end the "text"
                    // values created by the format above.
                    sentencetextt = SentenceSlices.Join(activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Text],
                        (c => (c == '\"') ? HttpUtility.HtmlEncode("\"") : c.ToString()), slices);
                }
                else
                {
                    // A single-item paragraph becomes one div with id 0 holding
                    // GetHelpOnWordHtml's output, plus one time pair taken from item 0.
                    currentEndTime = activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].EndTime;
                    sentencetextt = "{\"text\":\"<div id=" + "0".ToString() + ">" + GetHelpOnWordHtml(activityRolePlayingDubbing.ScriptParagraphs[i].ParagraphText) + "</div>\"},";
                    paragraphTime = paragraphTime + "{'time':'"
                          + activityRolePlayingDubbing.ScriptParagraphs[i].RecoItems[0].StartTime
                          + "','endtime':'"
                          + currentEndTime + "'},";
                }

                ScriptInfor = ScriptInfor + "{\"Data\": [" + ScriptText + "]},";
                sentencetextu = string.Empty;
                sentencetextv = string.Empty;

                sentence = string.Empty;
                line = string.Empty;
                ScriptText = null;

                // Adds the display HTML and the time list of this paragraph, then clears both
                // buffers for the next iteration.
                paragraphsText = paragraphsText + "{\"Text\": [" + sentencetextt + "]},";
                paragraphsTime = paragraphsTime + "{\"Time\": [" + paragraphTime + "]},";

                sentencetextt = String.Empty;
                paragraphTime = String.Empty;
            }

            // Each result is its fragment list in brackets; trailing commas from the fragments
            // stay inside, e.g. [{"Data": [...]},].
            ScriptData = "[" + ScriptInfor + "]";
            ScriptTimeDataUser = "[" + scriptInforUser + "]";
            ScriptTimeDataVideo = "[" + scriptInforVideo + "]";
            ScriptTextDataUser = "[" + scriptTextUser + "]";
            ScriptTextDataVideo = "[" + scriptTextVideo + "]";
            // Copies the final playable index; for a playable character it matches the value
            // compared in the paragraph loop.
            UserIndexData = this.lbUserIndex.Text.ToString();
            ScriptTimeData = "[" + paragraphsTime + "]";
            ScriptTextData = "[" + paragraphsText + "]";

            // Clean Vocabulary
            int separatorLength = this.VocabularySeparator.Length;
            // Drops the trailing separator only when the builder is longer than one separator.
            // Example: items a and b with separator S give aSbS, trimmed to aSb. An empty builder
            // is left as is.
            if (TranscriptionsForVocabularyBuilder.Length > separatorLength)
                TranscriptionsForVocabularyBuilder.Remove(TranscriptionsForVocabularyBuilder.Length - separatorLength, separatorLength);
            if (TranscriptionsForVocabularyBuilderTime.Length > separatorLength)
                TranscriptionsForVocabularyBuilderTime.Remove(TranscriptionsForVocabularyBuilderTime.Length - separatorLength, separatorLength);

            // The vocabulary and time strings exposed through RecoVocabulary and
            // RecoVocabularyTime.
            TranscriptionsForVocabulary = TranscriptionsForVocabularyBuilder.ToString();
            this.TranscriptionsForVocabularyTime = TranscriptionsForVocabularyBuilderTime.ToString();
        }


        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
        }

        /// <summary>
        /// After base initialization, registers the beep, ActiveX recognition and sound player
        /// scripts, then the sound player insertion and the video player through
        /// RegisterComponentsScript.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            ScriptUtility.RegisterRecoBeepScriptResource(this);
            ScriptUtility.RegisterRecoActiveXScriptResource(this);
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // A fresh Guid key makes every call register a new startup script. ScriptManager would
            // otherwise skip a second registration under the same key.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), Guid.NewGuid().ToString(),
                string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer), true);

            RegisterComponentsScript();

        }

        /// <summary>
        /// Resolves the speak and listen button images, runs the base pre-render, and only then
        /// configures recoCtrl.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            pngSpeak = ResolveUrl("~/App_Themes/Default/Learning/RolePlaying/Images/btn_speak.png");
            pngListen = ResolveUrl("~/App_Themes/Default/Learning/RolePlaying/Images/btn_listen.png");
            base.OnPreRender(e);
            this.DefineSpeechRecognitionComponent();
        }


        #endregion

    }//class
}//namespace
