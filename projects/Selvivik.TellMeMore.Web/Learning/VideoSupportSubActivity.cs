/*
 * Builds the client-side data for a video-support subactivity. LoadData walks the subactivity
 * collection and produces several bracketed, object-literal-style strings: per-section sentence
 * HTML, per-section translations, per-section lists of synchronized times, and the section start
 * times. It stores them in private fields that the read-only properties expose to the client
 * component under their ClientPropertyName names. LoadData also registers a startup script that
 * hands the parent activity's video to the player. Separately, InitializeControlProperties
 * registers the video and sound player insert scripts. The data properties return null until
 * LoadData has run, so LoadData must be called before the client properties are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Summary description for VideoSupportSubActivity.
    /// </summary>
    /// 
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.VideoSupportSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.VideoSupportSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.VideoSupport.VideoSupportSubActivity.js")]    
    public class VideoSupportSubActivity : SubActivityControlBase<SubActivityVideoSupport>
    {
        // Format of the name of the control and the location of the file of the videoPlayer
        private const string InsertVideoPlayerFormat = "vp_insert('{0}','{1}', 180, 280);";
        // Format to load a first video 
        private const string InitialVideoJavaScriptFormat = "vp_setData('{0}',{1},'{2}',false);";

        //The name corresponds to css class to highLight the word in blue
        private const string HightLightCssName = "current";

        #region Course data for the javaScript object

        //Load the script in translate languages
        private string _ScriptTextTranslateData;

        //Load the script Text
        private string _ScriptTextData;

        //Load the element Time
        private string _ScriptTimeData;

        /// <summary>
        /// Holds the section start times, with one {'time':...} entry per subactivity, built by the
        /// first loop in LoadData.
        /// </summary>
        private string _ScriptSectionTimeData;

        //Load the video Support information
        private string _VideoSupportData;

        //Load the Help on Word
        private string _HelpOnWordData;

        //Load Html Toolbar
        private string _TmmBarData;
        #endregion

        protected Label lbTitle;
        protected VideoPlayerCtrl VideoPlayerCtrl1;
        protected SoundPlayerCtrl tmmSoundPlayer;


        #region Client script properties

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        [ClientPropertyName("hightlightCss")]
        [ExtenderControlProperty]
        public string HightlightCss
        {
            // The client always receives this fixed class name; there is no setter.
            get { return HightLightCssName; }
        }
        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string ScriptTextTranslateData
        {
            get { return _ScriptTextTranslateData; }
            set { _ScriptTextTranslateData = value; }
        }

        /// <summary>
        /// Returns the translation array built in LoadData, or null if LoadData has not run.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("scriptTextTranslate")]
        public string scriptTextTranslate
        {
            get { return ScriptTextTranslateData; }
        }
        #endregion

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string ScriptTextData
        {
            get { return _ScriptTextData; }
            set { _ScriptTextData = value; }
        }
        [ExtenderControlProperty]
        [ClientPropertyName("scriptText")]
        public string ScriptText
        {
            get { return ScriptTextData; }
        }
        #region Client script properties

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string ScriptTimeData
        {
            get { return _ScriptTimeData; }
            set { _ScriptTimeData = value; }
        }
        [ClientPropertyName("scriptTime")]
        [ExtenderControlProperty]
        public string ScriptTime
        {
            // Reads the backing field directly, so it returns the same value as the private
            // ScriptTimeData property.
            get { return _ScriptTimeData; }
        }



        /// <summary>
        /// JavaScript Object
        /// </summary>
        private string ScriptSectionTimeData
        {
            get { return _ScriptSectionTimeData; }
            set { _ScriptSectionTimeData = value; }
        }
        [ClientPropertyName("scriptSectionTime")]
        [ExtenderControlProperty]
        public string ScriptSectionTime
        {
            get { return _ScriptSectionTimeData; }
        }

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string VideoSupportData
        {
            get { return _VideoSupportData; }
            set { _VideoSupportData = value; }
        }
        [ClientPropertyName("allVideoSupport")]
        [ExtenderControlProperty]
        public string AllVideoSupport
        {
            get { return _VideoSupportData; }
        }

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string HelpOnWordData
        {
            get
            {
                return _HelpOnWordData;
            }
            set
            {
                _HelpOnWordData = value;
            }
        }
        [ClientPropertyName("helpOnWordContent")]
        [ExtenderControlProperty]
        public string HelpOnWordContent
        {
            get
            {
                return _HelpOnWordData;
            }
        }

        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        private string TmmBarData
        {
            get { return _TmmBarData; }
            set { _TmmBarData = value; }
        }
        [ExtenderControlProperty]
        [ClientPropertyName("toolbarId")]
        public string ToolbarId
        {
            // Holds the id argument given to LoadData, not a control's own ClientID.
            get { return TmmBarData; }

        }
        /// <summary>
        /// Javascript object input and output text and images
        /// </summary>
        [ClientPropertyName("islink")]
        [ExtenderControlProperty]
        public bool IsLink { get; set; }

        [ClientPropertyName("indexparagraph")]
        [ExtenderControlProperty]
        public string IndexParagraph { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("activityInfoId")]
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// LoadData sets this to the number of subactivities passed in, not to an index within
        /// them.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("indexSub")]
        public int IndexSub { get; set; }
        
        /// <summary>
        /// Has no extender attributes, so it stays on the server and is not sent to the client
        /// component.
        /// </summary>
        public string lblScriptTittle { get; set; }
        #endregion Client script properties


        #region Protected Methods

        #region Register scripts

        /// <summary>
        /// Registers each player's script resource before the startup script that inserts that
        /// player. Each call uses a new Guid as the key, so ScriptManager does not treat repeated
        /// registrations as duplicates, and every call adds another insert script.
        /// </summary>
        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
            // Passes the video-support player file path and this control's ClientID, at a fixed
            // size of 354 by 316.
            ScriptManager.RegisterStartupScript(
                this.Page,
                this.Page.GetType(),
                Guid.NewGuid().ToString(),
                string.Format(CultureInfo.CurrentUICulture, "vp_insert('{0}','{1}', 354, 316);",
                ComponentFilePath.VideoSupportPlayer, this.ClientID), true);
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            ScriptManager.RegisterStartupScript(
                this.Page,
                this.Page.GetType(),
                Guid.NewGuid().ToString(),
                string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer),
                true);
        }
        #endregion Register scripts

        /// <summary>
        /// Event to handle translate database script
        /// </summary>
        /// <param name="sentence">content sentence</param>
        /// <returns>script string</returns>
        private string GetHelpOnWordHtml(Sentence sentence)
        {
            // Gets the sentence's slices from LearningUtility, then joins them over the main
            // transcription. Each double quote becomes HttpUtility.HtmlEncode("\""), which is
            // &quot;, so the result can sit inside the double-quoted values LoadData builds.
            string strHelpOnWordHTML = string.Empty;
            SentenceSlices[] chapterSlices;
            LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, out chapterSlices, ActivityControl.ActivityExtender.SetLinks);
            strHelpOnWordHTML = SentenceSlices.Join(
                sentence.Transcriptions[TranscriptionType.Main],
                delegate(char ch)
                {
                    return
                        ch == '"' ?
                        HttpUtility.HtmlEncode("\"") :
                        ch.ToString();
                },
                chapterSlices);
            return strHelpOnWordHTML;
        }

        public void LoadData(Collection<SubActivityVideoSupport> subActivityData,
            string videoTitle, string id, bool IsLink, string indexParagraph)
        {
            // IndexSub is the count of subactivities; for example, three sections give 3.
            IndexSub = subActivityData.Count;
            this.IsLink = IsLink;
            this.IndexParagraph = indexParagraph;

            this.lbTitle.Text = videoTitle;
            lblScriptTittle = LocalizationUtility.GetResourceString("STR_SCRIPT");

            string speakHelpOnWordTranslate, helpOnWordHTML, timeString = string.Empty, sectionTimeHTML;
            StringBuilder totalHelpOnWordDataTranslate = new StringBuilder();
            string TmpTimeData = string.Empty;
            string totalSectionHelpOnWordData = string.Empty;
            string totalSectionTimeData = string.Empty;

            // Exposed to the client as toolbarId.
            TmmBarData = id;

            //Load Video
            Medium medVideo = new Medium();
            medVideo.MediumType = MediumType.InternalVideo;
            // The video comes from the parent activity, not from the subactivities. The cast
            // throws InvalidCastException if ActivityControl is not a VideoSupportActivityControl.
            medVideo.Reference = ((VideoSupportActivityControl)ActivityControl).ActivityVideoSupportData.VideoMedium.Reference;

            string str = MediumUtility.GetMediumUrlAddress(medVideo);
            // string.Format renders the null third argument as an empty string, so the script ends
            // up as vp_setData('url','n', '', false), where n is the integer value of
            // InternalVideo.
            string VideoRunningScript = string.Format(CultureInfo.CurrentUICulture,
                                                        "vp_setData('{0}','{1}', '{2}', false);",
                                                        str, (int)MediumType.InternalVideo, null);

            //Call the script by calling the method to load the data in the method setdata
            ScriptManager.RegisterStartupScript(this, this.GetType(),
                                            this.ClientID, VideoRunningScript,
                                            true);
  
            

            //For load the time dependin the section
            for (int i = 0; i < subActivityData.Count; i++)
            {
                // With start times 0 and 12, the result is {'time':'0'},{'time':'12'},. The
                // trailing comma is kept, and the brackets are added at the end of LoadData.
                sectionTimeHTML = "{'time':'" + subActivityData[i].StartTime + "'},";
                totalSectionTimeData += sectionTimeHTML;
            }

          

            for (int i = 0; i < subActivityData.Count; i++)
            {
                // Replaces apostrophes with &#180; and double quotes with &#34;, so the
                // translation cannot end the quoted value it is placed into.
                speakHelpOnWordTranslate = "<span style='font-size:11px'>"
                    + subActivityData[i].Text.Translation.ToString().Replace("'", "&#180;").Replace("\"", "&#34;")
                    + "</span>" ;
                

                // Without synchronization items, the whole sentence goes into one div with id 0,
                // and the section gets a single time entry equal to its own start time.
                if (subActivityData[i].TextSynchronization.Count == 0)
                {
                    //load sentences
                    helpOnWordHTML = "<div id='0'>"
                        + GetHelpOnWordHtml(subActivityData[i].Text)
                        + " </div>";

                    //Load the time
                    timeString = "{'time':'" + subActivityData[i].StartTime + "'},";
                }
                else
                {
                    SentenceSlices[] chapterSlices;
                    LearningUtility.GetSentenceHtml(subActivityData[i].Text,
                        ActivityControl.TranslationLanguage, out chapterSlices,
                        ActivityControl.ActivityExtender.SetLinks);

                    // The offset at which the chapter slices are copied, leaving slot 0 for the
                    // div-id slice.
                    int bgTagArgsCount = 1; // Div Id


                    SentenceSlices textSlice = new SentenceSlices();
                    textSlice.BeginTagFormat = "<div id='{0}'>";
                    textSlice.EndTagFormat = "</div>";
                    textSlice.BeginTagArgs = new Collection<object[]>();
                    textSlice.Positions = new Collection<IPosition>();
                    List<BusinessData.Content.VideoSupport.TextSynchronizationItem> tmpTextSynchronization = new List<BusinessData.Content.VideoSupport.TextSynchronizationItem>();
                    foreach (BusinessData.Content.VideoSupport.TextSynchronizationItem item in subActivityData[i].TextSynchronization) tmpTextSynchronization.Add(item);
                    // Sorts a copy of the synchronization items by BeginIndex ascending, so div
                    // ids follow the order of the text. The source collection is left unsorted.
                    tmpTextSynchronization.Sort(delegate(
                            BusinessData.Content.VideoSupport.TextSynchronizationItem itemA,
                            BusinessData.Content.VideoSupport.TextSynchronizationItem itemB)
                    {
                        return itemA.BeginIndex - itemB.BeginIndex;
                    });
                    for (int j = 0; j < tmpTextSynchronization.Count; j++)
                    {
                        BusinessData.Content.VideoSupport.TextSynchronizationItem item = tmpTextSynchronization[j];
                        //load the time in the list to different archives
                        timeString += "{'time':'" + item.StartTime + "'},";

                        //Load the words and the div ids
                        textSlice.Positions.Add(new SentencePosition(item.BeginIndex, item.EndIndex));
                        // Each item's div id is its position after sorting. For example, items
                        // beginning at 10 and 0 get ids 1 and 0. Times are appended in the same
                        // loop, so time entry j belongs to div id j.
                        textSlice.BeginTagArgs.Add(new object[] { j });
                    }

                    // Places the div-id slice first, ahead of the chapter slices that
                    // GetSentenceHtml produced, so all of them are joined together over the
                    // transcription.
                    SentenceSlices[] chapterSlicesWithId = new SentenceSlices[chapterSlices.Length + 1];
                    chapterSlicesWithId[0] = textSlice;
                    chapterSlices.CopyTo(chapterSlicesWithId, bgTagArgsCount);

                    // Uses the same double-quote encoding as GetHelpOnWordHtml.
                    helpOnWordHTML = SentenceSlices.Join(
                        subActivityData[i].Text.Transcriptions[TranscriptionType.Main],
                        delegate(char ch)
                        {
                            return
                                ch == '"' ?
                                HttpUtility.HtmlEncode("\"") :
                                ch.ToString();
                        },
                        chapterSlicesWithId);
                }



                //Definition of the Html per window with a unique identificator
                totalSectionHelpOnWordData += "{\"" + i + "\": \"" + helpOnWordHTML + "\"},";

                //Definition of the translations per window with a unique identificator
                totalHelpOnWordDataTranslate.Append("{\"" + i + "\": \"" + speakHelpOnWordTranslate).Append("\"},");

                //Concatenation of the Time data per window
                TmpTimeData += "{\"Time\": [" + timeString + "]},";

                // Clears the per-section strings. timeString in particular is built with += in the
                // synchronized branch, so without this reset the times of earlier sections would
                // carry into later ones.
                helpOnWordHTML = string.Empty;
                timeString = string.Empty;
                speakHelpOnWordTranslate = string.Empty;
            }

            //Reinitialization of the strings with correct syntax
            ScriptTextTranslateData = "[" + totalHelpOnWordDataTranslate.ToString() + "]";
            // Wraps each accumulated string in brackets, giving for example [{"0": "..."},{"1":
            // "..."},] with the trailing comma kept. With an empty collection each value is just
            // "[]".
            ScriptTextData = "[" + totalSectionHelpOnWordData + "]";
            ScriptTimeData = "[" + TmpTimeData + "]";
            ScriptSectionTimeData = "[" + totalSectionTimeData + "]";

        }

        /// <summary>
        /// Adds nothing to the base behavior.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

        }

        #endregion Protected Methods

        #region Base class overrides
        /// <summary>
        /// Overridden to add the TellMeMore component scripts.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Runs the base initialization first, then registers the player scripts.
            base.InitializeControlProperties();

            RegisterComponentsScript();
        }

        #endregion Base class overrides
    }
}
