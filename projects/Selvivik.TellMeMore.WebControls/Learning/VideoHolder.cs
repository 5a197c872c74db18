/*
 * Script control that wraps a video player and has play/pause, stop, next and previous buttons,
 * whose client ids derive from its own ClientID. The constructor adds a VideoPlayerCtrl child, so
 * the player is part of the control tree from the moment the holder exists. Properties marked as
 * extender properties are serialized into the client descriptor, while the display helpers and the
 * title stay server-side. During pre-render the holder registers the video player script resource
 * first and then its descriptors.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:VideoHolder runat=server></{0}:VideoHolder>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.VideoHolder", "Selvivik.TellMeMore.WebControls.Learning.Writing.VideoHolder.VideoHolder.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Writing.VideoHolder.VideoHolder.htm", "Selvivik.TellMeMore.WebControls")] 
    public class VideoHolder : AjaxScriptControlBase
    {
        /// <summary>
        /// Default player size in pixels, 350 wide and 315 high; it applies until VideoControlWidth
        /// or VideoControlHeight is set.
        /// </summary>
        private const int DefaultVideoHeight = 315;
        private const int DefaultVideoWidth = 350;

        /// <summary>
        /// Class names passed to the client script for the two states of the play/pause button.
        /// </summary>
        private const string PlayCssName = "playButton";
        private const string PauseCssName = "pauseButton";

        public VideoHolder()
        {
            // Added in the constructor, so the player child is already in Controls when a page
            // adds this holder.
            VideoControl = new VideoPlayerCtrl();
            Controls.Add(VideoControl);
        }

        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId { get { return ClientID; } }

        /// <summary>
        /// Each button id is ClientID plus a suffix: a ClientID of ctl00_video gives ctl00_video_p
        /// here, and ctl00_video_s, ctl00_video_n and ctl00_video_pr for the buttons below.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("playPauseButtonId")]
        public string PlayPauseButtonId { get { return ClientID + "_p"; } }

        [ExtenderControlProperty]
        [ClientPropertyName("stopButtonId")]
        public string StopButtonId { get { return ClientID + "_s"; } }

        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonId")]
        public string NextButtonId { get { return ClientID + "_n"; } }

        [ExtenderControlProperty]
        [ClientPropertyName("previousButtonId")]
        public string PreviousButtonId { get { return ClientID + "_pr"; } }

        [ExtenderControlProperty]
        [ClientPropertyName("playCss")]
        public string PlayCss
        {
            get { return PlayCssName; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("pauseCss")]
        public string PauseCss
        {
            get { return PauseCssName; }
        }

        public VideoPlayerCtrl VideoControl { get; set; }

        private int _videoControlWidth = DefaultVideoWidth;
        [ExtenderControlProperty]
        [ClientPropertyName("videoControlWidth")]
        public int VideoControlWidth
        {
            get { return _videoControlWidth; }
            set { _videoControlWidth = value; }
        }

        private int _videoControlHeight = DefaultVideoHeight;
        [ExtenderControlProperty]
        [ClientPropertyName("videoControlHeight")]
        public int VideoControlHeight
        {
            get { return _videoControlHeight; }
            set { _videoControlHeight = value; }
        }

        /// <summary>
        /// Not an extender property, so the title is not sent to the client descriptor.
        /// </summary>
        public String TitleText { get; set; }
        
        [ExtenderControlProperty]
        [ClientPropertyName("mediumReference")]
        public String MediumReference { get; set; }

        /// <summary>
        /// Read-only; the path comes from ComponentFilePath.VideoPlayer and is sent to the client
        /// as videoComponent.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("videoComponent")]
        public String VideoComponent { get { return ComponentFilePath.VideoPlayer; } }

        [ExtenderControlProperty]
        [ClientPropertyName("enablePrevious")]
        public Boolean EnablePrevious { get; set; }

        /// <summary>
        /// CSS display value for the previous button: block when EnablePrevious is true, none
        /// otherwise. It is not in the descriptor.
        /// </summary>
        public string DisplayPrevious
        {
            get { return EnablePrevious ? "block" : "none"; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("enableNext")]
        public Boolean EnableNext { get; set; }

        /// <summary>
        /// The same block/none mapping for the next button, driven by EnableNext.
        /// </summary>
        public string DisplayNext
        {
            get { return EnableNext ? "block" : "none"; }

        }

        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registers the video player script resource before the descriptors, in the same
            // pre-render pass.
            RegisterComponentsScript();

            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
    }
}
