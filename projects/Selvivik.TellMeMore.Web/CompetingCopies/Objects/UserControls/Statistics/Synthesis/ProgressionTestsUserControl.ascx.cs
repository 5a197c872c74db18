/*
 * A web user control that shows a learner's progression tests for one synthesis area. It
 * configures an embedded test launcher, lists earlier results in a repeater and, when needed,
 * shows a current result text with a hash mark. OnInit drives the flow and calls InitTest before
 * InitTestResults, because the area text that InitTest stores is later passed to GetHashMark.
 * SynthesisArea must be set before initialisation, since every step reads it. Results are ordered
 * by a seconds-based key from HashMarkCheck, and rptNotes_ItemDataBound hides each row that is not
 * an online result with a non-negative synthesis variable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvivik.DynamicWebResources.Caching;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using Selvivik.DynamicWebResources;
using System.Drawing.Text;
using System.Drawing.Imaging;
using Selvivik.TellMeMore.ValmebexEngine.Bases.BaseSessions;
using Selvivik.TellMeMore.PortableTypes.Structures.Learning.SynthesisAspectTest;
using Selvivik.TellMeMore.PortableTypes.Structures.Learning.DynamicTest;

using Selvivik.DynamicWebResources.HttpHandlers;
using System.Web.UI;
using Selvivik.TellMeMore.ValmebexEngine.Bases.BaseStructures.Languages;
using VirtualInstructor.Behaviour;
using Selvivik.TellMeMore.Web.Utilities.ResultsPage.RecommendedScore;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    public partial class ProgressionTestsUserControl : Selvivik.TellMeMore.ValmebexLibrary.ValmebexControl
    {
        #region Fields
        /// <summary>
        /// Stays null unless InitTestResults sees a postback carrying a non-empty __EVENTARGUMENT,
        /// and only the Yes value forces the current result panel to appear.
        /// </summary>
        private ShowTestResult _showTestResult = null;
        private SynthesisType _synthesisArea = SynthesisType.Vocabulary;
        /// <summary>
        /// InitTest fills this with localised area text, and InitTestResults passes it to
        /// GetHashMark; it is empty until InitTest runs.
        /// </summary>
        private string _synthesisAreaTestText = "";
		private string _synthesisAreaLevel = "";
        #endregion
        #region PROPERTIES
        public SynthesisType SynthesisArea
        {
            set { _synthesisArea = value; }
            get { return _synthesisArea; }
        }
        public string SynthesisAreaLevel
        {
            get { return _synthesisAreaLevel; }
            set { _synthesisAreaLevel = value; }
        }

        public string SynthesisAreaTestText
        {
            set { _synthesisAreaTestText = value; }
            get { return _synthesisAreaTestText; }
        }

        #endregion
        #region METHODS
        #region Local
        private void InitTest()
        {
            // Both abbreviations are lowercased, so the text lookup and the launcher always
            // receive lowercase codes.
            string langName = Profile.LearningLanguageParams.AbbreviatedName.ToLower();
            string uiLangName = Profile.UILanguageParams.AbbreviatedName.ToLower();

            SynthesisAreaTestText = Utils.Utils.GetSynthesisAreaText(SynthesisArea, true, langName, uiLangName);

            string testPath = Utils.Utils.GetSynthesisTestPath(SynthesisArea);
            // A null or empty path leaves the launcher's existing path in place.
            if (!string.IsNullOrEmpty(testPath))
                testLauncher.LaunchTestPath = testPath;
            
            testLauncher.LanguageAbbreviatedName = Profile.LearningLanguageParams.AbbreviatedName.ToLower();
            testLauncher.UserSessionAccountGUID = ApplicationInstance.ApplicationSessionHandler.Session.AccountGuid;
            // Only Vocabulary and Grammar tests are launched at the learner's active level; other
            // areas leave LaunchLevel unchanged.
            if(SynthesisArea== SynthesisType.Vocabulary || SynthesisArea == SynthesisType.Grammar)
            {

                testLauncher.LaunchLevel = ApplicationInstance.ApplicationSessionHandler.Session.ActiveLanguageParams.LearningLevel;
            }

        }

        private void InitTestResults()
        {
            // A postback with any event argument is treated as a test just run, so the current
            // result is shown even when earlier results exist.
            if (Page.IsPostBack && !string.IsNullOrEmpty(Request.Form["__EVENTARGUMENT"]))
            {
                _showTestResult = ShowTestResult.Yes;
            }

            BaseTestResults[] tr = ApplicationInstance.ApplicationSessionHandler.TestProvider.GetSynthesisTestResults(SynthesisArea);

            // Keyed by seconds since the reference date, so Values come out oldest first.
            // SortedList.Add throws ArgumentException if two results fall in the same second.
            SortedList<int, BaseTestResults> sortedList = new SortedList<int, BaseTestResults>();

            if (tr != null)
            {
                foreach (BaseTestResults trItem in tr)
                {
                    // Null entries and results of other types are skipped and never listed.
                    if (trItem != null && trItem is ValmebexCeydEngine.Tests.BaseTestResults)
                    {
                        sortedList.Add(HashMarkCheck(((ValmebexCeydEngine.Tests.BaseTestResults)trItem).ResultsDateTime), trItem);
                    }
                }

                // When tr is null, the repeater keeps whatever data source it already had.
                rptNotes.DataSource = sortedList.Values;
            }

            // The result panel appears either after a launch postback or when there is nothing to
            // list.
            if ((_showTestResult == ShowTestResult.Yes) ||
                (sortedList.Count == 0)) //Si no hay todavía tests hechos
            {
                ShowTestResultClass testResult = new ShowTestResultClass();
                // Day, month and year are joined with slashes and are not zero-padded.
                testResult.ResultsDate = "" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;

                if ((tr == null) ||
                    (sortedList.Count == 0))
                {
                    // With no results, the percentage placeholder is filled with 0.
                    testResult.ResultsText = ApplicationSessionHandler.StringFormatter.StringFormat("SYNTHESIS_INITIAL_ASSESSMENT_PERCENTAGE").Replace("{0}","0");
                }
                else
                {
                    // Only the first element is read, and the cast needs the array itself to be of
                    // type SynthesisInitialTestResult.
                    SynthesisInitialTestResult[] synthesisInitialTRs = (SynthesisInitialTestResult[])tr;
                    if (synthesisInitialTRs[0] != null)
                    {
                        string str = ApplicationSessionHandler.StringFormatter.StringFormat("SYNTHESIS_INITIAL_ASSESSMENT_PERCENTAGE");
                        ProgressionTestInput input = new ProgressionTestInput();
                        input.TestPercentage = (float)synthesisInitialTRs[0].PercentileRank;
                        // ObtainProgTestResult bands the synthesis variable into -1, 0 or 1 before
                        // the message lookup.
                        input.TestResult = ObtainProgTestResult(synthesisInitialTRs[0].SynthesisVariable);
                        str = str.Replace("{0}", input.TestPercentage.ToString());

                        ProgressionTestOutput output = Utils.Utils.GetMessageBasedOnValues(input, ApplicationSessionHandler.StringFormatter);
                        // An empty final message leaves only the percentage line; otherwise the
                        // message comes first, then a blank line, then the percentage.
                        if (output.FinalMessage.Length == 0)
                        {
                            testResult.ResultsText = str;
                        }
                        else
                        {
                            //Show a message and the percentage
                            testResult.ResultsText = output.FinalMessage + Environment.NewLine + Environment.NewLine + str;
                        }
                    }
                }

                // Recuperación del hashmark de preproduction
                HashMarkRequestResult result = ApplicationSessionHandler.ApplicationWebSessionHandler.GetHashMark(SynthesisArea.ToString(), this.SynthesisAreaTestText, this.SynthesisArea);
                testResult.HashMark = result.HashMark;

                // The data source is set only in this branch; otherwise the DataBind below runs on
                // TestResultDataItem's existing source.
                TestResultDataItem.DataSource = new object[] { testResult };
            }

            rptNotes.DataBind();
            TestResultDataItem.DataBind();
        }
        #endregion
        #region Utils        
        /// <summary>
        /// Cacula cuanta del test y firma.
        /// ¡ ATENCIÓN !   No poner los dos cálculos en el método GetHashmarkFromScore.
        /// (El resultado siempre será cálculo de cuantas).
        /// </summary>
        public bool KeyTest(bool calculeToken)
        {
			// The int cast truncates the score toward zero, so 72.9 becomes 72, and the score is
			// paired with the student's learning language signature. calculeToken is passed
			// through unchanged.
			double score = ApplicationInstance.ApplicationSessionHandler.Session.Student.ProgressionTest.Pronunciation;
			var preTestResult = new PlacementTestResult { PlacementValue = (int)score, TmmInitialSignature = ApplicationInstance.ApplicationSessionHandler.Session.Student.LearningLanguageParams.Signature };
			return HashmarkForProduction.GetHashmarkFromScore(calculeToken, preTestResult, ApplicationInstance.ApplicationSessionHandler.Session.Student);
        }

        /// <summary>
        /// Turns a timestamp into whole seconds since the reference date and drops milliseconds.
        /// For example, one day, two hours and five seconds later gives 86400 + 7200 + 5 = 93605.
        /// Earlier timestamps give negative values, and the int result overflows about 68 years
        /// after the reference.
        /// </summary>
        private int HashMarkCheck(DateTime hashMarkCheck)
        {
            DateTime hashMarkCheckRef = new DateTime(2000, 1, 1);

            TimeSpan diferenciaFechas = hashMarkCheck - hashMarkCheckRef;
            return diferenciaFechas.Days * 24 * 3600 + diferenciaFechas.Hours * 3600 + diferenciaFechas.Minutes * 60 + diferenciaFechas.Seconds;
        }

        private int ObtainProgTestResult(double synthVariable)
        {
            // The comparisons are strict: above 7 gives 1 and below -7 gives -1. Anything from -7
            // to 7 inclusive gives 0, so 7 gives 0 while 7.5 gives 1.
            return (synthVariable > 7) ? 1 : ((synthVariable < -7) ? -1 : 0);
        }

        #endregion
        #endregion
        #region EVENTS
        protected override void OnInit(EventArgs e)
        {
            // Registers the control so that it takes part in postback data handling.
            this.Page.RegisterRequiresPostBack(this);

            InitTest();

            InitTestResults();
            
			// The switch below always replaces this initial value.
			string id = "PRONUNCIATION_PRETEST";


            // Taken from the active language's signature and set after InitTest has configured the
            // launcher.
            this.testLauncher.PreTestCheckSignature = ApplicationInstance.ApplicationSessionHandler.Session.ActiveLanguageParams.Signature;




            switch (SynthesisArea) {
                case SynthesisType.Vocabulary:
                    id = "VOCABULARY_PRETEST";
                    break;
                case SynthesisType.Grammar:
                    id = "GRAMMAR_PRETEST";
                    break;
                case SynthesisType.Reading:
                    id = "READING_PRETEST";
                    break;
                case SynthesisType.Listening:
                    id = "LISTENING_PRETEST";
                    break;
                case SynthesisType.Writing:
                    id = "WRITING_PRETEST";
                    break;
                case SynthesisType.Pronunciation:
                    id = "PRONUNCIATION_PRETEST";
                    break;
                default:
                    // An unlisted area yields the bare key "session@" for the learning label.
                    id = "";
                    break;
            }

			// The results label always uses the shared base title resource, whatever the area.
			string resourcebase = "session@libraryBaseTitle";
			string resource = "session@" + id;
			Label_Learning.ForResourceTextReference = resource;
			Label_Results.ForResourceTextReference = resourcebase;
        }
        
        protected override void EventOnPreRender(object sender, EventArgs e)
        {
            string uiLangName = ApplicationSessionHandler.Session.Student.UILanguageParams.AbbreviatedName.ToLower();

                       
            // The ToLower above makes this match any casing of the abbreviation.
            if (uiLangName.Equals("fra"))   
            {
                // Clears the launch button's CSS class for this UI language only; other languages
                // keep theirs.
                btnLaunchTest.CssClass = "";
            }           


        }

        protected override void ExecuteOnClientClick()
        {
            // Builds the client call SetScoreFromTmmBrowser('') with an empty string argument.
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
            sb2.Append("SetScoreFromTmmBrowser");
            sb2.Append('(');
            sb2.Append("'");
            sb2.Append("'");
            sb2.Append(")");

            this.btnLaunchTest.OnClientClick = sb2.ToString();

            // Makes the launch button the default action when the form posts back.
            this.btnLaunchTest.RenderAsDefaultActionForPostBack = true;
        }
        #region FHM
        protected void rptNotes_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // The header labels come from the COMMON_MARKS and COMMON_DATE resource keys, and
            // HtmlEncode is applied to the key names, not to the looked-up text.
            if (e.Item.ItemType == ListItemType.Header)
            {
                ((Label)e.Item.FindControl("lblNotes_HeaderTemplate_Note")).Text = ApplicationSessionHandler.StringFormatter.StringFormat(System.Web.HttpUtility.HtmlEncode("COMMON_MARKS"));
                ((Label)e.Item.FindControl("lblNotes_HeaderTemplate_Date")).Text = ApplicationSessionHandler.StringFormatter.StringFormat(System.Web.HttpUtility.HtmlEncode("COMMON_DATE"));
            }
            else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                BaseTestResults tr = (BaseTestResults)e.Item.DataItem;
                // The percentage becomes a mark, which is formatted to two digits, so mark 5 looks
                // up the key COMMON_MARK05.
                int mark = Selvivik.TellMeMore.Common.GetMarkFromPercentageScore.GetMark(tr.ResultsLevelPercentage);
                ((Label)e.Item.FindControl("lblNotes_ItemTemplate_Note")).Text = ApplicationSessionHandler.StringFormatter.StringFormat("COMMON_MARK" + String.Format("{0:00}", mark));
                ((Label)e.Item.FindControl("lblNotes_ItemTemplate_Date")).Text = tr.ResultsDateTime.ToShortDateString();
              
                // Text is set on every row, but only online results whose synthesis variable is
                // zero or more stay visible and get the green arrow; every other row is hidden.
                if (tr is ValmebexCeydEngine.Tests.OnLineTestResult)
                {
                    if (((ValmebexCeydEngine.Tests.OnLineTestResult)tr).TestResult.SynthesisVariable >= 0)
                    {
                        e.Item.Visible = true;
                        ((Literal)e.Item.FindControl("literalNotes_ItemTemplate_ArrowImage")).Text = "<img src='" + ApplicationInstance.ApplicationSessionHandler.ApplicationWebSessionHandler.GetExternalResourcesPath() + "/Buttons/common/Green_Arrow_17x17.gif'>";
                    }
                    else
                    {
                        e.Item.Visible = false;
                    }
                    
                }
                else
                {
                    e.Item.Visible = false;
                }
            }

        }
        #endregion
        #endregion        
        
    }

}
