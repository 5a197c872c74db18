/*
 * Builds a learner's synthesis page in three parts: training time with a weekly histogram, the
 * skills and levels worked with a pie chart, and progression from control and certification tests.
 * InitControlProperties fills the fixed localized titles and prefixes, sizes and styles both
 * charts, hooks the histogram's scene-graph event and sets the last-cell indices to -1. OnLoad
 * then fetches data from BpSynthesis and BpPupils and fills the content labels and charts. While
 * grouping weeks into months, OnLoad moves _lastRowIndex and _lastColumnIndex to the newest week,
 * and ChartControl_FillSceneGraph reads them to recolor that one bar. Parts with no data are
 * hidden.
 */
namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
    using Selvivik.TellMeMore.BusinessProcesses.Product;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
    using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.CustomTooltips;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Localization;
    using Infragistics.UltraChart.Core.Primitives;
    using Infragistics.UltraChart.Shared.Events;
    using Infragistics.UltraChart.Shared.Styles;
    using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;

    /// <summary>
    /// User control displaying the synthesis after a session or at the time of connection
    /// </summary>
    public class SynthesisUserControl : UserControl
    {
        // BusinessProcess to retrieve informations on the connections (duration, dates etc..)
        private BpSynthesis _bpSynthesis;
        /// <summary>
        /// Source of the control and certification test results shown in the progression part of
        /// OnLoad.
        /// </summary>
        private BpPupils _bpPupils;
        /// <summary>
        /// Identifies the learner for every data call in OnLoad; built from UserContext.UserId in
        /// InitControlProperties.
        /// </summary>
        private SelvivikId _userId;
        /// <summary>
        /// Read from the user session, so the synthesis covers only the discipline currently
        /// selected in the session.
        /// </summary>
        private SelvivikId _disciplineId;
        /// <summary>
        /// Both language fields are set to UserContext.InterfaceCulture; the interface one goes to
        /// the BpSynthesis and documentation calls, the translation one to GetLevelTestsResults.
        /// </summary>
        private string _interfaceLanguage;
        private string _translationLanguage;

        /// <summary>
        /// Row (month group) of the newest week in the histogram. It starts at -1, and each new
        /// month in OnLoad adds one, so after three months it is 2.
        /// </summary>
        private int _lastRowIndex;
        /// <summary>
        /// Column (week within its month, counted from 0) of the newest week; the third week of a
        /// month gives 2.
        /// </summary>
        private int _lastColumnIndex;

        // Random!
        private static readonly Random rn = new Random();

        #region Controls

        /// <summary>
        /// Titles and prefixes are filled in InitControlProperties; the matching content controls
        /// are filled from data in OnLoad.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lblTitle;
        protected System.Web.UI.WebControls.Literal lblCurrentTime;
        protected System.Web.UI.WebControls.Label lblFormationTime_Title;
        protected System.Web.UI.WebControls.Label lblFormationTime_Start_Prefix;
        protected System.Web.UI.WebControls.Label lblFormationTime_Start_Content;
        protected System.Web.UI.WebControls.Label lblFormationTime_Duration_Prefix;
        protected System.Web.UI.WebControls.Label lblFormationTime_Duration_Content;
        protected System.Web.UI.WebControls.Label lblFormationTime_Rpt_Title;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Studying_Prefix;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Studying_Content;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Library_Prefix;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Library_Content;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Other_Prefix;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptApp_Other_Content;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptMon_Title;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptMon_Summary;
        protected System.Web.UI.WebControls.Label lblFormationTime_RptMon_Recommand;
        /// <summary>
        /// Histogram of minutes worked per week, with one row per month and up to five week
        /// columns.
        /// </summary>
        protected HistogramUserControl ucHistogram;
        protected System.Web.UI.WebControls.Label lblMyWork_Title;
        protected System.Web.UI.WebControls.Label lblMyWork_Competences_Title;
        /// <summary>
        /// Pie chart of skills worked; it and its title are hidden in OnLoad when no slice is
        /// positive.
        /// </summary>
        protected PieChartUserControl ucPieChart;
        protected System.Web.UI.WebControls.Label lblMyWork_Levels_Title;
        protected System.Web.UI.WebControls.Literal lblMyWork_Levels_Content;
        /// <summary>
        /// Outer progression panel; OnLoad hides it when both inner panels are hidden.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlMyProgression;
        protected System.Web.UI.WebControls.Label lblMyProgression_Title;
        protected System.Web.UI.WebControls.Panel pnlMyProgression_ContCtrl;
        protected System.Web.UI.WebControls.Label lblMyProgression_ContCtrl_Title;
        protected System.Web.UI.WebControls.Literal lblMyProgression_ContCtrl_First_Prefix;
        protected System.Web.UI.WebControls.Literal lblMyProgression_ContCtrl_First_Note;
        protected System.Web.UI.WebControls.Label lblMyProgression_ContCtrl_First_Time;
        protected System.Web.UI.WebControls.Literal lblMyProgression_ContCtrl_Last_Prefix;
        protected System.Web.UI.WebControls.Literal lblMyProgression_ContCtrl_Last_Note;
        protected System.Web.UI.WebControls.Label lblMyProgression_ContCtrl_Last_Time;
        protected System.Web.UI.WebControls.Label lblMyProgression_ContCtrl_Hint;
        protected System.Web.UI.WebControls.Panel pnlMyProgression_Cert;
        protected System.Web.UI.WebControls.Label lblMyProgression_Cert_Title;
        protected System.Web.UI.WebControls.Literal lblMyProgression_Cert_Note_Prefix;
        protected System.Web.UI.WebControls.Literal lblMyProgression_Cert_Note_Note;
        protected System.Web.UI.WebControls.Label lblMyProgression_Cert_Note_Time;
        /// <summary>
        /// Link to the level-equivalence document; InitControlProperties makes it a live link or a
        /// disabled button.
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikButton linkMyProgression_Cert_Doc;

        #endregion

        #region Initialization

        #region Graphic & Data

        /// <summary>
        /// Performs the initialization of the Graphic & Data
        /// </summary>
        protected override void InitControlProperties()
        {
            // The base initialization runs before any control is filled.
            base.InitControlProperties();

            // Shared instances; OnLoad uses them later, so this method must run first.
            _bpSynthesis = BpSynthesis.Instance;
            _bpPupils = BpPupils.Instance;

            _userId = new SelvivikId(UserContext.UserId);
            _disciplineId = new SelvivikId(UserSession.GetSession(SessionType.DisciplineId));

            _interfaceLanguage = UserContext.InterfaceCulture;
            // The translation language takes the interface culture as well, so tests are read in
            // the same language as the rest of the page.
            _translationLanguage = UserContext.InterfaceCulture;

            // Page
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TITLE");
            // DateTimeStringGenerator takes the first long date pattern of the current culture
            // that has a full year, full month name and day but no weekday, and falls back to "dd
            // MMMM yyyy".
            lblCurrentTime.Text = DateTimeStringGenerator.Generate();

            // 1st part: Formation time

            lblFormationTime_Title.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TRAINING_TIME_PART_TITLE");

            // Each prefix is the resource text with a colon appended; the values come in OnLoad.
            lblFormationTime_Start_Prefix.Text = LocalizationUtility.GetResourceString("STR_DATE_START") + ":";
            lblFormationTime_Duration_Prefix.Text = LocalizationUtility.GetResourceString("STR_TOTAL_DURATION") + ":";

            lblFormationTime_Rpt_Title.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TIME_REPARTITION_TITLE");
            lblFormationTime_RptApp_Studying_Prefix.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TIME_REPARTITION_MODES") + ":";
            lblFormationTime_RptApp_Library_Prefix.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TIME_REPARTITION_LIBRARY") + ":";
            lblFormationTime_RptApp_Other_Prefix.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_TIME_REPARTITION_OTHER") + ":";

            lblFormationTime_RptMon_Title.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_WEEK_REPORT_TITLE");

            // Fixed pixel size of the histogram.
            ucHistogram.Width = 295;
            ucHistogram.Height = 190;
            // The handler recolors the newest week's bar, using the indices that OnLoad sets.
            ucHistogram.ChartControl.FillSceneGraph += ChartControl_FillSceneGraph;
            // rn is static and shared by every instance, and Random is not thread-safe, so calls
            // to Next are serialized. The ID is a four-digit number from 1000 to 9999, since the
            // upper bound is exclusive.
            lock (rn)
            {
                ucHistogram.ID = rn.Next(1000, 10000).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // 2nd part: My Work (skills trained  and current levels achieved)
            lblMyWork_Title.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_WORK_DONE_PART_TITLE");
            lblMyWork_Competences_Title.Text = LocalizationUtility.GetResourceString("STR_WORKED_COMPETENCES");

            // Styles the pie chart; its data is set later, in OnLoad.
            InitializeChart();

            // Drawn independently of the histogram's ID, so the two IDs can be equal.
            lock (rn)
            {
                ucPieChart.ID = rn.Next(1000, 10000).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // 3rd part: My Progression (certification tests)
            lblMyProgression_Title.Text = LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_PROGRESSION_PART_TITLE");

            lblMyProgression_ContCtrl_Title.Text = LocalizationUtility.GetResourceString("STR_PROGRESSION_TEST_SCREEN_TITLE");
            lblMyProgression_ContCtrl_First_Prefix.Text = LocalizationUtility.GetResourceString("STR_FIRST_TEST");
            lblMyProgression_ContCtrl_Last_Prefix.Text = LocalizationUtility.GetResourceString("STR_LAST_TEST");
            // A non-breaking space holds the hint's place; OnLoad replaces it with words of
            // encouragement only when there are at least two control tests.
            lblMyProgression_ContCtrl_Hint.Text = "&nbsp;";

            lblMyProgression_Cert_Title.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_SCREEN_TITLE");
            // The label is the score resource followed by the separator resource, joined with no
            // space.
            lblMyProgression_Cert_Note_Prefix.Text = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "{0}{1}",
                LocalizationUtility.GetResourceString("STR_CERTIFICATION_SCORE_LABEL"),
                LocalizationUtility.GetResourceString("STR_B_SEMI_COLON"));
            // The resource string is the format, and 475 is its only argument.
            linkMyProgression_Cert_Doc.Text = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                LocalizationUtility.GetResourceString("STR_UE_LEVELS_EQUIVALENCES_PDF_ACCESS"),
                475);

            // Documentation is looked up for the interface language; its Url map decides the
            // button's behaviour.
            ProductDocumentation productDoc = BpProduct.Instance.GetProductDocumentation(_interfaceLanguage);
            // The documentation link is live only when the product documentation has a CouncilOfEuropeEquivalences entry
            // for this interface language. Otherwise the button is disabled.
            if (productDoc.Url.ContainsKey(DocumentationType.CouncilOfEuropeEquivalences))
            {
                // The key was checked just above, so this lookup finds a URL.
                string linkUrl = productDoc.Url[DocumentationType.CouncilOfEuropeEquivalences];
                linkMyProgression_Cert_Doc.SetStrategy(new Selvivik.Web.WebControls.SelvivikButtonStrategies.ClientHrefStrategy(linkUrl));
                // Opens the document in a new browser window.
                linkMyProgression_Cert_Doc.Attributes["target"] = "_blank";
                linkMyProgression_Cert_Doc.Attributes["rel"] = "pdf";
            } else
            {
                // With no URL for this language, the button is shown but does not navigate.
                linkMyProgression_Cert_Doc.SetStrategy(new Selvivik.Web.WebControls.SelvivikButtonStrategies.DisabledStrategy());
            }

            linkMyProgression_Cert_Doc.StyleMode = Selvivik.Web.WebControls.SelvivikButtonStyle.Legacy;

            // Set to -1 so that the first month in OnLoad brings the row to 0; if there are no
            // weeks, both indices stay -1.
            _lastRowIndex = -1;
            _lastColumnIndex = -1;
        }

        /// <summary>
        /// Styles the 3D pie chart: size, palette, rotation, legend and background. It does not set
        /// data.
        /// </summary>
        private void InitializeChart()
        {
            // At 0 no slice is small enough to be merged into an "Others" category, so each skill
            // keeps its own slice.
            ucPieChart.ChartControl.PieChart3D.OthersCategoryPercent = 0;
            ucPieChart.Width = 250;
            ucPieChart.Height = 280;
            ucPieChart.ChartControl.ColorModel.ModelStyle = ColorModels.CustomLinear;

            // Four custom colors used by the CustomLinear color model, one for each skill mapped
            // by name in OnLoad.
            Color[] chartAreaColors = {
                Color.FromArgb(54, 135, 216),
                Color.FromArgb(255, 175, 36),
                Color.FromArgb(233, 114, 142),
                Color.FromArgb(87, 203, 80)};
            ucPieChart.ChartControl.ColorModel.CustomPalette = chartAreaColors;

            // These transparent settings are replaced by chartBackColor below; the later
            // assignments are the ones in effect.
            ucPieChart.ChartControl.BackColor = Color.Transparent;
            ucPieChart.ChartControl.Legend.BackgroundColor = Color.Transparent;

            // Thickness, tilt and perspective give the pie its 3D look.
            ucPieChart.ChartControl.PieChart3D.PieThickness = 7;
            ucPieChart.ChartControl.Transform3D.XRotation = 40;
            ucPieChart.ChartControl.Transform3D.Perspective = 10;

            // Legend text is 8-point Verdana in a dark purple, with a 19-pixel left margin.
            ucPieChart.ChartControl.Legend.Font = new System.Drawing.Font("Verdana", 8f);
            ucPieChart.ChartControl.Legend.FontColor = System.Drawing.Color.FromArgb(95, 51, 96);
            ucPieChart.ChartControl.Legend.Margins.Left = 19;

            Color chartBackColor = Color.FromArgb(252, 252, 252);
            ucPieChart.ChartControl.BackColor = chartBackColor;
            ucPieChart.ChartControl.Legend.BackgroundColor = chartBackColor;
        }
        #endregion

        #endregion

        #region Event handling

        /// <summary>
        /// Called as the histogram builds its scene graph. It recolors the bar at the newest week's
        /// cell; while both indices are -1, no bar changes.
        /// </summary>
        protected void ChartControl_FillSceneGraph(object sender, FillSceneGraphEventArgs e)
        {
            foreach (Primitive primitive in e.SceneGraph)
            {
                // Only Box primitives with no Path, whose row and column equal the indices saved
                // by OnLoad, are recolored.
                if (primitive is Box && primitive.Path == null && primitive.Row == _lastRowIndex && primitive.Column == _lastColumnIndex)
                {
                    primitive.PE.ElementType = PaintElementType.CustomBrush;
                    // A solid blue brush at alpha 220, so the bar is nearly opaque.
                    primitive.PE.CustomBrush = new System.Drawing.SolidBrush(Color.FromArgb(220, 64, 141, 220));
                }
            }
        }

        /// <summary>
        /// OnLoad event handler
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs before data is bound into the controls.
            base.OnLoad(e);

            // One call returns the start date, all durations and the weekly work used below.
            SynthesisOfConnections learningTimesSynthesis = _bpSynthesis.GetLearningTimesSynthesis(_userId, _disciplineId, _interfaceLanguage);

            // The business layer supplies these values already as text, so nothing is formatted
            // here.
            lblFormationTime_Start_Content.Text = learningTimesSynthesis.StartOfLearning;
            lblFormationTime_Duration_Content.Text = learningTimesSynthesis.LearningDuration.Text;

            lblFormationTime_RptApp_Studying_Content.Text = learningTimesSynthesis.LearningDurationInActivities.Text;
            lblFormationTime_RptApp_Library_Content.Text = learningTimesSynthesis.LearningDurationInLibrary.Text;
            lblFormationTime_RptApp_Other_Content.Text = learningTimesSynthesis.OtherLearningDuration.Text;

            // The list is treated as oldest to newest: its last entry is taken as this week and
            // also sets the last highlighted cell.
            IList<WorkOnWeekInformation> allWeeksWork = learningTimesSynthesis.WeeklyWork;
            string duration = null;
            if (allWeeksWork.Count > 0)
            {
                // Duration of the newest week, for example "2 h 15".
                duration = allWeeksWork[allWeeksWork.Count - 1].Duration.Text;
            }
            else
            {
                // With no weeks, the summary shows zero minutes through the localized minutes
                // format.
                duration = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TIME_MINUTS"), 0);
            }

            // The week's duration is inserted into the localized "your work this week" sentence.
            lblFormationTime_RptMon_Summary.Text = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                LocalizationUtility.GetResourceString("STR_GLOBAL_SYNTHESIS_YOUR_WORK_THIS_WEEK"),
                duration);

            // Diagramme
            var chartData = new System.Collections.ObjectModel.Collection<HistogramDataItem>();
            // Holds the month now being filled; it is added to chartData when the month changes
            // and once more after the loop.
            HistogramDataItem currentItem = null;

            // Starts empty, so the first week with a non-empty Month always opens a new group.
            string currentMonth = string.Empty;
            int weekInMonth = 0;

            // Weeks are grouped by runs of equal Month values: a month name that comes back after
            // a different one starts a new row.
            foreach (WorkOnWeekInformation weekWork in allWeeksWork)
            {
                TimeSpan timeSpan = weekWork.Duration.Value;
                // The whole minutes of the span: 1h30 gives 90, a 25-hour span 1500.
                double value = (float)((int)timeSpan.TotalHours * 60) + (float)timeSpan.Minutes;

                // On a month change the previous month is flushed, the week counter restarts at 1
                // and the row index moves forward.
                if (weekWork.Month != currentMonth)
                {
                    if (currentItem != null)
                    {
                        // A new item with the same field values is added before currentItem is
                        // cleared.
                        chartData.Add(new HistogramDataItem() { Month = currentItem.Month, FirstWeek = currentItem.FirstWeek, SecondWeek = currentItem.SecondWeek, ThirdWeek = currentItem.ThirdWeek, FourthWeek = currentItem.FourthWeek, FifthWeek = currentItem.FifthWeek });
                        currentItem = null;
                    }

                    currentMonth = weekWork.Month;
                    weekInMonth = 1;
                    _lastRowIndex++;
                }

                if (currentItem == null)
                {
                    currentItem = new HistogramDataItem();
                    currentItem.Month = weekWork.Month;

                }

                // Week numbers come from position within the run and are written back onto
                // weekWork, for example 1, 2, 3 for three March weeks.
                weekWork.WeekNumber = weekInMonth++;

                // Only weeks 1 to 5 fill a slot; a sixth week in the same run is stored nowhere.
                if (weekWork.WeekNumber == 1)
                {
                    currentItem.FirstWeek = value;

                }
                else if (weekWork.WeekNumber == 2)
                {
                    currentItem.SecondWeek = value;

                }
                else if (weekWork.WeekNumber == 3)
                {
                    currentItem.ThirdWeek = value;

                }
                else if (weekWork.WeekNumber == 4)
                {
                    currentItem.FourthWeek = value;

                }
                else if (weekWork.WeekNumber == 5)
                {
                    currentItem.FifthWeek = value;
                }

                // The column follows the week number even when no slot was filled, so a sixth week
                // gives 5.
                _lastColumnIndex = weekWork.WeekNumber - 1;
            }

            // The loop flushes only on a month change, so the last month is added here.
            if (currentItem != null)
            {
                chartData.Add(currentItem);
            }

            // The histogram gets no tooltip object, unlike the pie chart.
            ucHistogram.SetChartData(chartData, null);

            string skillString;

            // Skills worked
            IList<SynthesisOfSkill> skillsWork = _bpSynthesis.GetSkillsWork(_userId, _disciplineId, _interfaceLanguage);
            // Slice values and, keyed by the same display name, the text of correct answers for
            // the tooltip.
            var dataItems = new System.Collections.ObjectModel.Collection<PieChartDataItem>();
            // Dictionary.Add throws ArgumentException if two skills map to the same display name.
            var skillsCorrections = new Dictionary<string, string>();

            foreach (SynthesisOfSkill skillData in skillsWork)
            {
                skillString = string.Empty;
                // The four known skills use localized names; any other value shows its enum name.
                switch (skillData.Skill)
                {
                    case Skills.OralExpression:
                        skillString = LocalizationUtility.GetResourceString("STR_SKILLS_ORAL_EXPRESSION");
                        break;

                    case Skills.OralComprehension:
                        skillString = LocalizationUtility.GetResourceString("STR_SKILLS_ORAL_COMPREHENSION");
                        break;

                    case Skills.WrittenExpression:
                        skillString = LocalizationUtility.GetResourceString("STR_SKILLS_WRITTEN_EXPRESSION");
                        break;

                    case Skills.WrittenComprehension:
                        skillString = LocalizationUtility.GetResourceString("STR_SKILLS_WRITTEN_COMPREHENSION");
                        break;

                    default:
                        skillString = skillData.Skill.ToString();
                        break;
                }

                // Done.Value is multiplied by 100, so 0.25 becomes a slice value of 25.
                dataItems.Add(new PieChartDataItem()
                {
                    Name = skillString,
                    Value = skillData.Done.Value * 100,
                });

                skillsCorrections.Add(skillString, skillData.Correct.Text);
            }

            // The tooltip receives the corrections map so it can show each slice's correct-answer
            // text.
            ucPieChart.SetChartData(dataItems, new CompetencesPieChartTooltip(skillsCorrections));

            // This flag becomes true as soon as one slice is above
            // Double.Epsilon. The title and chart are hidden when every value is zero or negative,
            // or when there are no skills at all.
            var hasPositiveValue = false;
            foreach (var dataItem in dataItems)
            {
                if (dataItem.Value > Double.Epsilon)
                {
                    hasPositiveValue = true;
                    break;
                }
            }
            if (!hasPositiveValue)
            {
                lblMyWork_Competences_Title.Visible = false;
                ucPieChart.Visible = false;
            }

            // Levels worked
            IList<Level> workedLevels = _bpSynthesis.GetWorkedLevels(_userId, _disciplineId, _interfaceLanguage);
            // Builds an HTML list with the list01 class; with no levels it is still an empty ul
            // element.
            StringBuilder workedLevelsList = new StringBuilder();
            workedLevelsList.Append("<ul class=\"list01\">");
            foreach (Level level in workedLevels)
            {
                workedLevelsList.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "<li>{0}</li>", level.Name);
            }

            workedLevelsList.Append("</ul>");

            // Level names are placed into the literal as they are, inside li elements.
            lblMyWork_Levels_Content.Text = workedLevelsList.ToString();
            lblMyWork_Levels_Title.Text = LocalizationUtility.GetResourceString("STR_SYNTHESIS_LEVELS_WORKED");

            // Progression
            TestsSynthesis tests = _bpPupils.GetLevelTestsResults(_userId, _disciplineId, _translationLanguage);

            // Treated as newest first: index 0 is the latest test and the last index is the first
            // test taken.
            IList<TestResult> lvlTests = tests.LevelTests;

            // First and last control test
            if (lvlTests.Count > 0)
            {
                // With three tests the first is at index 2 and the latest at index 0.
                TestResult firstTest = lvlTests[lvlTests.Count - 1];
                lblMyProgression_ContCtrl_First_Note.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TEST_RESULT_NUMBER"), firstTest.Score);
                lblMyProgression_ContCtrl_First_Time.Text = DateTimeStringGenerator.Generate(firstTest.Date);

                // With a single test only the first test is shown; the last-test labels stay empty
                // and the hint stays a non-breaking space.
                if (lvlTests.Count > 1)
                {
                    TestResult latestTest = lvlTests[0];
                    lblMyProgression_ContCtrl_Last_Note.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TEST_RESULT_NUMBER"), latestTest.Score);
                    lblMyProgression_ContCtrl_Last_Time.Text = DateTimeStringGenerator.Generate(latestTest.Date);

                    // Encouragement text from the business layer replaces the placeholder.
                    lblMyProgression_ContCtrl_Hint.Text = tests.WordsOfEncouragement;
                }
            }
            else
            {
                // Hide "Control Tests" section
                pnlMyProgression_ContCtrl.Visible = false;
            }

            // Latest Proficiency test
            if (tests.LatestProficiencyTest != null)
            {
                // Score and date of the latest proficiency test; the date uses the same long date
                // format as the page header.
                lblMyProgression_Cert_Note_Note.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_CERTIFICATION_SCORE"), tests.LatestProficiencyTest.Score);
                lblMyProgression_Cert_Note_Time.Text = DateTimeStringGenerator.Generate(tests.LatestProficiencyTest.Date);
            }
            else
            {
                // Hide "Certification Tests" section
                pnlMyProgression_Cert.Visible = false;
            }

            // Hide global progression section if no data at all
            if (!pnlMyProgression_ContCtrl.Visible && !pnlMyProgression_Cert.Visible)
            {
                // Both inner panels were hidden for lack of data, so the whole progression part is
                // hidden as well.
                pnlMyProgression.Visible = false;
            }
        }

        #endregion
    }
}
