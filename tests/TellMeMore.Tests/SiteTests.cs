using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Requests the pages through the hosted site (nginx + fastcgi-mono-server4) that tools/site/run-site.sh lays out,
    /// loads and starts; its address is TMM_SITE_URL (default http://127.0.0.1:8080/). The sample pupil is the local
    /// pupil "sample-pupil" (no password) that run-site.sh creates as the code creates it. No licence key is stored.
    /// </summary>
    public class SiteTests
    {
        private const string Pupil = "sample-pupil";
        private const string Form = "ctl00$c$ctl00$";
        private static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("TMM_SITE_URL") ?? "http://127.0.0.1:8080/");
        private readonly CookieContainer _cookies = new CookieContainer();

        private HttpWebResponse Send(string path, string form = null, string referrer = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(Site, path));
            request.AllowAutoRedirect = false;
            request.CookieContainer = _cookies;
            request.Timeout = 300000;
            request.Referer = referrer;
            if (form != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(form);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        private static string Read(HttpWebResponse response)
        {
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>A postback of the named control of the page's content, with the page's view state.</summary>
        private static string PostBack(string page, string control, params string[] fields)
        {
            string viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            StringBuilder form = new StringBuilder("__EVENTARGUMENT=&__EVENTTARGET=" + Uri.EscapeDataString(Form + control)
                                                   + "&__VIEWSTATE=" + Uri.EscapeDataString(viewState));
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Append("&" + Uri.EscapeDataString(Form + fields[i]) + "=" + Uri.EscapeDataString(fields[i + 1]));
            }
            return form.ToString();
        }

        /// <summary>The log-on form of Default.aspx (AuthenticationUserControl) posted back with these values.</summary>
        private HttpWebResponse LogOn(string password)
        {
            // Default.aspx sends every first visit on (to the licence page); its form shows on a postback.
            string page = Read(Send("Default.aspx?__EVENTTARGET="));
            Assert.Contains("name=\"" + Form + "tbPassword\"", page);
            return Send("Default.aspx", PostBack(page, "btnLogin", "tbUserName", Pupil, "tbPassword", password));
        }

        [Fact]
        public void FirstVisitGoesToTheLicencePage()
        {
            HttpWebResponse response = Send("Default.aspx");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/WelcomeNeedActivation.aspx", response.Headers["Location"]);
            response.Close();
            response = Send("WelcomeNeedActivation.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("txtLicence1", Read(response));
        }

        [Fact]
        public void PupilLogsOnAndReachesHisHomePage()
        {
            HttpWebResponse response = LogOn(string.Empty);
            string from = "Default.aspx";
            // Registration offer (later), learning language choice, then the personal home page.
            for (int step = 0; response.StatusCode == HttpStatusCode.Found && step < 10; step++)
            {
                string to = response.Headers["Location"];
                response.Close();
                response = Send(to, null, new Uri(Site, from).ToString());
                if (response.StatusCode == HttpStatusCode.OK && to.EndsWith("/OnlineRegistration.aspx", StringComparison.Ordinal))
                {
                    response = Send(to, PostBack(Read(response), "btnRegisterLater"));
                }
                else if (response.StatusCode == HttpStatusCode.OK && to.EndsWith("/LanguageChoice.aspx", StringComparison.Ordinal))
                {
                    response = Send(to, PostBack(Read(response), "btnValidate", "hfSelectedLanguage", "00001"), new Uri(Site, to).ToString());
                }
                from = to;
            }
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("/TellMeMore/Learning/Default.aspx", response.ResponseUri.AbsolutePath);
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

        [Fact]
        public void WrongPasswordShowsTheErrorPage()
        {
            HttpWebResponse response = LogOn("wrong");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Read(response);
            Assert.Contains("errorPopUp", page);
            Assert.Contains("Bad identification", page);
        }
    }
}
