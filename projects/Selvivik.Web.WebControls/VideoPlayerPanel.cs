/*
 * Composite Ajax script control holding a video player control, a client behavior extender and
 * play and stop SelvivikButtons. CreateChildControls runs Initialization, which points the
 * extender at this control's server ID, gives the panel a default css class, styles both buttons
 * through their inactive class and adds all four children in order. The two public setters attach
 * onclick scripts to the buttons.
 */
using System.Collections.Generic;
using System.Web.UI;

using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// A Composite WebControl, is consisted of a VideoPlayer with play and stop button.
    /// </summary>
    [HtmlTemplateResourceAttribute("Selvivik.Web.WebControls.VideoPlayer.Html.VideoPlayer.htm", "Selvivik.Web.WebControls")]
    public class VideoPlayerPanel : AjaxScriptControlBase
    {
        const string  OnClick = "onclick";

        const string CssPlayButton = "playButton";

        const string CssStopButton = "stopButton";

        #region Components

        VideoPlayerCtrl tmmVideoPlayer = new VideoPlayerCtrl();

        VideoPlayerExtender _extender = new VideoPlayerExtender();

        SelvivikButton btnPlay = new SelvivikButton();

        SelvivikButton btnStop = new SelvivikButton();

        #endregion

        public VideoPlayerCtrl VideoPlayer
        {
            get { return tmmVideoPlayer; }
        }

        public bool IsDisplayPlayButtonOnVideo { get; set; }

        protected VideoPlayerExtender Extender
        {
            get { return _extender; }
        }

        protected SelvivikButton PlayButton
        {
            get { return btnPlay; }
        }

        protected SelvivikButton StopButton
        {
            get { return btnStop; }
        }

        private void Initialization()
        {
            // Initialise all the child control
            Extender.TargetControlID = this.ID;
            // A caller-set class is kept; only an empty or null CssClass gets videoPlayerPanel.
            if (string.IsNullOrEmpty(CssClass))
            {
                CssClass = "videoPlayerPanel";
            }

            PlayButton.SetInactiveCssClass(CssPlayButton);
            // SetActive(false) copies the inactive class into the button's class; setting the
            // inactive class alone changes nothing that renders.
            PlayButton.SetActive(false);
            StopButton.SetInactiveCssClass(CssStopButton);
            StopButton.SetActive(false);
            // add child control to panel's control collection
            this.Controls.Add(VideoPlayer);
            this.Controls.Add(Extender);
            this.Controls.Add(PlayButton);
            this.Controls.Add(StopButton);
        }

        public void SetPlayButtonOnClickScript(string script)
        {
            // Removing first makes a repeated call replace the play script.
            PlayButton.Attributes.Remove(OnClick);
            PlayButton.Attributes.Add(OnClick, script);
        }

        public void SetStopButtonOnClickScript(string script)
        {
            // Unlike the play setter, no existing onclick is removed before adding.
            StopButton.Attributes.Add(OnClick, script);
        }
        
        #region System Event
        /// <summary>
        /// Child controls are created and initialied here.
        /// </summary>
        protected override void CreateChildControls()
        {
            Initialization();
        }
        #endregion
    }
}
