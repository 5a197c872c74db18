using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Requests the pages through the hosted site (SiteClient). The sample pupil is the local pupil "sample-pupil" (no
    /// password) that run-site.sh creates as the code creates it. No licence key is stored.
    /// </summary>
    public class SiteTests
    {
        private const string Form = SiteClient.Form;
        private static readonly Uri Site = SiteClient.Site;
        private readonly SiteClient _client = new SiteClient();

        public SiteTests()
        {
            // The gate as the start script leaves it, even after the guided-path tests wrote an activation's state.
            ActivatedPupil.Remove();
        }

        private HttpWebResponse Send(string path, string form = null, string referrer = null)
        {
            return _client.Send(path, form, referrer);
        }

        private static string Read(HttpWebResponse response)
        {
            return SiteClient.Read(response);
        }

        [Fact]
        public void PupilLogsOnAndReachesHisHomePage()
        {
            HttpWebResponse response = _client.LogOnToHome();
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("/TellMeMore/TellMeMore/Learning/Default.aspx", response.ResponseUri.AbsolutePath);
            // The home page of a pupil with no activated level: the level activation choice (licence gate).
            string home = Read(response);
            Assert.Contains("lbnDisconnect", home);
            Assert.Contains("btnGoLevelList", home);
            Assert.DoesNotContain("#EMPTY_", home);
            // Its postbacks reach their controls: the placement test button has the level test launched.
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(home, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            Assert.Contains("LaunchTestUrlForTmmBrowser", Read(Send("TellMeMore/Learning/Default.aspx?type=01",
                "__EVENTTARGET=ctl00%24c%24d%24ctl00%24btnLaunchTest&__VIEWSTATE=" + field("__VIEWSTATE") + "&__hdnPageId=" + field("__hdnPageId"))));
        }

        /// <summary>
        /// Two pupils log on at once, then ask for their home page at the same time: the role provider, one for the
        /// whole site, keeps the roles of each request apart (they were once joined: HTTP 500 in RolePrincipal.GetRoles).
        /// </summary>
        [Fact]
        public void TwoPupilsLoggedOnAtOnceGetTheirPages()
        {
            SiteClient[] pupils = { new SiteClient(), new SiteClient() };
            HttpStatusCode[] codes = new HttpStatusCode[6];
            foreach (int from in new[] { 0, pupils.Length })
            {
                System.Threading.Tasks.Parallel.For(from, from == 0 ? pupils.Length : codes.Length, i =>
                {
                    using (HttpWebResponse response = from == 0 ? pupils[i].LogOnToHome() : pupils[i % 2].Send("TellMeMore/Learning/Default.aspx?type=02"))
                    {
                        codes[i] = response.StatusCode;
                    }
                });
            }
            Assert.All(codes, code => Assert.Equal(HttpStatusCode.OK, code));
        }

        /// <summary>
        /// A pupil who switches to the special language L00 (the texts' keys instead of the texts) switches it for his own
        /// session only: another pupil's pages keep their texts.
        /// </summary>
        [Fact]
        public void SpecialLanguageOfOnePupilLeavesTheTextsOfAnother()
        {
            SiteClient other = new SiteClient();
            other.LogOnToHome().Close();
            string home = Read(_client.LogOnToHome());
            Func<string, string> switchTo = culture => "__EVENTTARGET=&__EVENTARGUMENT=LANGUAGE_SWITCHER_" + culture + "&__VIEWSTATE="
                + Uri.EscapeDataString(Regex.Match(home, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value);
            try
            {
                Send("TellMeMore/Learning/Default.aspx", switchTo("L00")).Close();
                Assert.DoesNotMatch("#[a-z]{2}-[A-Z]{2}_STR_", Read(other.Send("TellMeMore/Learning/Default.aspx")));
            }
            finally
            {
                Send("TellMeMore/Learning/Default.aspx", switchTo("en-GB")).Close();
            }
        }

        [Fact]
        public void WrongPasswordShowsTheErrorPage()
        {
            HttpWebResponse response = _client.LogOn("wrong");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Read(response);
            Assert.Contains("errorPopUp", page);
            Assert.Contains("Bad identification", page);
        }

        /// <summary>
        /// The client scripts: each client type that a page creates ($create) is registered by a script the page
        /// loads (the controls' embedded scripts through ScriptResource.axd), and the master page's path script
        /// ComponentsDeployment.js is served; on the licence gate, the account creation, the pupil's home page and
        /// his options page.
        /// </summary>
        [Fact]
        public void PagesLoadTheScriptsOfTheClientTypesTheyCreate()
        {
            Action<string> check = path =>
            {
                string page = Read(Send(path));
                StringBuilder scripts = new StringBuilder();
                foreach (Match src in Regex.Matches(page, "src=\"([^\"]*(?:ScriptResource\\.axd|ComponentsDeployment\\.js)[^\"]*)\""))
                {
                    HttpWebResponse response = Send(HttpUtility.HtmlDecode(src.Groups[1].Value));
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    scripts.Append(Read(response));
                }
                Assert.Contains("ComponentsDeployment.js", page);
                MatchCollection types = Regex.Matches(page, @"\$create\(([\w.]+),");
                Assert.NotEmpty(types);
                foreach (Match type in types)
                {
                    Assert.Contains("registerClass('" + type.Groups[1].Value + "'", scripts.ToString());
                }
            };
            check("WelcomeNeedActivation.aspx");
            check("AccountCreation.aspx");
            _client.LogOnToHome().Close();
            check("TellMeMore/Learning/Default.aspx");
            check("TellMeMore/SystemManagement/UserOptions.aspx");
        }

        /// <summary>
        /// User options in the browser (headless chromium): the pupil opens the speech recognition level, chooses
        /// another level and applies it; the page saves it through its callback (UserOptionsProcessor) and shows
        /// it, and the options page shows it again when it is loaded anew.
        /// </summary>
        [Fact]
        public void UserOptionsSaveAChangedOptionThroughTheirCallback()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                const string Options = "ctl00_c_userOptions_";
                browser.Navigate(Site + "TellMeMore/SystemManagement/UserOptions.aspx");
                string before = (string)browser.Evaluate("$get('" + Options + "lblSpeechRecoDifficultyLevel').innerHTML");
                browser.Click("$get('" + Options + "pnlSpeechRecoHeader')");
                browser.Evaluate("window.other = $get('" + Options + "tmmSpeechRecoLevelContainer').querySelector('input:not(:checked)').parentNode;"
                    + "window.chosen = other.getElementsByTagName('label')[0].innerHTML");
                browser.Click("other");
                browser.Click("$get('" + Options + "tmmSaveSpeechReco')");
                string chosen = (string)browser.Evaluate("window.chosen");
                Assert.NotEqual(before, chosen);
                browser.WaitFor("$get('" + Options + "lblSpeechRecoDifficultyLevel').innerHTML == window.chosen");
                browser.Navigate(Site + "TellMeMore/SystemManagement/UserOptions.aspx?again");
                Assert.Equal(chosen, browser.Evaluate("$get('" + Options + "lblSpeechRecoDifficultyLevel').innerHTML"));
            }
        }
    }
}
