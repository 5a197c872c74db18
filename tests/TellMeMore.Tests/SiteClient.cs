using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// A browser's requests to the hosted site (nginx + fastcgi-mono-server4) that tools/site/run-site.sh lays out,
    /// loads and starts: its address is TMM_SITE_URL (default http://127.0.0.1:8080/TellMeMore/, the virtual folder
    /// the code expects). Keeps the cookies of one visitor; follows no redirect by itself.
    /// </summary>
    public class SiteClient
    {
        public const string Pupil = "sample-pupil";
        public const string Form = "ctl00$c$ctl00$";
        public static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("TMM_SITE_URL") ?? "http://127.0.0.1:8080/TellMeMore/");
        // The cookies as a browser keeps them (name, value). Not a CookieContainer: it ends a value at a comma (the
        // tunnel-mode cookie of GlobalNavigationBar is "startShown,"), files the rest under each page's own path, and
        // those paths then hide the session cookie (path /TellMeMore) from later requests: the session is lost.
        private readonly System.Collections.Generic.Dictionary<string, string> _cookies = new System.Collections.Generic.Dictionary<string, string>();

        public HttpWebResponse Send(string path, string form = null, string referrer = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(Site, path));
            request.AllowAutoRedirect = false;
            request.Headers[HttpRequestHeader.Cookie] = string.Join("; ", _cookies.Select(c => c.Key + "=" + c.Value));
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
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            // The Set-Cookie headers, joined by commas: a cookie starts after a comma with "name=".
            foreach (string cookie in Regex.Split(response.Headers["Set-Cookie"] ?? "", @",(?=\s*[^;,=\s]+=)").Where(c => c.Contains("=")))
            {
                string pair = cookie.Split(';')[0];
                string name = pair.Substring(0, pair.IndexOf('=')).Trim();
                DateTime expires;
                Match expiry = Regex.Match(cookie, @";\s*expires=([^;]+)", RegexOptions.IgnoreCase);
                if (expiry.Success && DateTime.TryParse(expiry.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture,
                                                        System.Globalization.DateTimeStyles.AdjustToUniversal, out expires) && expires < DateTime.UtcNow)
                {
                    _cookies.Remove(name);
                }
                else
                {
                    _cookies[name] = pair.Substring(pair.IndexOf('=') + 1);
                }
            }
            return response;
        }

        public static string Read(HttpWebResponse response)
        {
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>A postback of the named control of the page's content, with the page's view state.</summary>
        public static string PostBack(string page, string control, params string[] fields)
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
        public HttpWebResponse LogOn(string password, string user = Pupil)
        {
            // Default.aspx sends every first visit on (to the licence page); its form shows on a postback.
            string page = Read(Send("Default.aspx?__EVENTTARGET="));
            Assert.Contains("name=\"" + Form + "tbPassword\"", page);
            return Send("Default.aspx", PostBack(page, "btnLogin", "tbUserName", user, "tbPassword", password));
        }

        /// <summary>
        /// Logs the pupil on and follows the redirects as a browser does (registration offered: later; course language:
        /// the sample's), up to the page they end on: the last response, not read.
        /// </summary>
        public HttpWebResponse LogOnToHome(string password = "", string user = Pupil)
        {
            HttpWebResponse response = LogOn(password, user);
            string from = "Default.aspx";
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
            return response;
        }

        /// <summary>
        /// A callback as the page's script sends it to Selvivik.Web.CallbackHandler (CallbackHandler.ashx): the
        /// arguments each URL-encoded and joined by '|', the event name, the processor's type and assembly and the
        /// environment (for a sub-activity: userId|trackingId|activityId|language|pageHistoryId|hostClientId). Returns
        /// the answer, "s{…}" or "e{…}".
        /// </summary>
        public string Callback(string[] environment, string processorType, string processorAssembly, string eventName, params string[] arguments)
        {
            string[] encoded = Array.ConvertAll(arguments, Uri.EscapeDataString);
            string form = "__CALLBACKPARAM=" + Uri.EscapeDataString(string.Join("|", encoded))
                          + "&__CALLBACKEVENTNAME=" + Uri.EscapeDataString(eventName)
                          + "&__PROCESSORTYPE=" + Uri.EscapeDataString(processorType)
                          + "&__PROCESSORASSEMBLY=" + Uri.EscapeDataString(processorAssembly)
                          + "&__ENVIRONMENTPARAMETER=" + Uri.EscapeDataString(string.Join("|", environment));
            return Read(Send("CallbackHandler.ashx", form));
        }

        /// <summary>
        /// The sub-activity controls of a rendered activity page, as their $create calls give them to the script: for
        /// each, its client properties (processorType, processorAssembly, userId, trackingId, activityId,
        /// translationLanguage, pageHistoryId, the event names …) and "hostClientId", the element it is created on.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> SubActivities(string page)
        {
            var found = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            foreach (Match create in Regex.Matches(page, @"\$create\([\w.]+, (\{.*?\}), [^;]*?\$get\(""([^""]+)""\)\);"))
            {
                var properties = serializer.Deserialize<System.Collections.Generic.Dictionary<string, object>>(create.Groups[1].Value);
                if (properties.ContainsKey("processorType") && properties.ContainsKey("trackingId"))
                {
                    properties["hostClientId"] = create.Groups[2].Value;
                    found.Add(properties);
                }
            }
            return found;
        }

        /// <summary>The environment a sub-activity's script sends with its callbacks.</summary>
        public static string[] EnvironmentOf(System.Collections.Generic.Dictionary<string, object> subActivity)
        {
            return new[] { "userId", "trackingId", "activityId", "translationLanguage", "pageHistoryId", "hostClientId" }
                .Select(name => subActivity.ContainsKey(name) ? Convert.ToString(subActivity[name]) : "")
                .Select((value, i) => i == 4 ? Uri.EscapeDataString(value) : value).ToArray();
        }
    }
}
