/*
 * Builds the signed-in learner's home panel. On each load it fills localized labels and looks up
 * the learner's current level and suggested lesson. It hides the service blocks the product
 * settings turn off, then draws a skill pie chart and a weekly work histogram. OnLoad runs
 * SetContext, ControlSetting, LoadData, SetLinks, SetPieChartData and SetSiteMapView in that
 * order. LoadUserLesson fills SequenceObjectParameters, which btnResume_Click turns into a
 * redirect to the training page, and SetPieChartData records the most recent histogram bar's row
 * and column for the FillSceneGraph handler to recolor. A level test result posted from the client
 * arrives through RaisePostBackEvent and is saved by HandleTestSituation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using NavigationModes = Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using System.Web.UI.WebControls;
using System.Collections;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using System.Collections.Generic;
using Selvivik.Types;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Shared.Events;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.CustomTooltips;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.TellMeMore.BusinessData.Content;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// IdentifiedHomeWithLevelUserControl class
    /// </summary>
    public class IdentifiedHomeWithLevelUserControl : Selvivik.TellMeMore.Web.Common.UserControl, IPostBackEventHandler
    {
        #region Fields
        /// <summary>
        /// Last row index
        /// </summary>
        private int _lastRowIndex;

        /// <summary>
        /// Last column index
        /// </summary>
        private int _lastColumnIndex;

        /// <summary>
        /// Whether the news block is displayed
        /// </summary>
        private bool _displayEuroNews = true;
        #endregion

        #region Controls

        /// <summary>
        /// These protected fields are matched by ID to the controls declared in the markup, so
        /// renaming one here needs the same change there.
        /// </summary>
        protected Label lblUserName;
        protected LinkButton lbnDisconnect;
        protected Label lblIntroduction;
        protected Label lblQuickAccessTitle;
        protected Label lblLesson;
        protected LinkButton lbtnChangeLesson;
        protected Label lblDonePercent;
        /// <summary>
        /// Its PercentValue is set from the lesson's completion in LoadUserLesson, and
        /// ControlSetting gives it the progressBar style.
        /// </summary>
        protected Selvivik.Web.WebControls.ProgressBarControl pbDonePercent;
        protected HtmlGenericControl liTimeLeftArea;
        protected Label lblTimeTitle;
        protected Label lblUserLevel;
        protected HyperLink linkChangeLevel;
        protected Selvivik.Web.WebControls.SelvivikButton btnResume;
        protected HtmlGenericControl ulChartArea;
        protected Label lblPieChartTitle;
        protected PieChartUserControl PieChartUserControl1;
        protected Label lblHistogramTitle;
        protected Label lblFormationTime_RptMon_Summary;
        protected Label lblFormationTime_RptMon_Recommand;
        protected HistogramUserControl HistogramUserControl1;
        protected HtmlGenericControl pnlOnlineBlock;
        protected Label lblOnLineServiceTitle;
        protected HtmlGenericControl pnlEuroNews;
        protected Label lblEuroNewsTitle;
        protected Label lblEuroNewsText;
        protected HyperLink lnkWeekLesson;
        protected HtmlGenericControl pnlPressionTest;
        protected Label lblWorkTestTitle;
        protected Label lblWorkTestText;
        protected Selvivik.Web.WebControls.SelvivikButton btnLaunchTest;
        /// <summary>
        /// No member of this class reads or sets this control; GuidedTourSource and the empty
        /// SetGuidedTour are its only related members.
        /// </summary>
        protected GuidedTourUserControl GuidedTourUserControl1;
        /// <summary>
        /// InitControlProperties hands btnLaunchTest to this launcher, which wires up the level
        /// test; the result comes back through RaisePostBackEvent.
        /// </summary>
        protected TestLauncher testLauncher;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the sequence object parameters.
        /// </summary>
        /// <value>The sequence object parameters.</value>
        public SequenceObjectParameter SequenceObjectParameters
        {
            // Creates the parameter object on first read and stores it with SetStateValue, so
            // later reads through GetStateValue return that same object. LoadUserLesson writes its
            // fields and btnResume_Click reads them back.
            get
            {
                SequenceObjectParameter spp =
                    GetStateValue<SequenceObjectParameter>("SequenceObjectParameters", null);
                // A null means nothing was stored yet under this key.
                if (spp == null)
                {
                    spp = new SequenceObjectParameter();
                    SetStateValue("SequenceObjectParameters", spp);
                }
                return spp;
            }
        }

        /// <summary>
        /// Gets or sets the guided tour source.
        /// </summary>
        /// <value>The source.</value>
        public string GuidedTourSource { get; set; }

        #endregion

        /// <summary>
        /// Controls the setting.
        /// </summary>
        private void ControlSetting()
        {
            // The resume button starts inactive with the poursuiver inactive style;
            // SetActive(false) runs on every load.
            btnResume.SetText(LocalizationUtility.GetResourceString("STR_ACCESS_LESSON_DETAILS_BUTTON"));
            btnResume.SetInactiveCssClass("poursuiver");
            btnResume.SetActive(false);
            // ASP.NET does not keep event wiring between requests, so the handler is attached on
            // every load; postback click events are raised after Load, so it is in place when a
            // click arrives.
            btnResume.Click += btnResume_Click;

            linkChangeLevel.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_QUICK_ACCESS_CHANGE_LEVEL");
            // The change-level link points straight at the URL of the ChangeLevel site map node.
            // The node is found by its key under the site map root and cast to SiteMapNode to read
            // Url.
            linkChangeLevel.NavigateUrl = ((SiteMapNode)SelvivikSiteMapProvider.GetSiteMapNodeByKey(System.Web.SiteMap.RootNode, SiteMapNodeKey.ChangeLevel.ToString())).Url;

            lbtnChangeLesson.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_QUICK_ACCESS_CHANGE_LESSON");
            // The disconnect link's text gets the profile value from the user session, formatted
            // into the STR_IS_IT_YOUR_ACCOUNT resource.
            lbnDisconnect.Text = string.Format(LocalizationUtility.GetResourceString("STR_IS_IT_YOUR_ACCOUNT"), UserSession.GetSession(SessionType.Profile));

            pbDonePercent.CssClass = "progressBar";
        }

        /// <summary>
        /// Sets the context.
        /// </summary>
        private void SetContext()
        {
            // Only when no learning culture is set yet, it defaults to the first language of the
            // first discipline. An empty discipline or language list makes the index throw here.
            if (string.IsNullOrEmpty(UserContext.LearningCulture))
            {
                UserContext.LearningCulture = BpSolution.Instance.GetDisciplineList()[0].Languages[0];
            }

            string culture = CultureInfo.CurrentCulture.ToString();
            // Product settings are read for the current thread culture, so the course name in the
            // introduction follows the interface language.
            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings(culture);

            // The welcome title resource is taken for the culture given by the pupil session
            // value, then the profile value is formatted into it.
            this.lblUserName.Text = String.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetSpecificCultureResourceString("STR_IDENTIFIED_HOME_WELCOME_TITLE", UserSession.GetSession(SessionType.Pupil)),UserSession.GetSession(SessionType.Profile));
            this.lblIntroduction.Text = string.Format(LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_WELCOME_TEXT"), productSettings.CourseName);
            this.lblQuickAccessTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_QUICK_ACCESS_BLOC_TITLE");
            this.lblOnLineServiceTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_ONLINE_SERVICES_TITLE");
            this.lblEuroNewsTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_EURONEWS_TITLE");
            this.lblEuroNewsText.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_EURONEWS_TEXT");
            this.lblWorkTestTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_TEST_TITLE");
            this.lblWorkTestText.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_TEST_TEXT");

            this.lblPieChartTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_GRAPHIC_TITLE");
            this.lblHistogramTitle.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_WORKING_TIME");
        }

        /// <summary>
        /// Loads the user level.
        /// </summary>
        private void LoadUserLevel()
        {
            // UserContext.UserId is wrapped in a SelvivikId so it can be compared with catalogue
            // ids.
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
            SelvivikId currentLevelId = TMMEntryCatalogue.GetPupilCurrentLevel(userId, disciplineId);

            Collection<Level> levels = TMMEntryCatalogue.GetLevelList();

            // If either lookup returns null, the label keeps whatever text it had; the first level
            // whose Id equals the current level supplies the name.
            if ((currentLevelId != null) && (levels != null))
            {
                foreach (Level level in levels)
                {
                    if (level.Id.Equals(currentLevelId))
                    {
                        lblUserLevel.Text = level.Name;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the user lesson.
        /// </summary>
        private void LoadUserLesson()
        {
            // The interface culture decides the language of the lesson summary title returned
            // below.
            string interfaceCulture = (UserContext.InterfaceCulture);

            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
            SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(userId, disciplineId);
            // The suggested sequence is the lesson the Resume button opens. Its summary gives the
            // title, percent done and remaining time shown here. The levelId read above is not
            // used by this method.
            SelvivikId sequenceId = ActivityCatalogue.GetSuggestedSequenceId(userId, disciplineId);
            LearningItemSynthesis lis = NavigationModes.BpGuidedMode.Instance.GetSequenceSummary(userId,
                               disciplineId, sequenceId, interfaceCulture);

            // These values are stored in SequenceObjectParameters so that a later Resume click, on
            // another request, can build the redirect without loading them again.
            SequenceObjectParameters.SequenceId = sequenceId;
            SequenceObjectParameters.SequenceTitle = lis.Title;
            SequenceObjectParameters.SequencePercentDone = lis.Done;
            // RemainingTime.Value is read directly, so the summary must always carry a remaining
            // time.
            SequenceObjectParameters.SequenceRemainingDuration = lis.RemainingTime.Value;
            SequenceObjectParameters.DisciplineId = disciplineId;
            lblLesson.Text = lis.Title;
            pbDonePercent.PercentValue = lis.Done.Value;
            lblDonePercent.Text = String.Format(LocalizationUtility.GetResourceString("STR_PERCENT_DONE_OF_THE_LESSON"), lis.Done.Text);
            // The remaining time decides the time-left text, or hides that line when nothing is
            // left.
            SetTimeInformation(lis.RemainingTime);
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void LoadData()
        {
            // Level and lesson loading share one handler, so a PresentationException from
            // LoadUserLevel also skips LoadUserLesson. Other exception types propagate to OnLoad
            // and beyond.
            try
            {
                LoadUserLevel();
                LoadUserLesson();
                SetGuidedTour();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Navigates to level select page.
        /// </summary>
        private void NavigateToLevelSelectPage()
        {
            // An empty parameter object is passed to the level declaration control.
            StartPersonalHomePageParameter pageParameter = new StartPersonalHomePageParameter();

            // The walk starts at this control itself and climbs parents until it meets an
            // IDynamicControlLoader, which swaps its content for the level declaration user
            // control. The loop stops at the control with no parent, so the top control is never
            // checked, and if no loader is found nothing happens.
            Control control = this;

            while (control.Parent != null)
            {
                IDynamicControlLoader dynamicControlLoader = control as IDynamicControlLoader;

                if (dynamicControlLoader != null)
                {
                    DynamicControlLoaderParameter dynamicControlParameter =
                        DynamicControlLoaderParameter.GetLoadUserControlParameter(
                            "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByListUserControl.ascx", pageParameter);

                    dynamicControlLoader.ReloadDynamicControl(dynamicControlParameter);

                    // Only the nearest loader is reloaded; outer loaders are left alone.
                    break;
                }

                control = control.Parent;
            }
        }

        /// <summary>
        /// Gets the sequence URL image.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <returns></returns>
        private string GetSequenceImageUrl(Sequence sequence)
        {
            // Returns an empty string when the sequence has no image.
            Medium mediumImage = sequence.Image;
            string sequenceImageUrl = string.Empty;

            if (mediumImage != null)
            {
                // This changes MediumType on the sequence's own Image object, so the thumbnail
                // type stays set after the call.
                mediumImage.MediumType = Selvivik.TellMeMore.Types.MediumType.ThumbNail;
                sequenceImageUrl = MediumUtility.GetMediumUrlAddress(mediumImage);
            }

            return sequenceImageUrl;
        }

        /// <summary>
        /// Sets the time information.
        /// </summary>
        /// <param name="remainingTime">The remaining time.</param>
        private void SetTimeInformation(Selvivik.TellMeMore.Types.TimeSpanView remainingTime)
        {
            // The label is built as the remaining-time title, then a separator resource, then one
            // of three estimate texts.
            lblTimeTitle.Text = LocalizationUtility.GetResourceString("STR_REMAINING_TIME")
                + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

            // Only the Hours and Minutes components are read. For 1 h 5 min the hours format gets
            // "1" and "05". For 0 h 3 min the few-minutes text is used, for 0 h 12 min the minutes
            // format gets "12", and 0 h 0 min hides the line.
            if (remainingTime.Value.Hours > 0)
            {
                lblTimeTitle.Text += string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_hours"),
                                                         remainingTime.Value.Hours.ToString(),
                                                         remainingTime.Value.Minutes.ToString("00"));
            }
            else
            {
                if (remainingTime.Value.Minutes <= 0)
                {
                    lblTimeTitle.Visible = false;
                    // The list item is hidden with a display:none style, so it stays in the page
                    // markup but is not shown.
                    liTimeLeftArea.Style.Add("display", "none");
                }
                else
                {
                    if (remainingTime.Value.Minutes < 5)
                    {
                        lblTimeTitle.Text += LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_few_minutes");
                    }
                    else
                    {
                        lblTimeTitle.Text += string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_minutes"),
                                                           remainingTime.Value.Minutes.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sets the links.
        /// </summary>
        private void SetLinks()
        {
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
            string interfaceCulture = UserContext.InterfaceCulture;

            // When the product shows the news service, the link gets its text and the service URL;
            // otherwise the news panel is hidden with display:none.
            if (TMMEntryCatalogue.GetProductSettings(interfaceCulture).ShowEuroNews)
            {
                this.lnkWeekLesson.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_EURONEWS_ACCESS");

                this.lnkWeekLesson.NavigateUrl = CommonUtility.GetUrlByServiceType(ServiceType.EuroNews);
            }
            else
            {
                this.pnlEuroNews.Style.Add(HtmlTextWriterStyle.Display, "none");
                // The flag is set before the progression-test check below, which reads it.
                _displayEuroNews = false;
            }

            // The whole online services block is hidden only when both the news and the
            // progression test panels are hidden; if either is shown, the block stays.
            if (!TMMEntryCatalogue.GetProductSettings(interfaceCulture).ShowProgressionTest)
            {
                this.pnlPressionTest.Style.Add(HtmlTextWriterStyle.Display, "none");

                if (!_displayEuroNews)
                {
                    this.pnlOnlineBlock.Style.Add(HtmlTextWriterStyle.Display, "none");
                }
            }
        }

        /// <summary>
        /// Sets the pie chart data.
        /// </summary>
        private void SetPieChartData()
        {
            // Despite its name, this sums the skills' Done values and not a time; a zero sum means
            // no skill has progress.
            double totalTime = 0.00d;

            string interfaceCulture = (UserContext.InterfaceCulture);
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;

            System.Collections.Generic.IList<SynthesisOfSkill> synthesisOfSkills = TMMEntryCatalogue.GetSkillsWork(userId, disciplineId,
                                                                                                   interfaceCulture);
            Collection<PieChartDataItem> data = new Collection<PieChartDataItem>();

            Dictionary<string, string> tooltipDictionary = new Dictionary<string, string>();

            // Each skill becomes one pie slice named by its localized label. Skills outside the
            // four known ones use the enum name. The slice value is Done times 100, so a Done of
            // 0.25 gives a slice value of 25.
            foreach (SynthesisOfSkill synthesisOfSkill in synthesisOfSkills)
            {
                string skillTranslation = string.Empty;

                switch (synthesisOfSkill.Skill)
                {
                    case Skills.OralComprehension:
                        skillTranslation = LocalizationUtility.GetResourceString("STR_SKILLS_ORAL_COMPREHENSION");
                        break;

                    case Skills.OralExpression:
                        skillTranslation = LocalizationUtility.GetResourceString("STR_SKILLS_ORAL_EXPRESSION");
                        break;

                    case Skills.WrittenComprehension:
                        skillTranslation = LocalizationUtility.GetResourceString("STR_SKILLS_WRITTEN_COMPREHENSION");
                        break;

                    case Skills.WrittenExpression:
                        skillTranslation = LocalizationUtility.GetResourceString("STR_SKILLS_WRITTEN_EXPRESSION");
                        break;

                    default:
                        skillTranslation = synthesisOfSkill.Skill.ToString();
                        break;
                }

                data.Add(new PieChartDataItem
                {
                    Name = skillTranslation,
                    Value = synthesisOfSkill.Done.Value * 100
                });

                // Dictionary.Add throws ArgumentException if two skills get the same label, so
                // each label must be unique.
                tooltipDictionary.Add(skillTranslation, synthesisOfSkill.Correct.Text);

                totalTime += synthesisOfSkill.Done.Value;
            }

            // With no progress on any skill, the whole chart area is hidden and the method returns
            // early. The histogram set up below is then never filled and never gets its
            // FillSceneGraph handler.
            if (totalTime == 0.00d)
            {
                ulChartArea.Style.Add(HtmlTextWriterStyle.Display, "none");
                return;
            }

            // The tooltip maps each slice label to that skill's Correct text.
            PieChartUserControl1.SetChartData(data, new CompetencesPieChartTooltip(tooltipDictionary));

            // A threshold of 0 keeps every slice as its own slice instead of folding small ones
            // into a combined category.
            PieChartUserControl1.ChartControl.PieChart3D.OthersCategoryPercent = 0; // to avoid too small values to be grouped into "Others"
            PieChartUserControl1.Width = 297;
            PieChartUserControl1.Height = 280;
            PieChartUserControl1.ChartControl.ColorModel.ModelStyle = ColorModels.CustomLinear;
            // A custom linear palette with four colours, one per known skill.
            PieChartUserControl1.ChartControl.ColorModel.CustomPalette = new[]
            {
                Color.FromArgb(54, 135, 216),
                Color.FromArgb(255, 175, 36),
                Color.FromArgb(233, 114, 142),
                Color.FromArgb(87, 203, 80)
            };
            Color chartBackgroundColor = Color.FromArgb(251, 251, 251);
            PieChartUserControl1.ChartControl.BackColor = chartBackgroundColor;
            PieChartUserControl1.ChartControl.Legend.BackgroundColor = chartBackgroundColor;
            PieChartUserControl1.ChartControl.PieChart3D.PieThickness = 7;
            PieChartUserControl1.ChartControl.Transform3D.XRotation = 40;
            PieChartUserControl1.ChartControl.Transform3D.Perspective = 10;
            PieChartUserControl1.ChartControl.Legend.Font = new Font("Verdana", 8);
            PieChartUserControl1.ChartControl.Legend.FontColor = Color.FromArgb(95, 51, 96);
            PieChartUserControl1.ChartControl.Legend.Margins.Left = 25;

            HistogramUserControl1.ChartControl.BackColor = chartBackgroundColor;
            HistogramUserControl1.Width = 295;
            HistogramUserControl1.Height = 190;
            // The handler is attached on each load, before the chart renders, so it can recolor
            // the latest week's bar.
            HistogramUserControl1.ChartControl.FillSceneGraph += new FillSceneGraphEventHandler(ChartControl_FillSceneGraph);

            SynthesisOfConnections learningTimesSynthesis = TMMEntryCatalogue.GetLearningTimesSynthesis(
                userId,
                disciplineId,
                interfaceCulture);
            // WeeklyWork is treated as ordered oldest to newest: its last entry is the week shown
            // in the summary text.
            var worksDuration = learningTimesSynthesis.WeeklyWork;
            string displayDuration = null;

            if (worksDuration.Count > 0)
            {
                displayDuration = worksDuration[worksDuration.Count - 1].Duration.Text;
            }
            else
            {
                // With no weekly entries, the summary shows the minutes format filled with 0.
                displayDuration = string.Format(
                    System.Threading.Thread.CurrentThread.CurrentCulture,
                    LocalizationUtility.GetResourceString("STR_TIME_MINUTS"),
                    0);
            }

            lblFormationTime_RptMon_Summary.Text = string.Format(
                System.Threading.Thread.CurrentThread.CurrentCulture,
                LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_YOUR_WORK_THIS_WEEK"),
                displayDuration);

            Collection<HistogramDataItem> histoData = new Collection<HistogramDataItem>();

            HistogramDataItem item = null;
            string month = string.Empty;
            int weekNumberInMonth = 0;

            foreach (WorkOnWeekInformation workOnWeekInformation in worksDuration)
            {
                TimeSpan timeSpan = workOnWeekInformation.Duration.Value;

                // Whole hours are counted as 60 minutes each and the minutes component is added;
                // seconds are dropped. For 2 h 30 min 40 s this gives 2 × 60 + 30 = 150.
                double totalMinutes = (float)(int)timeSpan.TotalHours * 60 + (float)timeSpan.Minutes;

                // Consecutive entries with the same Month string share one histogram row. A change
                // of Month closes the current row and starts a new one at week 1. Entries for one
                // month that are not next to each other make separate rows.
                if (workOnWeekInformation.Month != month)
                {
                    if (item != null)
                    {
                        // The finished row is added as a new HistogramDataItem carrying the same
                        // month and week values.
                        histoData.Add(new HistogramDataItem
                        {
                            Month = item.Month,
                            FirstWeek = item.FirstWeek,
                            SecondWeek = item.SecondWeek,
                            ThirdWeek = item.ThirdWeek,
                            FourthWeek = item.FourthWeek,
                            FifthWeek = item.FifthWeek
                        });
                        item = null;
                    }

                    month = workOnWeekInformation.Month;
                    weekNumberInMonth = 1;

                    // The row index starts at -1 from InitControlProperties and counts new months.
                    // After months A, A, B it is 1, the index of the last row.
                    _lastRowIndex++;
                }

                if (item == null)
                {
                    item = new HistogramDataItem();
                    item.Month = workOnWeekInformation.Month;
                }

                // This overwrites WeekNumber on each entry with its position inside its month run,
                // starting at 1.
                workOnWeekInformation.WeekNumber = weekNumberInMonth++;

                if (workOnWeekInformation.WeekNumber == 1)
                {
                    item.FirstWeek = totalMinutes;
                }
                else
                {
                    if (workOnWeekInformation.WeekNumber == 2)
                    {
                        item.SecondWeek = totalMinutes;
                    }
                    else
                    {
                        if (workOnWeekInformation.WeekNumber == 3)
                        {
                            item.ThirdWeek = totalMinutes;
                        }
                        else
                        {
                            if (workOnWeekInformation.WeekNumber == 4)
                            {
                                item.FourthWeek = totalMinutes;
                            }
                            else
                            {
                                // Only positions 1 to 5 are stored; a sixth or later entry in the
                                // same month run changes no column.
                                if (workOnWeekInformation.WeekNumber == 5)
                                {
                                    item.FifthWeek = totalMinutes;
                                }
                            }
                        }
                    }
                }

                // This records the zero-based column of the latest entry. With the A, A, B example
                // it ends at 0, so with the row index 1 it marks B's first week.
                _lastColumnIndex = workOnWeekInformation.WeekNumber - 1;
            }

            // The last open row is added here because the loop only adds a row when the month
            // changes.
            if (item != null)
            {
                histoData.Add(item);
            }

            // No tooltip object is given to the histogram.
            HistogramUserControl1.SetChartData(histoData, null);

            int maxGraphColumns = 0;

            if ((worksDuration.Count > 0))
            {
                //Determine week number of current month
                WorkOnWeekInformation woi = worksDuration[0];
                // WeekNumber was overwritten in the loop above. The first entry starts a new month
                // run unless its Month is empty, so it normally holds 1.
                maxGraphColumns = maxGraphColumns + woi.WeekNumber - 1;
            }

        }

        /// <summary>
        /// Handles the test situation.
        /// </summary>
        private void HandleTestSituation()
        {
            // The test result arrives in the hidden form field hiddenUsertestResult; only its
            // first value is used.
            string[] testResults = System.Web.HttpContext.Current.Request.Form.GetValues("hiddenUsertestResult");

            string testResult = string.Empty;

            float gradeValue = 0;
            float gradeScore = 0;

            if ((testResults != null) && (testResults.Length > 0))
            {
                testResult = testResults[0];
            }

            if ((testResult != null) && (testResult.Length > 0))
            {
                // The text is split on '/'. "12.5/20" gives value 12.5 and score 20. A single
                // "12.5" gives value 12.5 with score 0. Any other part count, such as "1/2/3",
                // parses only the first part.
                string[] results = testResult.Split(new char[] { '/' });

                if (results.Length == 2)
                {
                    // Parsing uses the invariant culture, so the decimal separator is always '.'.
                    // float.Parse throws on text that is not a number, and this method does not
                    // catch that.
                    gradeValue = float.Parse(results[0], CultureInfo.InvariantCulture);
                    gradeScore = float.Parse(results[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    gradeValue = float.Parse(results[0], CultureInfo.InvariantCulture);
                }

                SelvivikId userId = new SelvivikId(UserContext.UserId);
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;

                try
                {
                    // The result is stored as a Level test for the default discipline. Only a
                    // PresentationException from storing it is caught here.
                    TMMEntryCatalogue.AddTestResult(userId, disciplineId, gradeValue, gradeScore, TestType.Level);
                }
                catch (PresentationException pe)
                {
                    ExceptionHandler.HandleException(pe);
                }
            }
        }

        #region SetGuidedTour

        /// <summary>
        /// Sets the guided tour.
        /// </summary>
        private void SetGuidedTour()
        {
        }
        #endregion

        /// <summary>
        /// Handles the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The steps run in order: SetContext makes sure a learning culture exists before the
            // data loads, and LoadData fills SequenceObjectParameters before any Resume click is
            // handled.
            base.OnLoad(e);

            try
            {
                SetContext();
                ControlSetting();
                LoadData();
                SetLinks();
                SetPieChartData();
                // Marks the IdentifiedHomeMaster node as current in the site map provider, so
                // navigation shows this page as active.
                SetSiteMapView();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Handles the <see cref="E:System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Adds nothing to the base pre-render behaviour.
            base.OnPreRender(e);
        }

        /// <summary>
        /// Initializes control properties.
        /// </summary>
        /// <exception cref="T:System.Exception" />
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
            String interfaceCulture = UserContext.InterfaceCulture;

            btnLaunchTest.Text = LocalizationUtility.GetResourceString("STR_IDENTIFIED_HOME_WORKED_TEST_ACCESS");
            // The level test launch is registered for the default discipline and the interface
            // culture.
            testLauncher.RegisterLevelTestButton(btnLaunchTest, disciplineId, interfaceCulture);

            // Both indexes are reset to -1. SetPieChartData counts rows up from this value, so row
            // 0 is the first month.
            _lastRowIndex = -1;
            _lastColumnIndex = -1;
        }

        /// <summary>
        /// Calculates the week number in month.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="weekNumber">The week number.</param>
        /// <returns></returns>
		private int CalculateWeekNumberInMonth(int year, int weekNumber)
        {
            // Week n is taken as starting (n - 1) × 7 days after the first of the year, and the
            // month of that day is used.
            DateTime yearStartDate = new DateTime(year, 1, 1);

            DateTime weekStartDate = yearStartDate.AddDays((weekNumber - 1) * 7);

            DateTime monthStartDate = new DateTime(year, weekStartDate.Month, 1);

            int startDay = 0;

            // Each day maps to its .NET DayOfWeek value, Sunday 0 to Saturday 6, giving the
            // weekday the month starts on.
            switch (monthStartDate.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    startDay = 0;
                    break;
                case DayOfWeek.Monday:
                    startDay = 1;
                    break;
                case DayOfWeek.Tuesday:
                    startDay = 2;
                    break;
                case DayOfWeek.Wednesday:
                    startDay = 3;
                    break;
                case DayOfWeek.Thursday:
                    startDay = 4;
                    break;
                case DayOfWeek.Friday:
                    startDay = 5;
                    break;
                case DayOfWeek.Saturday:
                    startDay = 6;
                    break;
                default:
                    startDay = 0;
                    break;
            }

            // If the month starts on a Wednesday (3) and the week starts on day 10, the result is
            // (10 + 3) / 7 + 1 = 2 with integer division.
            int result = ((weekStartDate.Day + startDay) / 7) + 1;

            /*
             * we need to check if the result is in [5,6] 
             */
            if (result == 5 || result == 6)
            {
                // For a result of 5 or 6, the week end is found by adding 7 - (startDay + 1) days.
                // For a Wednesday start that is 3 days, so a week starting on day 29 of a 31-day
                // month ends in the next month. Such a week then counts as week 1.
                DateTime weekEndDate = weekStartDate.AddDays(7 - (startDay + 1));
                if (weekEndDate.Month != weekStartDate.Month)
                {
                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the site map view.
        /// </summary>
        private void SetSiteMapView()
        {
            // The cast needs the configured site map provider to be a SelvivikSiteMapProvider; any
            // other provider makes it throw InvalidCastException.
            SelvivikSiteMapProvider siteMapProvider = (SelvivikSiteMapProvider) SiteMap.Provider;
            siteMapProvider.SetCurrentNode(SiteMapNodeKey.IdentifiedHomeMaster.ToString());
        }

        /// <summary>
        /// Fire when the chart was created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.UltraChart.Shared.Events.FillSceneGraphEventArgs"/> instance containing the event data.</param>
     	protected void ChartControl_FillSceneGraph(object sender, FillSceneGraphEventArgs e)
        {
            PrimitiveCollection axisCollection = new PrimitiveCollection();

            // Runs when the histogram draws its scene. Only the box at _lastRowIndex and
            // _lastColumnIndex, the most recent week, gets a solid custom brush, and primitives
            // with a Path are skipped. If both indexes are still -1, no box matches.
            foreach (Primitive item in e.SceneGraph)
            {
                if (item is Box && item.Path == null
                    && item.Row == _lastRowIndex && item.Column == _lastColumnIndex)
                {
                    if (item is Box)
                    {
                        item.PE.ElementType = PaintElementType.CustomBrush;
                        item.PE.CustomBrush = new SolidBrush(Color.FromArgb(220, 0x40, 0x8d, 0xdc));
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the linkButtonDisconnect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LinkButtonDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The forms authentication ticket and the user sessions are cleared before the
                // redirect, so the login page opens without the old identity.
                FormsAuthentication.SignOut();
                UserSession.ResetSessions();

                FormsAuthentication.RedirectToLoginPage();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Handles the Click event of the linkButtonChangeLesson control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LinkButtonChangeLesson_Click(object sender, EventArgs e)
        {
            // Goes to the training page without passing any lesson, so the learner can choose
            // another one there.
            this.Response.Redirect("~/TellMeMore/Learning/TrainingPage.aspx");
        }
        /// <summary>
        /// Handles the Click event of the btnResume control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnResume_Click(object sender, EventArgs e)
        {
            // The sequence control parameter is stored in the page's PublicData under
            // LessonSummaryData before leaving. The query string alone does not carry it.
            DynamicControlLoaderParameter dynamicControlParameter =
                    DynamicControlLoaderParameter.GetLoadUserControlParameter(
                        "~/Objects/UserControls/Learning/Training/MyTraining/SequenceUserControl.ascx", SequenceObjectParameters);
            PublicPageData currentPublicData = ((BasePage)this.Page).PublicData;
            currentPublicData.SetData("LessonSummaryData", dynamicControlParameter);//important !!

            // The query string carries type 01, the sequence id saved by LoadUserLesson,
            // LearningPathId and the current history point key. SequenceId must be set, so this
            // handler depends on a load having filled SequenceObjectParameters.
            this.Response.Redirect("~/TellMeMore/Learning/TrainingPage.aspx" + string.Format("?{0}={1}&{2}={3}&{4}={5}&{6}={7}",
                "type", "01",
                "sid", SequenceObjectParameters.SequenceId.Value,
                "lpId", SequenceObjectParameters.LearningPathId,
                "CurrentHistoryPointKey", ((BasePage)this.Page).HistoryManager.CurrentHistoryPointKey.ToString()));
        }

        /// <summary>
        /// Handles the Click event of the btnChangeLevel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnChangeLevel_Click(object sender, EventArgs e)
        {
            // Replaces this panel with the level declaration control through the nearest dynamic
            // control loader.
            NavigateToLevelSelectPage();
        }

        #region IPostBackEventHandler Members

        /// <summary>
        /// Handles the test results coming from the client side.
        /// </summary>
        /// <param name="eventArgument">The event argument.</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Every postback aimed at this control is treated as a test result, whatever
            // eventArgument holds; the data is read from the form field instead.
            HandleTestSituation();
        }
        #endregion
    }
}
