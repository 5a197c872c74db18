using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The entry and common pages through the hosted site (SiteClient): the site map's header, bar and start page, the
    /// help redirection, the download page, the product documentation and the site's log.
    /// </summary>
    public class EntryPagesTests
    {
        private readonly SiteClient _client = new SiteClient();

        [Fact]
        public void HomePageNavigationListsTheSiteMapItemsWithTheirTitles()
        {
            string home = SiteClient.Read(_client.LogOnToHome());
            // The header lists the children of NavigationHeader, each with its UI string; the level choice leads to
            // the level list of the study home.
            string header = Regex.Match(home, "<ul class=\"topNav\">(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value;
            MatchCollection titles = Regex.Matches(header, "<span>([^<]*)</span>");
            Assert.True(titles.Count >= 5);
            foreach (Match title in titles)
            {
                Assert.NotEqual(string.Empty, title.Groups[1].Value.Trim());
            }
            Assert.Contains("href=\"/TellMeMore/TellMeMore/Learning/Default.aspx?type=04\"", header);
            // The navigation bar (group LeftMenuRoot) has its Home button.
            Assert.Matches("<a id=\"ctl00_GlobalNavigationBar_ctl\\d+\"\\s+href=\"/TellMeMore/TellMeMore/Learning/Default.aspx\"", home);
        }

        /// <summary>A page requested with an encoded character in its path still finds its site map node (breadcrumb).</summary>
        [Fact]
        public void PagePathWithAnEncodedCharacterKeepsItsSiteMapNode()
        {
            string page = SiteClient.Read(_client.Send("/TellMeMore%2FProductAndServiceSitePage.aspx?key=FunctionalitiesManual&rb=pd"));

            Assert.Matches("class=\"pathArea\">.*Sitemap navigation help", page);
        }

        [Fact]
        public void RoleChoosingPageSendsThePupilToHisStartPage()
        {
            _client.LogOnToHome().Close();
            using (HttpWebResponse response = _client.Send("TellMeMore/SystemManagement/RoleChoosingPage.aspx"))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal("/TellMeMore/TellMeMore/Learning/Default.aspx", response.Headers["Location"]);
            }
        }

        [Theory]
        // The help menu's FAQ (t_products.online_faqs_url), editor site (internet_site_url), updates (update_url) and
        // store; live support, the EuroNews lesson and the registration from the entry service's addresses (the
        // product's activation_url): each ends on the test-server stand-in's page for it, on this machine.
        [InlineData("OnlineFaq", "activation", "/activation/OnlineFaq.aspx")]
        [InlineData("EditorSite", "activation", "/activation/EditorSite.aspx")]
        [InlineData("OnlineStore", "activation", "/activation/OnlineStore.aspx?")]
        [InlineData("Updates", "specifical", "/activation/Updates.aspx")]
        [InlineData("LiveSupport", "service", "/activation/LiveSupport.aspx?")]
        [InlineData("EuroNews", "service", "/activation/WeeklyLesson.aspx?")]
        [InlineData("OnlineRegistration", "service", "/activation/OnlineRecord.aspx?")]
        public void RedirectHelpGoesToTheAddressOfEachKeyThePagesSend(string key, string behaviour, string address)
        {
            string location;
            using (HttpWebResponse response = _client.Send("RedirectHelp.aspx?key=" + key + "&ifl=en-GB&rb=" + behaviour + "&disc=00001"))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                location = response.Headers["Location"];
                Assert.Contains(new Uri(SiteClient.Site, address).ToString(), location);
            }
            Assert.Contains("A stand-in for the maker's", SiteClient.Read(_client.Send(location)));
        }

        /// <summary>
        /// The help menu's global help and help document name the documentation their pages read (the key of
        /// RedirectDocumentation and of ProductAndServiceSitePage): the global help says it has none (DaProduct, which lists
        /// the product's documents by their file names' prefixes, has no name for DoubleInitiated* or FunctionalitiesManual).
        /// </summary>
        [Fact]
        public void HelpMenuDocumentationLinksNameTheirDocuments()
        {
            string home = SiteClient.Read(_client.LogOnToHome());
            Assert.Contains("/TellMeMore/ProductAndServiceSitePage.aspx?key=FunctionalitiesManual&rb=pd", home);
            Match help = Regex.Match(home, "/TellMeMore/(RedirectDocumentation\\.aspx\\?key=\\w+)");
            Assert.True(help.Success);
            Assert.Contains("No documentation available", SiteClient.Read(_client.Send(help.Groups[1].Value)));
        }

        [Fact]
        public void LegalDocumentIsShownInlineByTheProductAndServicePage()
        {
            // The site map's licence agreement link (CommonUtility.GetProductDocumentSitePageUrl): the sample's LC_ANG.htm.
            string page = SiteClient.Read(_client.Send("ProductAndServiceSitePage.aspx?key=EndUserLicenseAgreement&ifl=en-GB&rb=pd&disc=00001&dsmnuk=LicenseAgreement"));
            Assert.Matches("<iframe [^>]*display:none;", page);
        }

        [Fact]
        public void LanguageChoiceRadioButtonCarriesTheDisciplineAsItsValue()
        {
            _client.LogOnToHome().Close();
            string page = SiteClient.Read(_client.Send("TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx", null, SiteClient.Site + "Default.aspx"));
            // A browser keeps the first value attribute: it is what OnLanguageSelect puts in hfSelectedLanguage.
            Assert.Matches("<input [^>]*type=\"radio\" [^>]*?value=\"00001\"", page);
            Assert.DoesNotMatch("<input [^>]*type=\"radio\" [^>]*?value=\"ctl", page);
            // The course language's name (LAN_STR_ANGLAIS) in the English interface.
            Assert.Contains(">English</label>", page);
        }

        [Fact]
        public void DownloadPageShowsTheServerAddress()
        {
            Assert.Contains("href=\"" + SiteClient.Site + "\"", SiteClient.Read(_client.Send("Download.aspx")));
        }

        [Fact]
        public void HomePageFindsTheProductDocumentation()
        {
            string home = SiteClient.Read(_client.LogOnToHome());
            // The guided tour and the help menu's quick start guide, from the sample's ProductInformation folder.
            Match tour = Regex.Match(home, "http://[^\"']*/ProductInformation/SAMPLE01/ANG_GuidedTour\\.swf");
            Assert.True(tour.Success);
            Assert.Contains("/ProductInformation/SAMPLE01/QSG_ANG.pdf", home);
            using (HttpWebResponse document = _client.Send(new Uri(tour.Value).AbsolutePath.Substring("/TellMeMore/".Length)))
            {
                Assert.Equal(HttpStatusCode.OK, document.StatusCode);
            }
        }

        [Fact]
        public void ActivationKeyPageLinksTheActivationKeyDocument()
        {
            _client.LogOnToHome().Close();
            Assert.Contains("/ProductInformation/SAMPLE01/KEY_ANG.pdf' target='_blank'", SiteClient.Read(_client.Send("ActivationKeyDisplaying.aspx")));
        }

        [Fact]
        public void AnErrorIsWrittenToTheSiteLog()
        {
            string log = null;
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null && log == null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "site", "web.config")))
                {
                    log = Path.Combine(dir.FullName, "site", "App_Data", "tellmemore.log");
                }
            }
            Assert.NotNull(log);
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            // A licence number the licence stand-in refuses: the refusal is logged (ExceptionHandler).
            _client.LogOnToHome().Close();
            SiteClient.Read(_client.Send("LevelDeclarationByList.aspx?lic=0000"));
            Assert.True(new FileInfo(log).Length > before);
        }

        [Fact]
        public void AServerErrorOnALearningPageShowsTheErrorPageThatPostsToItself()
        {
            // A sequence id the training page cannot read: BasePage.OnError transfers to the error page, whose form
            // (and the callbacks sent through it) goes to the error page, not to its name in the Learning folder.
            _client.LogOnToHome().Close();
            string page = SiteClient.Read(_client.Send("TellMeMore/Learning/TrainingPage.aspx?type=01&sid=NOSEQ&lpId=LP0001"));
            Assert.Contains("errorPopUp", page);
            Assert.Contains("action=\"/TellMeMore/ExceptionInformation.aspx\"", page);
        }
    }
}
