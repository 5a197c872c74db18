namespace Selvivik.TellMeMore.WebControls
{
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls;

    /// <summary>
    /// The SelectableLevelItem Class.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.SelectableLevelItem.Html.SelectableLevelItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class SelectableLevelItemControl : ILevelItem
    {      
        /// <summary>
        /// Starts true, so an item shows its input until SetAcceptable(false) hides it.
        /// </summary>
        private bool _isAcceptable = true;

        /// <summary>
        /// cssStar.
        /// </summary>
        private const string CssStar = "liststyle";
        /// <summary>
        /// Whether the item is available.
        /// </summary>
        private bool _isAvailable;
       
        /// <summary>
        /// Gets or sets CssClass.
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// Gets or sets Text.
        /// </summary>
        public string Text { get; set; }
        
        /// <summary>
        /// Gets Star.
        /// </summary>
        public string Star
        {
            get
            {
                // The star markup appears only after SetAvailable(true), which LevelListControl
                // calls for activated items when nothing is left to activate.
                if (_isAvailable)
                {
                    // The class value goes into markup inside single quotes, so it must not
                    // contain a quote.
                    return string.Format(CultureInfo.CurrentCulture, "<span class='{0}'>&nbsp;</span>", CssStar);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets LevelNumber.
        /// </summary>
        protected string LevelNumber
        {
            // The current culture is used here, so the digits shown follow the culture of the
            // request.
            get { return Number.ToString(CultureInfo.CurrentCulture); }
        }
        /// <summary>
        /// Gets or sets IsResult.
        /// </summary>
        public bool IsResult { get; set; }

        /// <summary>
        /// Gets or sets IsActivated.
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Gets or sets IsToBeActivated.
        /// </summary>
        public bool IsToBeActivated { get; set; }

        /// <summary>
        /// Gets or sets Number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets ClickMethod.
        /// </summary>
        public string ClickMethod { get; set; }

        /// <summary>
        /// Gets IsSelectable.
        /// </summary>
        protected bool IsSelectable
        {
            get
            {
                // Both getters read the same flag: IsSelectable is false exactly when IsAcceptable
                // returns the display:none attribute.
                if (!_isAcceptable)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets IsAcceptalbe.
        /// </summary>
        public string IsAcceptable
        {
            get
            {
                if (_isAcceptable)
                {
                    return string.Empty;
                }

                // Returned as a ready attribute string, meant to be written raw into the element
                // tag by the template.
                return "style='display:none;'";
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether IsChecked.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets CheckedState.
        /// </summary>
        protected string CheckedState
        {
            get
            {
                if (IsChecked)
                {
                    // Returns a full attribute string, or an empty string when the item is not
                    // checked.
                    return "checked='checked'";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Set item is availabled.
        /// </summary>
        /// <param name="value">
        /// item can be availabled.
        /// </param>
        public void SetAvailable(bool value)
        {
            _isAvailable = value;
        }

        /// <summary>
        /// Set item is acceptable.
        /// </summary>
        /// <param name="value">
        /// item can be Acceptable.
        /// </param>
        public void SetAcceptable(bool value)
        {
            _isAcceptable = value;
        }
    }
}
