/*
 * Builds a learner's synthesis page. On a request that NavigationPart does not treat as a postback
 * event, LoadComplete resolves the current work activity and copies the resolved data into a
 * WorkDocumentInfo stored on ApplicationInstance. It then runs LoadContent, which fills labels and
 * chart binders from a presenter's profiling data and emits a client script that reads that stored
 * WorkDocumentInfo. Separately, OnLoad wires a download button on every request, so a later
 * postback click can rewrite a certification PDF under the application's Telechargements folder
 * and stream it back as an attachment.
 */
namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis {
    using Selvivik.TellMeMore.Business.Navigation.Managers;
    using Selvivik.TellMeMore.Business.Settings;
    using Selvivik.TellMeMore.Web.NavigationStorage;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Selvivik.Newtera.Core.Users;
    using Infragistics.WebUI.UltraWebChart;
    using System.IO;
    using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
    using Selvivik.TellMeMore.Business.Content.Contents;

    public partial class SynthesisUserControl : ApplicationUserControl {

        #region Protected

        /// <summary>
        /// The whole resolve-and-load sequence is skipped on postback events, so labels and charts
        /// are only filled on the first display. base.LoadComplete runs last in both cases.
        /// </summary>
        protected override void LoadComplete(EventArgs e) {
            if (!NavigationPart.IsPostBackEvent(this.Page)) {
                SettingsManager settingsManager = new SettingsManager();

                // ResolveActivity fills this empty instance, and the WorkDocumentInfo below is
                // copied from its properties afterwards.
                WorkDocumentRawData wDocRawData = new WorkDocumentRawData();                
                ActivityResolver actResolver = ActivityResolver.CreateInstance();
                this.Page.Trace.Write("WDOC-SynthesisUserControl", "BEGIN ResolveActivity");

                // The boolean result is only written to the trace, and the steps below run
                // whatever it is.
                Boolean isResolved = actResolver.ResolveActivity(this.Context, wDocRawData);

                this.Page.Trace.Write("WDOC-SynthesisUserControl", "ResolveActivity RESULT: " + isResolved.ToString());
                this.Page.Trace.Write("WDOC-SynthesisUserControl", "WORK DOCUMENT CODE: " + actResolver.WorkDocument.Code);
                this.Page.Trace.Write("WDOC-SynthesisUserControl", "END ResolveActivity");


                // Optional sources fall back explicitly. With no counter voice, CounterVoiceCode
                // is null. With no reference voice, both reference fields are null. When
                // StockEnabled has no value, EnabledSaveStock is false, so a null StockEnabled
                // gives false rather than an exception.
                WorkDocumentInfo wDocInfo = new WorkDocumentInfo {
                    WorkRootPathInfo = wDocRawData.WorkRootPathInfo,
                    WorkBookPathInfo = wDocRawData.WorkBookPathInfo,
                    WorkChapterPathInfo = wDocRawData.WorkChapterPathInfo,
                    OriginalWorkCode = wDocRawData.OriginalCode,
                    WorkActivityCode = wDocRawData.Code,
                    WorkReferenceActivityCode = wDocRawData.ReferenceActivityCode,
                    WorkReferenceActivityCodeToken = wDocRawData.ReferenceActivityCodeToken,
                    WorkActivityLabel = wDocRawData.Label,
                    WorkActivityFilePath = wDocRawData.FilePath,
					WorkFilePath = actResolver.WorkDocument.FilePath,
                    TypeTemplateCode = wDocRawData.TypeTemplateCode,
                    CounterVoiceCode = (actResolver.CounterVoice != null ? actResolver.CounterVoice.Code : null),
                    LanguageCode = wDocRawData.TargetLanguageCode,
                    ReferenceFolderVoice = (actResolver.ReferenceVoice != null ? actResolver.ReferenceVoice.FolderPath : null),
                    ReferenceSoundtrackFileName = (actResolver.ReferenceVoice != null ? actResolver.ReferenceVoice.Voice.SoundFileNames.Trim() : null),
                    ReferenceCounterVoiceFlag = settingsManager.ShowReferenceCounterVoice,
                    GetPDFFile = settingsManager.GetPDFFile,
                    EnabledSaveStock = (wDocRawData.StockEnabled != null ? wDocRawData.StockEnabled.Value : false)
                };

                // Writes the token as an HTML comment straight into the response output, where it
                // appears in the page source ahead of the control's markup.
                Response.Write("<!-- ANOTHER WORK DOCUMENT: " + wDocInfo.WorkReferenceActivityCodeToken + " -->");
                this.Page.Trace.Write("WDOC-SynthesisUserControl", "ANOTHER WORK DOCUMENT: " + wDocInfo.WorkReferenceActivityCodeToken);
                // The info must be stored before LoadContent, because LoadContextuals and
                // LoadScrollBar read it back from ApplicationInstance.
                this.ApplicationInstance.WorkDocumentInfo = wDocInfo;

                LoadContent();
            }

            base.LoadComplete(e);
        }

        /// <summary>
        /// The download handler is attached on every request, before postback events are raised.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Click handlers have to be attached before ASP.NET raises postback events, which
            // happens after Load and before LoadComplete. Wiring the button here rather than in
            // LoadComplete lets its Click fire on the postback.
            this.PrepareCertificationDocumentDownloading();
        }

        #endregion

        #region Private

        /// <summary>
        /// The order matters: data labels first, then the WorkDocumentInfo check that may redirect,
        /// then the scroll-bar script that dereferences that info.
        /// </summary>
        private void LoadContent() {
            LoadData();
            LoadContextuals();
            LoadScrollBar();
        }

        private void LoadData() {
            // Chargement des données
            SynthesisPresenter presenter = new SynthesisPresenter();

            // One UTC timestamp is taken and used for both the displayed time and the profiling
            // computation, so the two stay consistent within the request.
            DateTime currentDateTime = DateTime.UtcNow;
            IList<NavigationEvent> navigationEvents = presenter.LoadNavigationEvents();

            this.lblCurrentTime.Text = ResolveCurrentTime(currentDateTime);

            ProfilingData profilingData = presenter.CreateProfilingData(currentDateTime, navigationEvents);
            this.LoadData_FormationTime(profilingData);
            // Both chart binders and the level stack are built from the same profilingData
            // instance.
            this.LoadData_MyWork(presenter.CreateWorkControlPieChartDataBinder(profilingData), presenter.CreateWorkControlHistogramChartDataBinder(profilingData), profilingData);
            this.LoadData_MyProgression();
        }

        /// <summary>
        /// Response.Redirect with a single argument ends the response, so LoadScrollBar is not
        /// reached when the info is missing.
        /// </summary>
        private void LoadContextuals() {
			if (this.ApplicationInstance.WorkDocumentInfo == null)
				Response.Redirect("wdocsel.aspx");
        }

        /// <summary>
        /// ItH is 1 when an original work code exists and 0 otherwise. ScrollItH is the
        /// SY_HI_SCROLL_ITH parameter raised to at least 8: a parameter of 5 gives 8, and 12.5
        /// stays 12.5.
        /// </summary>
        private void LoadScrollBar() {
            string originalWorkCode = this.ApplicationInstance.WorkDocumentInfo.OriginalWorkCode;
            double ItH = 0.0;
            double ScrollItH = Math.Max(8.0, Convert.ToDouble(Instances.ParameterInstance.GetValue("SY_HI_SCROLL_ITH").Data));
            if (originalWorkCode != null) {
                ItH = 1.0;
            }
            // The numbers are formatted with the invariant culture so the script gets 12.5 rather
            // than a culture-specific 12,5, which would not parse as JavaScript. The fixed type
            // and key register the script only once per page.
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "dispatchItHField",
                string.Format("<script type='text/javascript'>" + "var IsDispatchAutomatic={0}; var ItH={1}; var ScrollItH={2};" + "</script>",
                    (this.ApplicationInstance.WorkDocumentInfo != null ? "true" : "false"), ItH.ToString(CultureInfo.InvariantCulture), ScrollItH.ToString(CultureInfo.InvariantCulture)));
        }

        #region Details

        /// <summary>
        /// Formats the UTC value as given, without converting it to local time.
        /// </summary>
        private static string ResolveCurrentTime(DateTime currentDateTime) {
            const string format = Constants.TimeDateFormatFull;

            return currentDateTime.ToString(format);
        }

        /// <summary>
        /// Each duration shows the not-available resource text when it equals TimeSpan.Zero.
        /// Otherwise it is formatted with the normal format for session figures or the short format
        /// for the per-area breakdown.
        /// </summary>
        private void LoadData_FormationTime(ProfilingData profilingData) {
            this.lblFormationTime_Title.Text = GetResourceString("History_SynthesisUserControl_FormationTime_Title");

            // Durée depuis le début de session
            this.lblFormationTime_Start_Prefix.Text = GetResourceString("History_SynthesisUserControl_Start_Prefix");
            TimeSpan durationFromSessionStart = profilingData.DurationFromSessionStart;
            this.lblFormationTime_Start_Content.Text = (durationFromSessionStart == TimeSpan.Zero) ? GetResourceString("History_SynthesisUserControl_Start_NotAvailable") : durationFromSessionStart.ToString(Constants.TimeSpanFormatNormal);

            // Décompte du temps d'utilisation
            this.lblFormationTime_Duration_Prefix.Text = GetResourceString("History_SynthesisUserControl_Duration_Prefix");
            TimeSpan durationActive = profilingData.DurationActive;
            this.lblFormationTime_Duration_Content.Text = (durationActive == TimeSpan.Zero) ? GetResourceString("History_SynthesisUserControl_Duration_NotAvailable") : durationActive.ToString(Constants.TimeSpanFormatNormal);

            this.lblFormationTime_Rpt_Title.Text = GetResourceString("History_SynthesisUserControl_Report_Title");

            TimeSpan durationStudying = profilingData.DurationStudying;
            TimeSpan durationLibrary = profilingData.DurationLibrary;
            TimeSpan durationOther = profilingData.DurationOther;
            
            
            // Each area's prefix and content labels share one visibility flag, so a zero duration
            // hides both. The not-available text assigned to the content label is then not
            // rendered.
            Boolean isStudyingVisible = durationStudying != TimeSpan.Zero;
            Boolean isLibraryVisible = durationLibrary != TimeSpan.Zero;
            Boolean isOtherVisible = durationOther != TimeSpan.Zero;            

            lblFormationTime_RptApp_Studying_Prefix.Text = GetResourceString("History_SynthesisUserControl_Report_App_Studying_Prefix");
            lblFormationTime_RptApp_Studying_Prefix.Visible = isStudyingVisible;
            this.lblFormationTime_RptApp_Studying_Content.Text = (durationStudying == TimeSpan.Zero) ? GetResourceString("History_SynthesisUserControl_Report_NotAvailable") : durationStudying.ToString(Constants.TimeSpanFormatShort);
            this.lblFormationTime_RptApp_Studying_Content.Visible = isStudyingVisible;

            this.lblFormationTime_RptApp_Library_Prefix.Text = GetResourceString("History_SynthesisUserControl_Report_App_Library_Prefix");
            lblFormationTime_RptApp_Library_Prefix.Visible = isLibraryVisible;
            this.lblFormationTime_RptApp_Library_Content.Text = (durationLibrary == TimeSpan.Zero) ? GetResourceString("History_SynthesisUserControl_Report_NotAvailable") : durationLibrary.ToString(Constants.TimeSpanFormatShort);
            this.lblFormationTime_RptApp_Library_Content.Visible = isLibraryVisible;

            this.lblFormationTime_RptApp_Other_Prefix.Text = GetResourceString("History_SynthesisUserControl_Report_App_Other_Prefix");
            lblFormationTime_RptApp_Other_Prefix.Visible = isOtherVisible;
            this.lblFormationTime_RptApp_Other_Content.Text = (durationOther == TimeSpan.Zero) ? GetResourceString("History_SynthesisUserControl_Report_NotAvailable") : durationOther.ToString(Constants.TimeSpanFormatShort);
            this.lblFormationTime_RptApp_Other_Content.Visible = isOtherVisible;

            this.lblFormationTime_RptMon_Title.Text = GetResourceString("History_SynthesisUserControl_Monologue_Title");

            string textSummary = null;
            IList<ConversationHistoryData> monObjectives = profilingData.MonData_Objectives;
            // A null or empty objective list leaves textSummary null, which selects the None text
            // further down.
            if (monObjectives != null && monObjectives.Count != 0) {
                // One objective uses the single-objective format. For several, the first goes
                // through the multiple format and the rest are appended with ", ". For objectives
                // A, B and C this gives the multiple text around "A", then , "B", "C".
                if (monObjectives.Count == 1) {
                    textSummary = string.Format(GetResourceString("History_SynthesisUserControl_Monologue_Summary_One"), MakeObjectiveText(monObjectives[0].Objective));
                } else {
                    StringBuilder textSummaryBuilder = new StringBuilder();
                    if (textSummaryBuilder != null) {
                        textSummaryBuilder.Append(string.Format(GetResourceString("History_SynthesisUserControl_Monologue_Summary_Multiple"), MakeObjectiveText(monObjectives[0].Objective)));
                        for (int monIndex = 1; monIndex < monObjectives.Count; monIndex++) {
                            textSummaryBuilder.Append(", " + MakeObjectiveText(monObjectives[monIndex].Objective));
                        }
                        textSummary = textSummaryBuilder.ToString();
                    }
                }
            }

            // The summary falls back to the None text when it is null or only whitespace.
            this.lblFormationTime_RptMon_Summary.Text = (textSummary != null && textSummary.Trim() != string.Empty) ? textSummary : GetResourceString("History_SynthesisUserControl_Monologue_Summary_None");

            string textRecommand = null;
            NavigationEvent monRecommandationEvent = profilingData.MonData_Recommendation;
            // A recommendation event fills the True format with its quoted label. Without one, the
            // False text is used as is.
            if (monRecommandationEvent != null) {
                textRecommand = string.Format(GetResourceString("History_SynthesisUserControl_Monologue_Recommand_True"), MakeActivityText(profilingData.MonData_Recommendation));
            } else {
                textRecommand = GetResourceString("History_SynthesisUserControl_Monologue_Recommand_False");
            }

            this.lblFormationTime_RptMon_Recommand.Text = textRecommand;
        }

        /// <summary>
        /// Sets the section titles and hands the two presenter-built binders to the chart child
        /// controls before filling the level counter.
        /// </summary>
        private void LoadData_MyWork(WorkControlPieChartDataBinder pieChartDataBinder, WorkControlHistogramChartDataBinder histogramChartDataBinder, ProfilingData profilingData) {
            // Vue d'ensemble

            lblMyWork_Title.Text = GetResourceString("History_SynthesisUserControl_MyWork_Title");

            lblMyWork_Competences_Title.Text = GetResourceString("History_SynthesisUserControl_MyWork_Competences_Title");

            this.ConfigurePieChart(pieChartDataBinder);
            this.ConfigureHistogramChart(histogramChartDataBinder);
            this.ConfigureLevelStack(profilingData);
        }

        /// <summary>
        /// Only static resource strings are assigned here, and no profiling data is read.
        /// </summary>
        private void LoadData_MyProgression() {
            // Point d'évaluation

            lblMyProgression_Title.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Title");

            lblMyProgression_ContCtrl_Title.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_Title");

            lblMyProgression_ContCtrl_First_Prefix.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_First_Prefix");
            lblMyProgression_ContCtrl_First_Note.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_First_Note");
            lblMyProgression_ContCtrl_First_Time.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_First_Time");

            lblMyProgression_ContCtrl_Last_Prefix.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_Last_Prefix");
            lblMyProgression_ContCtrl_Last_Note.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_Last_Note");
            lblMyProgression_ContCtrl_Last_Time.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_Last_Time");

            lblMyProgression_ContCtrl_Hint.Text = GetResourceString("History_SynthesisUserControl_MyProgression_ContCtrl_Hint");

            lblMyProgression_Cert_Title.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Cert_Title");

            lblMyProgression_Cert_Note_Prefix.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Cert_Note_Prefix");
            lblMyProgression_Cert_Note_Note.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Cert_Note_Note");
            lblMyProgression_Cert_Note_Time.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Cert_Note_Time");

            linkMyProgression_Cert_Doc.Text = GetResourceString("History_SynthesisUserControl_MyProgression_Cert_Doc");
        }

        private void ConfigurePieChart(WorkControlPieChartDataBinder pieChartDataBinder) {
            // The child pie chart control receives the binder and does its own rendering from it.
            this.ucPieChart.WorkControlPieChartDataBinder = pieChartDataBinder;
        }

        private void ConfigureHistogramChart(WorkControlHistogramChartDataBinder histogramChartDataBinder) {
            // The child histogram control receives the binder and does its own rendering from it.
            this.ucHistogram.WorkControlHistogramChartDataBinder = histogramChartDataBinder;
        }

        private void ConfigureLevelStack(ProfilingData profilingData) {
            lblMyWork_Levels_Title.Text = GetResourceString("History_SynthesisUserControl_MyWork_Levels_Title");

            // The XOverY format receives the mastered count first and the available count second,
            // for example 3 and 10 for three mastered levels out of ten.
            lblMyWork_Levels_Content.Text = string.Format(GetResourceString("History_SynthesisUserControl_MyWork_Levels_Content_XOverY"), profilingData.MasteredLevelCount, profilingData.AvailableLevelCount);
        }

        private string MakeObjectiveText(ConversationObjective? objective) {
            // A null objective yields an empty string. Otherwise the catalog text for its value is
            // wrapped in double quotes.
            return (objective != null) ? ("\"" + ResolveString(objective.Value, CatalogName.enumConversationObjectiveValues) + "\"") : String.Empty;
        }

        private string MakeActivityText(NavigationEvent monRecommandationEvent) {
            // A null event returns an empty string before any property is read.
            if (monRecommandationEvent == null)
                return string.Empty;

            string text = monRecommandationEvent.ObjectLabel;
            // Only a non-empty label is wrapped in quotes. A null label also passes this test,
            // because null differs from the empty string, and ends up as a bare pair of quotes.
            if (text != string.Empty)
                text = "\"" + text + "\"";

            return text;
        }

        private void PrepareCertificationDocumentDownloading() {
            // Nothing is wired when the button is disabled or exposes no CustomButton.
            if (this.linkMyProgression_Cert_Doc.Enabled) {
                Button buttonDownload = this.linkMyProgression_Cert_Doc.CustomButton;
                if (buttonDownload != null) {
                    // Clearing OnClientClick drops any client-side script on the button. Turning
                    // off submit behavior makes it post back through script, which still raises
                    // Click on the server.
                    buttonDownload.OnClientClick = null;
                    buttonDownload.UseSubmitBehavior = false;
                    buttonDownload.Click += new EventHandler(this.OnDocumentDownloading_Button_Click);
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Clearing the response removes page output already buffered, so only the PDF is sent.
        /// Response.End stops further page processing, so no markup is appended after the file
        /// bytes.
        /// </summary>
        private void OnDocumentDownloading_Button_Click(object sender, EventArgs e) {
            string filePath = this.PrepareCertificationDocumentContent();
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            // The attachment disposition makes the browser save the file as certification.pdf
            // instead of rendering it inline.
            Response.AddHeader("Content-Disposition", "attachment; filename=certification.pdf;");
            Response.TransmitFile(filePath);
            Response.Flush();
            Response.End();
        }

        private string PrepareCertificationDocumentContent() {
            const string fileName = "certification.pdf";
            // The target path is the mapped application path plus
            // \Telechargements\certification.pdf. The name is fixed, so every click writes to the
            // same file.
            string filePath = MapFilePath(this.Request.ApplicationPath) + @"\Telechargements\" + fileName;

            SecurityDecorator securityDecorator = new SecurityDecorator();
            // The path is encrypted before the existing file is deleted. The readable stream is
            // then opened from that encrypted form rather than from the plain path.
            string encryptedFilePath = securityDecorator.Encrypt(filePath);
            if (File.Exists(filePath)) {
                File.Delete(filePath);
            }

            // The file is rebuilt by copying the decorator's stream in 2048-byte chunks.
            const int BUFFER_SIZE = 2048;
            byte[] buffer = new byte[BUFFER_SIZE];
            using (Stream readableStream = securityDecorator.OpenReadable(encryptedFilePath)) {
                using (FileStream writablePdfStream = new FileStream(filePath, FileMode.Create)) {
                    int readResult = 0;
                    // Read returns 0 at the end of the stream, and only readResult bytes are
                    // written each pass. A 5000-byte source therefore writes 2048, 2048 and then
                    // 904 bytes.
                    while ((readResult = readableStream.Read(buffer, 0, BUFFER_SIZE)) > 0) {
                        writablePdfStream.Write(buffer, 0, readResult);
                        writablePdfStream.Flush();
                    }
                    writablePdfStream.Close();
                }
            }

            // The returned path is the freshly written file that the click handler transmits.
            return filePath;
        }

        #endregion

        #endregion

        #endregion
    }
}
