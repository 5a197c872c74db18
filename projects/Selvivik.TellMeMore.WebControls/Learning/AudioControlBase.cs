using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	/// <summary>
	/// Shared base for the audio bars. It sends the button ids and style class names to the client
	/// script through ExtenderControlProperty members.
	/// </summary>
	public class AudioControlBase : AjaxScriptControlBase
	{
		/// <summary>
		/// CSS class of the "active" audio control style 
		/// </summary>
		private const string CSSCLASS_ACTIVE = "active";

		/// <summary>
		/// CSS class of the "inactive" audio control style
		/// </summary>
		private const string CSSCLASS_INACTIVE = "inactive";

		/// <summary>
		/// CSS class of the "play" audio control style
		/// </summary>
		private const string CSSCLASS_PLAY = "play";

		/// <summary>
		/// CSS class of the "pause" audio control style
		/// </summary>
		private const string CSSCLASS_PAUSE = "pause";

		/// <summary>
		/// CSS class of the "stop" audio control style
		/// </summary>
		private const string CSSCLASS_STOP = "stop";

		/// <summary>
		/// CSS class of the "next" audio control style when inactive (disabled)
		/// </summary>
		private const string CSSCLASS_DISABLE_NEXT = "next";

		/// <summary>
		/// CSS class of the "last" audio control style when inactive (disabled)
		/// </summary>
		private const string CSSCLASS_DISABLE_PREVIOUS = "last";

		/// <summary>
		/// CSS class of the "next" audio control style when active (enabled)
		/// </summary>
		private const string CSSCLASS_NEXT = "next";

		/// <summary>
		/// CSS class of the "last" audio control style when active (enabled)
		/// </summary>
		private const string CSSCLASS_PREVIOUS = "last";

		/// <summary>
		/// CSS class of the "pause" audio control style when inactive (disabled) and active (enabled)
		/// </summary>
		private const string CSSCLASS_DISABLE_PAUSE = "pause";

		/// <summary>
		/// CSS class of the "stop" audio control style when inactive (disabled) and active (enabled)
		/// </summary>
		private const string CSSCLASS_DISABLE_STOP = "stop";

        public AudioControlBase()
        {
        }

        /// <summary>
        /// Returns the client-type id of this location on DOM
        /// </summary>
        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }

        /// <summary>
        /// Returns the client-type id of the play button
        /// </summary>
        [ClientPropertyName("startButtonId")]
        [ExtenderControlProperty]
        public string PlayButtonId
        {
            // Button ids are the ClientID plus a one-letter suffix. The HTML template has to give
            // its elements these same ids.
            get { return ClientID + "_p"; }
        }

        /// <summary>
        /// Returns the client-type id of the previous button
        /// </summary>
        [ClientPropertyName("previousButtonId")]
        [ExtenderControlProperty]
        public string PreviousButtonId
        {
            get { return ClientID + "_v"; }
        }

        /// <summary>
        /// Returns the client-type id of the next button
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("nextButtonId")]
        public string NextButtonId
        {
            get { return ClientID + "_n"; }
        }

        /// <summary>
        /// Returns the client-type id of the stop button
        /// </summary>
        [ClientPropertyName("stopButtonId")]
        [ExtenderControlProperty]
        public string StopButtonId
        {
            get { return ClientID + "_s"; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("activeCss")]
        public string ActiveItemCss
        {
            get { return CSSCLASS_ACTIVE; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("inactiveCss")]
        public string InactiveItemCss
        {
            get { return CSSCLASS_INACTIVE; }
        }

        [ClientPropertyName("playCss")]
        [ExtenderControlProperty]
        public string PlayCss
        {
            get { return CSSCLASS_PLAY; }
        }

        [ClientPropertyName("pauseCss")]
        [ExtenderControlProperty]
        public string PauseCss
        {
            get { return CSSCLASS_PAUSE; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("stopCss")]
        public string StopCss
        {
            get { return CSSCLASS_STOP; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("disableNextCss")]
        public string DisableNextCss
        {
            get { return CSSCLASS_DISABLE_NEXT; }
        }

        [ClientPropertyName("disablePreviousCss")]
        [ExtenderControlProperty]
        public string DisablePreviousCss
        {
            get { return CSSCLASS_DISABLE_PREVIOUS; }
        }

        [ClientPropertyName("nextCss")]
        [ExtenderControlProperty]
        public string NextCss
        {
            get { return CSSCLASS_NEXT; }
        }

        [ClientPropertyName("previousCss")]
        [ExtenderControlProperty]
        public string PreviousCss
        {
            get { return CSSCLASS_PREVIOUS; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("disablePauseCss")]
        public string DisablePauseCss
        {
            get { return CSSCLASS_DISABLE_PAUSE; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("disableStopCss")]
        public string DisableStopCss
        {
            get { return CSSCLASS_DISABLE_STOP; }
        }

        /// <summary>
        /// The client receives the raw bool, while VisibleString gives the matching CSS visibility
        /// value for the template.
        /// </summary>
        [ClientPropertyName("visible")]
        [ExtenderControlProperty]
        public bool VisibleControl { get; set; }

        /// <summary>
        /// True gives "visible" and false gives "hidden". The element keeps its layout space in
        /// both cases, unlike with DisplayControl.
        /// </summary>
        public string VisibleString
        {
            get
            {
                if(VisibleControl)
                    return "visible";
                else
                    return "hidden";
            }
        }

        public bool Display { get; set; }

        /// <summary>
        /// Display false gives "none", so the element is taken out of the layout.
        /// </summary>
        public string DisplayControl
        {
            get
            {
                if (!Display)
                    return "none";
                else
                    return "block";
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("enablePrevious")]
        public bool EnablePrevious { get; set; }

        public string DisplayPrevious
        {
            get
            {
                if (EnablePrevious)
                    return "block";
                else
                    return "none";
            }
        }

        [ClientPropertyName("enableNext")]
        [ExtenderControlProperty]
        public bool EnableNext { get; set; }

        public string DisplayNext
        {
            get
            {
                if (EnableNext)
                    return "block";
                else
                    return "none";
            }
        }

        /// <summary>
        /// Looks for dependency and tells the ScriptManager that this web part
        /// requires the dependency scripts to be loaded.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            // Descriptors are registered after base pre-render, so the properties they read have
            // their final values.
            base.OnPreRender(e);
            
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
        }
	}
	
}
