namespace Selvivik.Web.WebControls
{
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Resources;

    /// <summary>
    ///  Control for pagination
    /// </summary>
    public class Pagination : AjaxScriptControlBase
    {
        #region private member  

        /// <summary>
        /// State keys are fixed strings; changing one orphans state already stored under the old
        /// key.
        /// </summary>
        private const string STATE_KEY_USE_DEFAULT_STYLE = @"{653E240C-6D75-4ef2-BD29-EE84DC0ACCBE}";
        private const string STATE_KEY_CURRENT_PAGE = @"{2E3B78C0-D41A-414c-A14B-B7DFFC5F2682}";
        private const string STATE_KEY_TOTAL_PAGE = @"{E77A603E-ECDE-45cf-B0CF-028E262BDFAB}";

        private const string STATE_KEY_ENABLED_PREV_PAGE_CSS = @"{EFB05D20-3A0F-4657-89E5-BDFDB856B91F}";
        private const string STATE_KEY_DISABLED_PREV_PAGE_CSS = @"{5B5B04B7-73D3-4519-9AE3-7C02D7861F93}";
        private const string STATE_KEY_ENABLED_NEXT_PAGE_CSS = @"{668B475A-7342-4065-AA08-38F5DAD42D84}";
        private const string STATE_KEY_DISABLED_NEXT_PAGE_CSS = @"{E916B7F5-36FD-48b1-AA2C-73A5374BD87B}";
        private const string STATE_KEY_SEPARATOR_CSS = @"{2D1C0057-3484-46df-B875-A8C83DCFF3B2}";

        private const string STATE_KEY_PAGE_LABEL_TEXT = @"{7C23229A-CFE0-4ec3-876A-09B277D7EB71}";

        private const string EXCPT_MSG_LACK_OF_PROPERTIES = @"Properties of pagination are not completely set.";

        protected LinkButton _buttonPreviousPage;
        protected Image _imageLeftSeparator;
        protected Label _labelCurrentPage;
        protected Label _labelTotalPage;
        protected Image _imageRightSeparator;
        protected LinkButton _buttonNextPage;

        #endregion

        #region public events
        /// <summary>
        /// User clicked navigate button.
        /// </summary>
        public event EventHandler<PaginationEventArgs> Navigated;
        #endregion

        #region public properties

        /// <summary>
        /// Current page number
        /// </summary>
        public int CurrentPage
        {
            // Reading before a value is set throws, since the indexer result is cast straight to
            // int.
            get { return (int)ObjectState[STATE_KEY_CURRENT_PAGE]; }
            set
            {
                SetStateValue<int>(STATE_KEY_CURRENT_PAGE, value);
                // Label and button updates only take effect once every property in
                // ValidateProperties has been set; earlier calls do nothing.
                this.TryUpdateControls();
            }
        }

        /// <summary>
        /// Total page number
        /// </summary>
        public int TotalPage
        {
            get { return (int)ObjectState[STATE_KEY_TOTAL_PAGE]; }
            set
            {
                SetStateValue<int>(STATE_KEY_TOTAL_PAGE, value);
                this.TryUpdateControls();
            }
        }

        /// <summary>
        /// Flag for if using a pre-defined position, color, icon and text styles.
        /// When this property sets to true, it will ignore the user's css setting from the css class name.
        /// </summary>
        public bool UseDefaultStyle
        {
            get { return (bool)ObjectState[STATE_KEY_USE_DEFAULT_STYLE]; }
            set { SetStateValue<bool>(STATE_KEY_USE_DEFAULT_STYLE, value); }
        }

        /// <summary>
        /// Get or set the css class name for the enabled "Previous Page" button
        /// </summary>
        public string EnabledPreviousPageButtonCssClass
        {
            get { return (string)ObjectState[STATE_KEY_ENABLED_PREV_PAGE_CSS]; }
            set { SetStateValue<string>(STATE_KEY_ENABLED_PREV_PAGE_CSS, value); }
        }

        /// <summary>
        /// Get or set the css class name for the enabled "Next Page" button
        /// </summary>
        public string EnabledNextPageButtonCssClass
        {
            get { return (string)ObjectState[STATE_KEY_ENABLED_NEXT_PAGE_CSS]; }
            set { SetStateValue<string>(STATE_KEY_ENABLED_NEXT_PAGE_CSS, value); }
        }

        /// <summary>
        /// Get or set the css class name for the disabled "Previous Page" button
        /// </summary>
        public string DisabledPreviousPageButtonCssClass
        {
            get { return (string)ObjectState[STATE_KEY_DISABLED_PREV_PAGE_CSS]; }
            set { SetStateValue<string>(STATE_KEY_DISABLED_PREV_PAGE_CSS, value); }
        }

