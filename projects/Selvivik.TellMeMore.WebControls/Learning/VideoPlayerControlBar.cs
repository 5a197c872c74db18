/*
 * Builds a play/stop bar whose two buttons are created with the control and then configured and
 * added as children in OnLoad. Their client IDs and a set of fixed CSS class names are passed to a
 * client behaviour. The Auto flag is passed through as auto, and OnPreRender registers the script
 * descriptors.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;

using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior",
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBar.Script.VideoPlayerControlBarBehavior.js"
    )]
    [HtmlTemplateResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBar.Html.VideoPlayerControlBar.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    [ToolboxData("<{0}:VideoPlayerControlBar runat=server></{0}:VideoPlayerControlBar>")]
    public class VideoPlayerControlBar : AjaxScriptControlBase
    {
        private const string OnClick = "onclick";
        
        /// <summary>
        /// CssPlayButton and CssDisableStopButton are also applied by OnLoad, so changing either
        /// alters both the initial button class and what the client receives.
        /// </summary>
        private const string CssPlayButton = "playButton";
        private const string CssDisablePlayButton = "disablePlayButton";
        private const string CssStopButton = "stopButton";
        private const string CssDisableStopButton = "disableStopButton";
        private const string CssPauseButton = "pauseButton";

        private const string TOOLTIP_CSS_NAME = "tollTip";
        
        private VideoPlayerCtrl tmmVideoPlayer = new VideoPlayerCtrl();
        /// <summary>
        /// Created with the control but added to Controls only in OnLoad. PlayButtonId and
        /// StopButtonId should therefore be read after OnLoad, once the buttons are children of
        /// this control.
        /// </summary>
        private SelvivikButton _playButton = new SelvivikButton(); 
        private SelvivikButton _stopButton = new SelvivikButton();
        private bool autoP;

        public VideoPlayerControlBar()
        {
        }

        public SelvivikButton PlayButton
        {
            get
            {
                return _playButton;
            }
        }

        public SelvivikButton StopButton
        {
            get
            {
                return _stopButton;
            }
        }

        public VideoPlayerCtrl VideoPlayer
        {
            get
            {
                return tmmVideoPlayer;
            }
        }

        [ClientPropertyName("auto")]
        [ExtenderControlProperty]
        public bool Auto
        {
            get { return autoP; }
            set { autoP = value; }
        }

        /// <summary>
        /// Passed to the client as playButtonId. It is read when descriptors are registered in
        /// OnPreRender, after OnLoad has added the button.
        /// </summary>
        [ClientPropertyName("playButtonId")]
        [ExtenderControlProperty]
        public string PlayButtonId
        {
            get
            {
                return _playButton.ClientID;
            }
        }

        [ClientPropertyName("stopButtonId")]
        [ExtenderControlProperty]
        public string StopButtonId
        {
            get
            {
                return _stopButton.ClientID;
            }
        }

        [ClientPropertyName("normalPlayCss")]
        [ExtenderControlProperty]
        public string NormalPlayCss
        {
            get
            {
                return CssPlayButton;
            }
        }

        [ClientPropertyName("disablePlayCss")]
        [ExtenderControlProperty]
        public string DisablePlayCss
        {
            get
            {
                return CssDisablePlayButton;
            }
        }

        [ClientPropertyName("normalStopCss")]
        [ExtenderControlProperty]
        public string NormalStopCss
        {
            get
            {
                return CssStopButton;
            }
        }

        [ClientPropertyName("disableStopCss")]
        [ExtenderControlProperty]
        public string DisableStopCss
        {
            get
            {
                return CssDisableStopButton;
            }
        }

        [ClientPropertyName("normalPauseCss")]
        [ExtenderControlProperty]
        public string NormalPauseCss
        {
            get
            {
                return CssPauseButton;
            }
        }
        
        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Play starts inactive with its normal class as the inactive class, while stop starts
            // inactive with the disabled class. Both hrefs are javascript:void(0), so a click does
            // not navigate. The buttons are configured and added here on every request.
            _playButton.SetInactiveCssClass(CssPlayButton);
            _playButton.SetActive(false);			
			_playButton.SetNavigateHref("javascript:void(0)");
			Controls.Add(_playButton);

            _stopButton.SetInactiveCssClass(DisableStopCss);
            _stopButton.SetActive(false);
			_stopButton.SetNavigateHref("javascript:void(0)");
			Controls.Add(_stopButton);
        }
        
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registers descriptors after OnLoad has added the buttons, so their ClientIDs and the
            // Auto value are included.
            ScriptManager.RegisterScriptDescriptors(this);
        }
        #endregion
    }
}
