/*
 * Shows the certification test page: descriptive texts, a link to the equivalences document and
 * two result slots. During initialisation the user, discipline and language are resolved and the
 * static content is set. On load, a score posted back to this control is saved first, and then the
 * stored proficiency results are read to set both slots. Saving before reading lets a result
 * posted on this request already appear. The child result controls reach the launcher through the
 * TestLauncher property.
 */
using System;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    public partial class CertificationTestsUserControl : Common.UserControl
    {
        private const string URL_FORMAT = "{0}://{1}:{2}{3}";

        /// <summary>
        /// Builds an absolute address from the current request's scheme, host and port and the
        /// resolved path for the proficiency test.
        /// </summary>
        protected string TestUrl 
        { 
            get 
            {
                string testUrl = string.Format(CultureInfo.InvariantCulture, URL_FORMAT, Request.Url.Scheme,
                    Request.Url.Host, Request.Url.Port, Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(Common.SpecificUrlType.ProficiencyTest)));
                return testUrl;
            }
        }

        protected string ScoreUrl 
        { 
            get 
            {
                string scoreUrl = string.Format(CultureInfo.InvariantCulture, URL_FORMAT, Request.Url.Scheme,
                    Request.Url.Host, Request.Url.Port, Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(Common.SpecificUrlType.ProficiencyTestResult)));
                return scoreUrl;
            }
        }

        /// <summary>
        /// Set during initialisation and used by OnLoad to read the stored results.
        /// </summary>
        protected BpPupils _bpPupils;
        protected SelvivikId _userId;
        protected SelvivikId _disciplineId;
        protected string _interfaceLanguage;

        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            _userId = new SelvivikId(UserContext.UserId);
            _disciplineId = new SelvivikId(UserSession.GetSession(SessionType.Discipline));
            // The current culture name is passed on as the language both for the product
            // documentation and for the test results.
            _interfaceLanguage = CultureInfo.CurrentCulture.ToString();

            lblTitle.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_SCREEN_TITLE");
            lblSubTitle.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_DESCRIPTION_TITLE");
            lblExplanation.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_DESCRIPTION_TEXT");

            buttonDocumentLink.Text = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_UE_LEVELS_EQUIVALENCES_PDF_ACCESS"), "475");

            ProductDocumentation productDocumentation = BpProduct.Instance.GetProductDocumentation(_interfaceLanguage);
            // If no equivalences document exists for this language, the link button gets the
            // disabled strategy instead of a link.
            if (productDocumentation.Url.ContainsKey(DocumentationType.CouncilOfEuropeEquivalences))
            {
                string cefUrl = productDocumentation.Url[DocumentationType.CouncilOfEuropeEquivalences];
                buttonDocumentLink.SetStrategy(new ClientHrefStrategy(cefUrl));

                buttonDocumentLink.Attributes["target"] = "_blank";
                buttonDocumentLink.Attributes["rel"] = "pdf";
            }
            else
            {
                buttonDocumentLink.SetStrategy(new DisabledStrategy());
            }
            buttonDocumentLink.StyleMode = Selvivik.Web.WebControls.SelvivikButtonStyle.link;

            // Titles are set here, before OnLoad sets each slot's status and score.
            ucTestResultOne.SetTitle(LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_FIRST_TEST"));
            ucTestResultTwo.SetTitle(LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEST_SECOND_TEST"));            

            _bpPupils = BpPupils.Instance;
        }

        /// <summary>
        /// Saves a score only on a postback whose event target is this control itself.
        /// </summary>
        private void SaveTestResult()
        {
            if (!IsPostBack)
                return;

            string eventTarget = Request.Params["__EVENTTARGET"];
            if (eventTarget != UniqueID)
                return;

            // The argument is read as "actual/full". For example "42.5/50" gives 42.5 and 50,
            // parsed with the invariant culture so the decimal point is always ".". Parts after
            // the second are ignored.
            string eventArgument = Request.Params["__EVENTARGUMENT"];

            if (string.IsNullOrEmpty(eventArgument))
                return;

            string[] scores = eventArgument.Split('/');
            if (scores == null || scores.Length < 2)
                return;

            // If either part is not a valid number, the FormatException is swallowed and nothing
            // is saved.
            try
            {
                float actualScore = float.Parse(scores[0], CultureInfo.InvariantCulture);
                float fullScore = float.Parse(scores[1], CultureInfo.InvariantCulture);

                BpPupils.Instance.AddTestResult(_userId, _disciplineId, actualScore, fullScore, Types.TestType.ProficiencyTest);
            }
            catch (FormatException)
            {
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SaveTestResult();

            // Read after SaveTestResult, so a result saved on this request is included.
            TestsSynthesis synthesis = _bpPupils.GetLevelTestsResults(_userId, _disciplineId, _interfaceLanguage);

            var results = synthesis.ProficiencyTests;
            // No results leaves the first slot open to take and the second disabled. One result
            // shows its score in slot one and opens slot two.
            if (results.Count == 0)
            {
                ucTestResultOne.SetStatus(TestResultStatus.TestToPass);
                ucTestResultTwo.SetStatus(TestResultStatus.Disabled);
            }
            else if (results.Count == 1)
            {
                var test = results[0];

                ucTestResultOne.SetStatus(TestResultStatus.ShowScore);
                ucTestResultOne.SetScore(new TestScore { ActualScore = test.Score, FullScore = test.MaxScore, PassDate = test.Date });

                ucTestResultTwo.SetStatus(TestResultStatus.TestToPass);
            }
            else if (results.Count >= 2)
            {
                // With two or more results, index 1 fills the first slot and index 0 the second,
                // and any further entries are not shown.
                var firstTest = results[1];
                var secondTest = results[0];

                ucTestResultOne.SetStatus(TestResultStatus.ShowScore);
                ucTestResultOne.SetScore(new TestScore { ActualScore = firstTest.Score, FullScore = firstTest.MaxScore, PassDate = firstTest.Date });

                ucTestResultTwo.SetStatus(TestResultStatus.ShowScore);
                ucTestResultTwo.SetScore(new TestScore { ActualScore = secondTest.Score, FullScore = secondTest.MaxScore, PassDate = secondTest.Date });
            }
        }

        /// <summary>
        /// Lets child result controls register their launch buttons with this control's launcher.
        /// </summary>
        public WebControls.Learning.TestLauncher TestLauncher
        {
            get
            {
                return testLauncher;
            }
        }
    }
}