        /// <summary>
        /// Get or set the css class name for the disabled "Next Page" button
        /// </summary>
        public string DisabledNextPageButtonCssClass
        {
            get { return (string)ObjectState[STATE_KEY_DISABLED_NEXT_PAGE_CSS]; }
            set { SetStateValue<string>(STATE_KEY_DISABLED_NEXT_PAGE_CSS, value); }
        }

        /// <summary>
        /// Get or set the css class name for the separator images
        /// </summary>
        public string SeparatorCssClass
        {
            get { return (string)ObjectState[STATE_KEY_SEPARATOR_CSS]; }
            set { SetStateValue<string>(STATE_KEY_SEPARATOR_CSS, value); }
        }

        #endregion


        #region constructor
        /// <summary>
        /// Initial an instance for <see cref="Pagination"/> class
        /// </summary>
        public Pagination()
            : base(HtmlTextWriterTag.Span)
        {
        }
        #endregion

        #region control lifecycle
        /// <summary>
        /// Construct child control
        /// </summary>
        /// <param name="e">EventArgs object</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            this._buttonPreviousPage = new LinkButton();
            // Child IDs derive from this control's ID so postback click events map back to these
            // buttons.
            this._buttonPreviousPage.ID = this.ID + @"_PreviousPageImageButton";
            this._buttonPreviousPage.Click += new EventHandler(this.ButtonPreviousPage_Click);
            this.Controls.Add(this._buttonPreviousPage);

            this._imageLeftSeparator = new Image();
            this.Controls.Add(this._imageLeftSeparator);

            this._labelCurrentPage = new Label();
            this._labelCurrentPage.ID = this.ID + @"_CurrentPageLabel";
            // Labels are filled from stored state at init so a postback shows the last page
            // numbers before properties are set again.
            if (ObjectState.ContainsKey(STATE_KEY_CURRENT_PAGE))
            {
                this._labelCurrentPage.Text = ObjectState[STATE_KEY_CURRENT_PAGE].ToString();
            }
            this.Controls.Add(this._labelCurrentPage);

            this._labelTotalPage = new Label();
            this._labelTotalPage.ID = this.ID + @"_TotalPageLabel";
            if (ObjectState.ContainsKey(STATE_KEY_TOTAL_PAGE))
            {
                this._labelTotalPage.Text = ObjectState[STATE_KEY_TOTAL_PAGE].ToString();
            }
            this.Controls.Add(this._labelTotalPage);

            this._imageRightSeparator = new Image();
            this.Controls.Add(this._imageRightSeparator);

            this._buttonNextPage = new LinkButton();
            this._buttonNextPage.ID = this.ID + @"_NextPageImageButton";
            this._buttonNextPage.Click += new EventHandler(this.ButtonNextPage_Click);
            this.Controls.Add(this._buttonNextPage);
        }

        /// <summary>
        /// Enable viewstate restore and update the controls for setting up pagination layout and style.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Default style overwrites any CSS class names set by the page.
            if (this.UseDefaultStyle)
            {
                this.CssClass = @"pgnDefault";
                this.EnabledPreviousPageButtonCssClass = @"enabledPrevPageBtn";
                this.DisabledPreviousPageButtonCssClass = @"disabledPrevPageBtn";
                this.EnabledNextPageButtonCssClass = @"enabledNextPageBtn";
                this.DisabledNextPageButtonCssClass = @"disabledNextPageBtn";
                this.SeparatorCssClass = @"saperator";
            }

