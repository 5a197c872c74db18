/*
 * Displays one certification test slot: a title, a launch button, and either a pass message or a
 * score with its date. SetStatus switches between the disabled, to-pass and show-score layouts,
 * and SetScore fills in the score texts.
 */
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;
using System.Globalization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    public partial class CertificationTestResultUserControl : Common.UserControl
    {
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            btnLaunchTest.Text = LocalizationUtility.GetResourceString("STR_LAUNCH_CERTIFICATION_TEST");
            btnLaunchTest.Attributes["class"] = "button";

            // The launch button is registered with the test launcher only when the direct parent
            // is a CertificationTestsUserControl; otherwise it stays unregistered.
            var testLauncher = Parent as CertificationTestsUserControl;

            if (null != testLauncher)
            {
                testLauncher.TestLauncher.RegisterCertificationTestButton(btnLaunchTest, new SelvivikId(UserSession.GetSession(SessionType.Discipline)), CultureInfo.CurrentCulture.ToString());
            }

            lblNoteObtained.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_SCORE_LABEL");

            lblPassTest.Text = LocalizationUtility.GetResourceString("STR_CERTIFICATION_SCORE_NA");
        }

        public void SetTitle(string title)
        {
            lblTitle.Text = title;
        }

        public void SetScore(TestScore score)
        {
            // Only ActualScore is placed into the localized score format; FullScore is not read
            // here.
            lblScore.Text = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_CERTIFICATION_SCORE"), score.ActualScore);

            lblPassDate.Text = DateTimeStringGenerator.Generate(score.PassDate);
        }

        public void SetStatus(TestResultStatus status)
        {
            // Any status other than the three listed falls back to the disabled layout.
            switch (status)
            {
                case TestResultStatus.Disabled:
                    SetDisabled();
                    break;
                case TestResultStatus.TestToPass:
                    SetTestToPass();
                    break;
                case TestResultStatus.ShowScore:
                    SetShowScore();
                    break;
                default:
                    SetDisabled();
                    break;
            }
        }

        /// <summary>
        /// Disables the panel, resets the button text and gives it the disabled strategy and the
        /// static style. The pass message is shown and the score is hidden.
        /// </summary>
        void SetDisabled()
        {
            pnlMain.Enabled = false;

            ddDate.Visible = false;

            btnLaunchTest.Text = LocalizationUtility.GetResourceString("STR_LAUNCH_CERTIFICATION_TEST");
            btnLaunchTest.SetStrategy(new DisabledStrategy());
            btnLaunchTest.Attributes["class"] = "staticButton";

            lblScore.Visible = false;
            lblPassTest.Visible = true;
        }

        void SetTestToPass()
        {
            pnlMain.Enabled = true;

            ddButton.Visible = true;
            ddDate.Visible = false;

            lblPassTest.Visible = true;
            lblScore.Visible = false;
        }

        /// <summary>
        /// Shows the date and score in place of the button and the pass message.
        /// </summary>
        void SetShowScore()
        {
            pnlMain.Enabled = true;

            ddButton.Visible = false;
            ddDate.Visible = true;

            lblPassTest.Visible = false;
            lblScore.Visible = true;
        }

        /// <summary>
        /// Depends on pnlMain.Enabled, so it reflects the layout only after SetStatus has been
        /// called.
        /// </summary>
        public string TdCssClass 
        {
            get 
            {
                return pnlMain.Enabled ? "selected" : "disable";            
            }
        }
    }
}
