namespace Selvivik.TellMeMore.WebControls
{
    using System.Globalization;

    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls;

    using Selvivik.Web;

    /// <summary>
    /// The UNselectableLevelItem Class.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.UnSelectableLevelItem.Html.UnSelectableLevelItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class UNSelectableLevelItemControl : ILevelItem
    {      
        /// <summary>
        /// Starts true; LevelListControl sets it false on activated items while levels are still to
        /// be activated.
        /// </summary>
        private bool _isAcceptable = true;

        /// <summary>
        /// Cascading Style.
        /// </summary>
        private const string CssStar = "liststyle";

        /// <summary>
        /// Whether the item is available.
        /// </summary>
        private bool _isAvailable;
       
        /// <summary>
        /// Css Class.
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
                // The star is shown only after SetAvailable(true) has been called.
                if (_isAvailable)
                {
                    return string.Format(CultureInfo.CurrentCulture, "<span class='{0}'>&nbsp;</span>", CssStar);
                }
               return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsActivated.
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating IsToBeActivated.
        /// </summary>
        public bool IsToBeActivated { get; set; }

        /// <summary>
        /// Gets or sets Number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets IsSelectable.
        /// </summary>
        protected bool IsSelectable
        {
            get
            {
                if (!_isAcceptable)
                {
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Gets or sets Client id.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// the method for setting _isAvailable.
        /// </summary>
        /// <param name="value">
        /// available flage.
        /// </param>
        public void SetAvailable(bool value)
        {
            _isAvailable = value;
        }

        /// <summary>
        /// the method for setting _isAcceptable.
        /// </summary>
        /// <param name="value">
        /// acceptable flage.
        /// </param>
        public void SetAcceptable(bool value)
        {
            _isAcceptable = value;
        }
    }
}
