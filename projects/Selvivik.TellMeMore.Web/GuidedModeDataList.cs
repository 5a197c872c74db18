namespace Selvivik.TellMeMore.Web
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
    using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;

    /// <summary>
    /// Guided mode data list
    /// </summary>
    public class GuidedModeDataList : System.Web.UI.UserControl
    {
        /// <summary>
        /// The localize lessons control
        /// </summary>
        protected System.Web.UI.WebControls.Localize locLessons;

        /// <summary>
        /// The localize done control
        /// </summary>
        protected System.Web.UI.WebControls.Localize locDone;

        /// <summary>
        /// The localize success control
        /// </summary>
        protected System.Web.UI.WebControls.Localize locSucess;

        /// <summary>
        /// The data repeater
        /// </summary>
        protected System.Web.UI.WebControls.Repeater rptData;

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        private void InitControlProperties()
        {
            locLessons.Text = LocalizationUtility.GetResourceString("STR_LESSONS_LIST");
            locDone.Text = LocalizationUtility.GetResourceString("STR_DONE");
            locSucess.Text = LocalizationUtility.GetResourceString("STR_CORRECT");

            // Add item data bound handler.
            rptData.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(rptData_ItemDataBound);
        }

        /// <summary>
        /// Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // DataSource may be set by the page before binding. A null source binds no rows.
            rptData.DataSource = DataSource;
            rptData.DataBind();
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public Collection<Sequence> DataSource { get; set; }

        /// <summary>
        /// Gets or sets the type of the export.
        /// </summary>
        /// <value>The type of the export.</value>
        public ExportType ExportType { get; set; }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"></see> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitControlProperties();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Rows are bound only on the first request. Postbacks rebuild the rows from view
            // state.
            if (!IsPostBack)
                DataBind();
        }

        /// <summary>
        /// Handles the ItemDataBound event of the rptData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.RepeaterItemEventArgs"/> instance containing the event data.</param>
        protected void rptData_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            Sequence sequence = e.Item.DataItem as Sequence;

            // A sequence without an id is shown as the empty row instead of a normal row.
            if (sequence.Id != null)
            {
                // The bar's background is shifted between -150px (0%) and -100px (100%). With
                // width 50, 0.5 gives -150 + 25 = -125px. The percentages are fractions from 0 to
                // 1.
                const int left = -150;      // 客户要求，对应0%时，进度条左位移150px
                const int right = -100;     // 客户要求，对应100%时，进度条左位移100px
                const int width = right - left;

                // Add checked box.
                HtmlInputCheckBox cbxSelect = e.Item.FindControl("cbxSelect") as HtmlInputCheckBox;
                if (this.ExportType == BusinessData.Export.ExportType.Audio)
                {
                    // Export is allowed only when the sequence supports the chosen type. Any type
                    // other than Audio uses the PDA flag.
                    cbxSelect.Disabled = sequence.AudioExport == true ? false : true;
                }
                else
                {
                    cbxSelect.Disabled = sequence.PdaExport == true ? false : true;
                }

                if (!cbxSelect.Disabled)
                {
                    // Only enabled boxes carry the sequence id, so a posted value always names an
                    // exportable sequence.
                    cbxSelect.Value = sequence.Id.ToString();
                }

                // Sets the progress bars.
                HtmlControl progressDone = e.Item.FindControl("progressDone") as HtmlControl;
                // The installed UI culture formats the number, so on a machine that uses a comma
                // decimal separator a fractional value yields invalid CSS.
                progressDone.Style.Add("background-position-x", (left + sequence.PercentDone.Value * width).ToString(CultureInfo.InstalledUICulture) + "px");

                HtmlControl progressSuccess = e.Item.FindControl("progressSuccess") as HtmlControl;
                progressSuccess.Style.Add("background-position-x", (left + sequence.PercentCorrect.Value * width).ToString(CultureInfo.InstalledUICulture) + "px");

                // Set sequence file numbers.                
                if (this.ExportType == BusinessData.Export.ExportType.OfflinePlayer)
                {
                    // The file count is filled in only for offline player export, and the field is
                    // made visible only when the lookup succeeds.
                    System.Web.UI.WebControls.HiddenField hidFiles = e.Item.FindControl("hidFiles") as System.Web.UI.WebControls.HiddenField;

                    // Gets the active level id and learning id.
                    SelvivikId userId = new SelvivikId(UserContext.UserId);
                    SelvivikId learningId = new SelvivikId(UserSession.GetSession(Selvivik.TellMeMore.Security.SessionType.Learning));
                    SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(userId, learningId);

                    // Any failure to read the file info leaves the field hidden, and the row still
                    // renders.
                    try
                    {
                        // Get the PDA file information.
                        PdaFileInfo pdaFileInfo = BpExportMediaGuidedMode.Instance.GetPDAFileInfoForSequence(sequence.Id, learningId, levelId);
                        hidFiles.Value = pdaFileInfo.NumberOfFiles.ToString(CultureInfo.InvariantCulture);
                        hidFiles.Visible = true;
                    }
                    catch
                    {
                        // Just ignore it.
                    }
                }
            }
            else
            {
                System.Web.UI.WebControls.PlaceHolder plhNormalRow = e.Item.FindControl("plhNormalRow") as System.Web.UI.WebControls.PlaceHolder;
                plhNormalRow.Visible = false;

                System.Web.UI.WebControls.PlaceHolder plhEmptyRow = e.Item.FindControl("plhEmptyRow") as System.Web.UI.WebControls.PlaceHolder;
                plhEmptyRow.Visible = true;
            }
        }
    }
}
