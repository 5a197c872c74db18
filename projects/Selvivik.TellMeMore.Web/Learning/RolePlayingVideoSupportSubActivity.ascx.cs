/*
 * Renders one role-playing video sub-activity. LoadData is called by the owning activity control
 * with the activity data and the toolbar client id. It fills the title, resolves the video URL,
 * and adds one ScriptListItem per script paragraph. It also builds two aggregate strings, one of
 * per-segment timings and one of per-segment slow-text HTML. These strings, the toolbar id and the
 * player settings are published through ExtenderControlProperty properties, under their
 * ClientPropertyName names, to the client script resource named on the class. OnPreRender
 * registers the player scripts, and LoadData must run before rendering; otherwise ScriptTime,
 * ScriptText and ToolbarId stay null.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// RolePlayingVideoSupportSubActivity
    /// </summary>
    [Selvivik.Web.CallbackProcessor(
        "Selvivik.TellMeMore.Web.Learning.RolePlayingVideoSupportSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    [AjaxControlToolkit.ClientScriptResource(
        @"Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingVideoSupport.RolePlayingVideoSupportSubActivity.js")]
    public partial class RolePlayingVideoSupportSubActivity : SubActivityControlBase<SubActivityRolePlayingVideoSupport>
    {
        #region Fields

        /// <summary>
        /// TmmBarData
        /// </summary>
        private string _TmmBarData;

        /// <summary>
        /// TmmBarData
        /// </summary>
        private string TmmBarData
        {
            get { return _TmmBarData; }
            set { _TmmBarData = value; }
        }

        /// <summary>
        /// ScriptTextData
        /// </summary>
        private string ScriptTextData
        {
            get;
            set;
        }

        /// <summary>
        /// ScriptTimeData
        /// </summary>
        private string ScriptTimeData
        {
            get;
            set;
        }

        /// <summary>
        /// lbldisplayscript
        /// </summary>
        public string lbldisplayscript
        {

            get;
            set;
        }

        /// <summary>
        /// lblhiddenscript
        /// </summary>
        public string lblhiddenscript
        {
            get;
            set;
        }
        #endregion

        #region properties

        /// <summary>
        /// VideoPlayerId
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("videoplayerid")]
        public string VideoPlayerID
        {
            get
            {
                // Exposes the video player's client id so the client script can locate the player
                // element.
                return this.VideoPlayerCtrl1.ClientID;
            }
        }


        /// <summary>
        /// Gets the MJS object id.
        /// </summary>
        /// <value></value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                return this.ClientID;
            }
        }

        /// <summary>
        /// VideoContainerId
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("videoContainerId")]
        public string VideoContainerId
        {
            get
            {
                // Derived from this control's client id; for example, ClientID "ctl00_sub" gives
                // "ctl00_sub_v".
                return this.ClientID + "_v";
            }
        }

        /// <summary>
        /// ScriptTime
        /// </summary>                
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("scriptTime")]
        public string ScriptTime
        {
            get
            {
                // Null until LoadData has run; afterwards it holds the timing array assembled at
                // the end of LoadData.
                return this.ScriptTimeData;
            }
        }

        /// <summary>
        /// ScriptText
        /// </summary>      
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("scriptText")]
        public string ScriptText
        {
            get
            {
                return this.ScriptTextData;
            }
        }

        /// <summary>
        /// Gets or sets the activity info id.
        /// </summary>
        /// <value>The activity info id.</value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Gets the toolbar id.
        /// </summary>
        /// <value>The toolbar id.</value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("toolbarId")]
        public string ToolbarId
        {
            get
            {
                // The toolbar client id handed to LoadData; null before that call.
                return TmmBarData;
            }
        }

        /// <summary>
        /// Gets or sets the QuestionVideoRef.
        /// </summary>
        /// <value>The Question VideoRef</value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("questionVideoRef")]
        public string QuestionVideoRef { get; set; }

        /// <summary>
        /// Gets or sets the video support player script path.
        /// </summary>
        /// <value></value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("rolePlayingVideoSupportPlay")]
        public string RolePlayingVideoSupportPlay { get; set; }


        /// <summary>
        /// Gets or sets the video support player id.
        /// </summary>
        /// <value></value>
        [AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("rolePlayingVideoSupportPlayId")]
        public string RolePlayingVideoSupportPlayId { get; set; }
        #endregion

        /// <summary>
        /// Runs on every render from OnPreRender. It registers the video and sound player script
        /// resources and sets the player path and id, which are published to the client through
        /// their ExtenderControlProperty attributes.
        /// </summary>
        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterVideoPlayerScriptResource(this);

            RolePlayingVideoSupportPlay = ComponentFilePath.RolePlayingVideoSupportPlayer;
            RolePlayingVideoSupportPlayId = this.ClientID;

            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // A fresh Guid key makes every call register a separate startup block, so registration
            // is never skipped as a duplicate. The block calls sp_insert with the sound player
            // path.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), Guid.NewGuid().ToString(),
                string.Format(System.Globalization.CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer), true);
        }

        #region Private Methods

        /// <summary>
        /// Convert the sentence to html format
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <returns>The result string.</returns>
        private string GetHelpOnWordHtml(Sentence sentence)
        {
            string transcriptions = string.Empty;
            string transcription = string.Empty;

            SentenceSlices[] helpWordItems;

            // GetSentenceHtml produces the word slices for the sentence in the current translation
            // language. Join then merges them into the synthetic transcription to give the
            // help-on-word HTML.
            LearningUtility.GetSentenceHtml(
                   sentence,
                   this.ActivityControl.TranslationLanguage,
                   out helpWordItems,
                   this.ActivityControl.ActivityExtender.SetLinks);

            transcriptions = SentenceSlices.Join(
                sentence.Transcriptions[TranscriptionType.Synthetic],
                delegate(char ch)
                {
                    // Double quotes become &quot; because the result is embedded inside
                    // double-quoted "text" values of the script data.
                    return ch == '\"' ? HttpUtility.HtmlEncode("\"").ToString() : ch.ToString();
                }
                , helpWordItems);

            return transcriptions;
        }
        #endregion

        #region public method

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="subActivityData">The sub activity data.</param>
        /// <param name="id">The toolbar id.</param>
        public void LoadData(ActivityRolePlayingVideoSupport subActivityData, string id)
        {
            // The title uses the synthetic transcription of the activity title.
            this.lbTitle.Text = subActivityData.Title.Transcriptions[TranscriptionType.Synthetic].ToString();
           
            // Both captions come from localization resources; the second one is for returning from
            // the script to the film.
            lbldisplayscript = LocalizationUtility.GetResourceString("STR_GO_TO_SCRIPT");
            lblhiddenscript = LocalizationUtility.GetResourceString("STR_RETURN_TO_FILM");
            // Stored for ToolbarId, which publishes it to the client script.
            this.TmmBarData = id;

            string scriptTime = string.Empty;
            string transcription = string.Empty;
            string allScriptText = string.Empty;
            string allScriptTime = string.Empty;
            string test = string.Empty;
            int tempend = 0;

            #region Play Medium settings
            Selvivik.TellMeMore.Types.Medium video = new Selvivik.TellMeMore.Types.Medium();
            video.MediumType = Types.MediumType.Video;
            video.Reference = subActivityData.Video.Reference;
            // A temporary Medium of type Video carries the activity's video reference so
            // MediumUtility can resolve its URL.
            string videoURL = MediumUtility.GetMediumUrlAddress(video);
            QuestionVideoRef = videoURL; 

            #endregion

            #region Script settings

            string lineText = string.Empty;



            #region Load data
            // One Medium is reused for every speaker. Only its Reference changes per paragraph,
            // and its URL is resolved immediately after each change.
            Medium speakerRef = new Medium();
            speakerRef.MediumType = MediumType.ImageJpg;
            // The previous paragraph's last end time, in milliseconds-style units; it
            // starts at 0 so the first line is never shifted.
            var previousEndTime = 0;
        
            StringBuilder allIndex = new StringBuilder();
            // This counter runs across all paragraphs, not per paragraph, so each timing entry's
            // indexsub is the segment's global position. For example, with two segments in
            // paragraph 0, the first segment of paragraph 1 gets indexsub 2.
            int Indexsub = 0;
            for (int i = 0; i < subActivityData.ScriptParagraphs.Count; i++)
            {
                lineText = string.Empty;
                tempend = 0;

                // Paragraphs with several reco items get one tagged HTML span per item. Paragraphs
                // with zero or one item take the else branch, which reads RecoItems[0] and so
                // needs at least one item.
                if (subActivityData.ScriptParagraphs[i].RecoItems.Count > 1)
                {
                    SentenceSlices[] previousSliceCollection;
                    LearningUtility.GetSentenceHtml(
                           subActivityData.ScriptParagraphs[i].ParagraphText,
                           this.ActivityControl.TranslationLanguage,
                           out previousSliceCollection,
                           this.ActivityControl.ActivityExtender.SetLinks);

                    // The value 1 serves twice: as the length of each tag-argument array (one {0}
                    // placeholder) and as the CopyTo offset that leaves slot 0 free for the new
                    // slice list.
                    byte halfwayOffset = 1;                       

                    #region Normaltext
                    SentenceSlices sliceListNormal = new SentenceSlices();
                    // The normal list wraps each reco item's character range in a div, with a
                    // non-breaking space after it, for the visible script line.
                    sliceListNormal.BeginTagFormat = "<div id='{0}'>";
                    sliceListNormal.EndTagFormat = "</div>&nbsp;";
                    sliceListNormal.BeginTagArgs = new Collection<object[]>();
                    sliceListNormal.Positions = new Collection<IPosition>();
                    #endregion

                    #region slowtext
                    SentenceSlices sliceListSlow = new SentenceSlices();
                    // Doubled braces emit literal braces through the format string. For i=2, j=1
                    // the begin tag is {"text":"<div id='21s'> and the end tag is </div>"}, so
                    // each segment becomes one object of the paragraph's Text array.
                    sliceListSlow.BeginTagFormat = " {{\"text\":\"<div id='{0}'>";
                    sliceListSlow.EndTagFormat = "</div>\"},";
                    sliceListSlow.BeginTagArgs = new Collection<object[]>();
                    sliceListSlow.Positions = new Collection<IPosition>();
                    sliceListSlow.Priority = sliceListNormal.Priority - 1;
                    #endregion

                    for (int j = 0; j < subActivityData.ScriptParagraphs[i].RecoItems.Count; j++)
                    {
                        tempend = subActivityData.ScriptParagraphs[i].RecoItems[j].EndTime;
                        // Both lists get the same StartIndex to EndIndex range per item, so the
                        // normal and slow outputs cut the sentence identically.
                        sliceListNormal.Positions.Add(new SentencePosition(subActivityData.ScriptParagraphs[i].RecoItems[j].StartIndex, subActivityData.ScriptParagraphs[i].RecoItems[j].EndIndex));
                        sliceListSlow.Positions.Add(new SentencePosition(subActivityData.ScriptParagraphs[i].RecoItems[j].StartIndex, subActivityData.ScriptParagraphs[i].RecoItems[j].EndIndex));
                        object[] index = new object[halfwayOffset];
                        index[0] = i.ToString() + j.ToString();
                        object[] index2 = new object[halfwayOffset];
                        index2[0] = i.ToString() + j.ToString() + "s";
                        sliceListNormal.BeginTagArgs.Add(index);
                        sliceListSlow.BeginTagArgs.Add(index2);
                        test = subActivityData.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Synthetic].Substring(subActivityData.ScriptParagraphs[i].RecoItems[j].StartIndex, subActivityData.ScriptParagraphs[i].RecoItems[j].EndIndex - subActivityData.ScriptParagraphs[i].RecoItems[j].StartIndex + 1).ToString().Replace("'", "&#180;").Replace("\"", "&#34;").ToString();
                        // previousEndTime changes only between paragraphs, so every item here is
                        // compared with the previous paragraph's last end time. If that time is
                        // 5000, an item starting at 4900 gets time 4800, while one starting at
                        // 5100 keeps 5100. The endtime is always the item's own EndTime.
                        if (subActivityData.ScriptParagraphs[i].RecoItems[j].StartTime < previousEndTime)
                        {
                            scriptTime += "{'time':'" + (previousEndTime - 200) + "','endtime':'" + tempend + "', 'indexsub':'" + Indexsub + "'},";
                        }
                        else
                        {
                            scriptTime += "{'time':'" + subActivityData.ScriptParagraphs[i].RecoItems[j].StartTime + "','endtime':'" + tempend + "', 'indexsub':'" + Indexsub + "'},";
                        }
                        Indexsub++;
                    }

                    // The reco-item list is placed in front of the word slices from
                    // GetSentenceHtml. Separate arrays keep the normal and slow lists from ever
                    // being joined together.
                    SentenceSlices[] extendSliceCollectionNormal = new SentenceSlices[previousSliceCollection.Length + 1];
                    extendSliceCollectionNormal[0] = sliceListNormal;
                    previousSliceCollection.CopyTo(extendSliceCollectionNormal, halfwayOffset);
                    SentenceSlices[] extendSliceCollectionslow = new SentenceSlices[previousSliceCollection.Length + 1];
                    extendSliceCollectionslow[0] = sliceListSlow;
                    previousSliceCollection.CopyTo(extendSliceCollectionslow, halfwayOffset);

                    // merge the original parts and html token parts
                    lineText = SentenceSlices.Join(
                        subActivityData.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Synthetic],
                        delegate(char ch)
                        {
                            return ch == '\"' ? HttpUtility.HtmlEncode("\"").ToString() : ch.ToString();
                        }
                        , extendSliceCollectionNormal);
                    // The same sentence is joined again with the slow list, giving the
                    // comma-terminated JSON-style objects that are added to allScriptText below.
                    transcription = SentenceSlices.Join(
                        subActivityData.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Synthetic],
                        delegate(char ch)
                        {
                            return ch == '\"' ? HttpUtility.HtmlEncode("\"").ToString() : ch.ToString();
                        }
                        , extendSliceCollectionslow);
                }
                else
                {

                    // A single segment spans the whole paragraph, wrapped in one div around the
                    // help-on-word HTML. It receives exactly one timing entry.
                    tempend = subActivityData.ScriptParagraphs[i].RecoItems[0].EndTime;
                    test = subActivityData.ScriptParagraphs[i].ParagraphText.Transcriptions[TranscriptionType.Synthetic].Substring(subActivityData.ScriptParagraphs[i].RecoItems[0].StartIndex, subActivityData.ScriptParagraphs[i].RecoItems[0].EndIndex - subActivityData.ScriptParagraphs[i].RecoItems[0].StartIndex + 1).ToString().Replace("'", "&#180;").Replace("\"", "&#34;").ToString();
                    lineText = "<div id=" + i.ToString() + "0" + ">" + (GetHelpOnWordHtml(subActivityData.ScriptParagraphs[i].ParagraphText)).ToString() + " </div>";
                    transcription = "{\"text\":\"<div id=" + "0" + "s>" + (GetHelpOnWordHtml(subActivityData.ScriptParagraphs[i].ParagraphText)).ToString() + "</div>\"},";

                    if (subActivityData.ScriptParagraphs[i].RecoItems[0].StartTime < previousEndTime)
                    {
                        scriptTime += "{'time':'" + (previousEndTime - 200) + "','endtime':'" + tempend + "', 'indexsub':'" + Indexsub + "'},";
                    }
                    else
                    {
                        scriptTime += "{'time':'" + subActivityData.ScriptParagraphs[i].RecoItems[0].StartTime + "','endtime':'" + tempend + "', 'indexsub':'" + Indexsub + "'},";
                    }
                    Indexsub++;
                }

                // The speaker avatar and name come from the character selected by the paragraph's
                // CharacterIndex.
                speakerRef.Reference = subActivityData.Characters[subActivityData.ScriptParagraphs[i].CharacterIndex].Avatar.Reference;

                ScriptListItem item = new ScriptListItem();
                item.ImageUrl = MediumUtility.GetMediumUrlAddress(speakerRef);
                item.ActorName = "<span>" + subActivityData.Characters[subActivityData.ScriptParagraphs[i].CharacterIndex].Name.ToString() + "</span>";
                item.ActorLines = lineText;

                // Applies the same early-start rule as the timing entries, so the item's StartTime
                // matches its first segment's time.
                if (subActivityData.ScriptParagraphs[i].RecoItems[0].StartTime < previousEndTime)
                {
                    item.StartTime = previousEndTime - 200;
                }
                else
                {
                    item.StartTime = subActivityData.ScriptParagraphs[i].RecoItems[0].StartTime;
                }

                // Holds only this paragraph's timings, because scriptTime is cleared at the end of
                // every iteration.
                item.OneScriptTime = "[{\"Time\": [" + scriptTime + "]}]";
                item.TheId = "SpeakerLouder" + i;
                item.LineIndex = i.ToString();
                // Every item receives the total paragraph count.
                item.AllIndex = subActivityData.ScriptParagraphs.Count;
                item.MainSubId = this.ClientID;

                // Each paragraph adds one comma-terminated element to both aggregates, so the
                // element at position i in the text array and in the time array belongs to
                // paragraph i.
                allScriptText = allScriptText + "{\"Text\": [" + transcription + "]},";
                allScriptTime = allScriptTime + "{\"Time\": [" + scriptTime + "]},";

                // Cleared so the next paragraph's OneScriptTime and aggregate entries start empty.
                transcription = string.Empty;
                scriptTime = string.Empty;
                this.pnlScriptList.Controls.Add(item);
                // ClientID is read after the item has been added to the panel, so it reflects the
                // panel's naming context. The ids are joined with a trailing pipe.
                allIndex.Append(item.ClientID + "|");
                previousEndTime = tempend;
            }
            // Runs after the loop because the pipe-separated id list is complete only once every
            // item exists. Every item then receives the same full list.
            foreach (Control c in this.pnlScriptList.Controls)
            {
                ScriptListItem item = c as ScriptListItem;
                if (item != null)
                {
                    item.AllListIDs = allIndex.ToString();
                }
            }
            // Wraps the per-paragraph elements into outer arrays; for example, two paragraphs give
            // [{"Time": [...]},{"Time": [...]},].
            ScriptTimeData = "[" + allScriptTime + "]";
            ScriptTextData = "[" + allScriptText + "]";

            #endregion

            #endregion
        }



        #endregion

        #region Load methods

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
        }

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();
        }

        /// <summary>
        /// Called before the page is rendered.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the
        /// event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The scripts are registered after the base pre-render on each request, when LoadData
            // has already filled the published properties.
            this.RegisterComponentsScript();
        }
        #endregion
    }
}
