using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The client scripts of the activities, behind the licence gate (ActivatedPupil), through the hosted site.
    /// </summary>
    public class ActivityScriptsTests
    {
        private readonly SiteClient _client = new SiteClient();

        public ActivityScriptsTests()
        {
            ActivatedPupil.Ensure();
        }

        /// <summary>
        /// A cell opened from the training page (the sequence's openCell postback) gives an activity page that creates
        /// the behaviour of its activity extender and its sub-activity, and loads the script of every client type it
        /// creates (the controls' embedded scripts through ScriptResource.axd).
        /// </summary>
        [Fact]
        public void ActivityPageLoadsTheScriptsOfTheClientTypesItCreates()
        {
            const string training = "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001";
            _client.LogOnToHome().Close();
            string sequence = SiteClient.Read(_client.Send(training));
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(sequence, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            // the link of the sample's medium word association cell
            string page = SiteClient.Read(_client.Send(training, "__EVENTTARGET=" + Uri.EscapeDataString("ctl00$c$t$ctl00")
                + "&__EVENTARGUMENT=" + Uri.EscapeDataString("openCell|SEQ0001%7cCELL0017")
                + "&__VIEWSTATE=" + field("__VIEWSTATE") + "&__hdnPageId=" + field("__hdnPageId")));
            Assert.Contains("$create(Selvivik.Web.WebControls.ActivityBehaviorBase,", page);
            Assert.Contains("$create(Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity,", page);
            StringBuilder scripts = new StringBuilder();
            foreach (Match src in Regex.Matches(page, "src=\"([^\"]*ScriptResource\\.axd[^\"]*)\""))
            {
                HttpWebResponse response = _client.Send(HttpUtility.HtmlDecode(src.Groups[1].Value));
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                scripts.Append(SiteClient.Read(response));
            }
            foreach (Match type in Regex.Matches(page, @"\$create\(([\w.]+),"))
            {
                Assert.Contains("registerClass('" + type.Groups[1].Value + "'", scripts.ToString());
            }
        }
    }
}