            // Throws if any required property, including all five CSS classes, was never set; with
            // UseDefaultStyle true the CSS ones are supplied above.
            if (!this.TryUpdateControls())
            {
                throw new PresentationException(EXCPT_MSG_LACK_OF_PROPERTIES);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Check if all properties are existed in <see cref="ObjectStateCollection"/>.
        /// </summary>
        /// <returns>Boolean value of checking result.</returns>
        protected bool ValidateProperties()
        {
            if (ObjectState.ContainsKey(STATE_KEY_USE_DEFAULT_STYLE)
                && ObjectState.ContainsKey(STATE_KEY_CURRENT_PAGE)
                && ObjectState.ContainsKey(STATE_KEY_TOTAL_PAGE)
                && ObjectState.ContainsKey(STATE_KEY_ENABLED_PREV_PAGE_CSS)
                && ObjectState.ContainsKey(STATE_KEY_DISABLED_PREV_PAGE_CSS)
                && ObjectState.ContainsKey(STATE_KEY_ENABLED_NEXT_PAGE_CSS)
                && ObjectState.ContainsKey(STATE_KEY_DISABLED_NEXT_PAGE_CSS)
                && ObjectState.ContainsKey(STATE_KEY_SEPARATOR_CSS))
            {
                // all required properties are found.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sync. <see cref="ObjectStateCollection"/>  to controls layout, style and etc.
        /// </summary>
        /// <returns>Boolean value of updating result.</returns>
        protected bool TryUpdateControls()
        {
            if (this._buttonNextPage != null && this.ValidateProperties())
            {
                this.UpdatePageLabels();

                this.UpdateButtonStyles();

                this.UpdateImageStyles();

                return true;
            }
            else
            {

                return false;
            }
        }

        #endregion

        #region control event method

        /// <summary>
        /// Update page number and fire <see cref="Navigated"/> event when "Previous Button" click.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs object.</param>
        protected void ButtonPreviousPage_Click(object sender, EventArgs e)
        {
            // Page numbers are 1-based; the first page cannot go back.
            if (this.CurrentPage > 1)
            {
                // The setter already refreshes the controls, so the following TryUpdateControls
                // repeats that work.
                this.CurrentPage -= 1;

                this.TryUpdateControls();

                if (this.Navigated != null)
                {
                    // CurrentPage has already changed, so the original page is recomputed; going
                    // from 3 gives Original 3, Target 2.
                    this.Navigated(
                        this,
                        new PaginationEventArgs()
                        {
                            TotalPage = this.TotalPage,
                            OriginalPageNumber = this.CurrentPage + 1,
                            TargetPageNumber = this.CurrentPage
                        });
                }
            }
        }

        /// <summary>
        /// Update page number and fire <see cref="Navigated"/> event when "Next Button" click.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs object.</param>
        protected void ButtonNextPage_Click(object sender, EventArgs e)
        {
            // Going from 4 of 5 raises Original 4, Target 5; at 5 of 5 nothing happens.
            if (this.CurrentPage < this.TotalPage)
            {
                this.CurrentPage += 1;

                this.TryUpdateControls();

                if (this.Navigated != null)
                {
                    this.Navigated(
                        this,
                        new PaginationEventArgs()
                        {
                            TotalPage = this.TotalPage,
                            OriginalPageNumber = this.CurrentPage - 1,
                            TargetPageNumber = this.CurrentPage
                        });
                }
            }
        }

        #endregion


        #region render

        protected override void Render(HtmlTextWriter writer)
        {
            base.RenderBeginTag(writer);

            // Buttons and Images
            this._buttonPreviousPage.RenderControl(writer);

            // Separators are written as raw img tags with only the class name; the Image controls
            // themselves are never rendered.
            writer.Write(string.Format(CultureInfo.InvariantCulture, @"&nbsp;<img class=""{0}"">&nbsp;", this._imageLeftSeparator.CssClass));
            // The localized format gets current and total page text, and the result is
            // HTML-encoded before writing.
            writer.Write(HttpUtility.HtmlEncode(string.Format(
                        CultureInfo.CurrentCulture,
                        LocalizationUtility.GetResourceString(TmmLicensingResourceStrings.STR_PAGE_FORMAT),
                        this._labelCurrentPage.Text,
                        this._labelTotalPage.Text)));
            writer.Write(string.Format(CultureInfo.InvariantCulture, @"&nbsp;<img class=""{0}"">&nbsp;", this._imageRightSeparator.CssClass));

            this._buttonNextPage.RenderControl(writer);

            base.RenderEndTag(writer);
        }

        #region util methods for controls

        /// <summary>
        /// Update page number labels.
        /// </summary>
        private void UpdatePageLabels()
        {
            this._labelCurrentPage.Text = this.CurrentPage.ToString(CultureInfo.CurrentCulture);
            this._labelTotalPage.Text = this.TotalPage.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Update style of navigate buttons.
        /// </summary>
        private void UpdateButtonStyles()
        {
            // Update style of previous image button
            if (this.CurrentPage == 1)
            {   
                this._buttonPreviousPage.Enabled = false;
                this._buttonPreviousPage.CssClass = this.DisabledPreviousPageButtonCssClass;
            }
            else if (this.CurrentPage > 1)
            {
                this._buttonPreviousPage.Enabled = true;
                this._buttonPreviousPage.CssClass = this.EnabledPreviousPageButtonCssClass;
            }

            // Update style of next image button
            if (this.CurrentPage == this.TotalPage)
            {
                this._buttonNextPage.Enabled = false;
                this._buttonNextPage.CssClass = this.DisabledNextPageButtonCssClass;
            }
            else if (this.CurrentPage < this.TotalPage)
            {
                this._buttonNextPage.Enabled = true;
                this._buttonNextPage.CssClass = this.EnabledNextPageButtonCssClass;
            }
        }

        /// <summary>
        /// Update style of separator images.
        /// </summary>
        private void UpdateImageStyles()
        {
            this._imageLeftSeparator.CssClass = this.SeparatorCssClass;

            this._imageRightSeparator.CssClass = this.SeparatorCssClass;
        }

        #endregion

        #endregion
    }
}
