using System;
using System.Linq;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Selvivik.TellMeMore.Types;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Free mode and the library behind the licence gate, through the hosted site: the pupil holds the state a
    /// successful activation of level 1 leaves (ActivatedPupil).
    /// </summary>
    public class FreeModeTests
    {
        private readonly SiteClient _client = new SiteClient();

        public FreeModeTests()
        {
            ActivatedPupil.Ensure();
            _client.LogOnToHome().Close();
        }

        private string Page(string path)
        {
            return SiteClient.Read(_client.Send(path));
        }

        private static string[] Links(string page, string prefix)
        {
            return Regex.Matches(page, "href=\"(" + Regex.Escape(prefix) + "[^\"]*)\"").Cast<Match>()
                        .Select(m => m.Groups[1].Value.Replace("&amp;", "&")).Distinct().ToArray();
        }

        /// <summary>The navigation mode of the tracking a page's working session (its trackingId) belongs to.</summary>
        private static string ModeOf(object workingSession)
        {
            using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
            using (MySqlCommand command = new MySqlCommand(
                "SELECT T.navigation_modeID FROM t_tracking_working_sessions W, j_tracking_activities_items J, t_tracking T WHERE " +
                "W.tracking_working_sessionID = @session AND J.tracking_activity_itemID = W.tracking_activity_itemID AND T.trackingID = J.trackingID", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@session", workingSession);
                return (string)command.ExecuteScalar();
            }
        }

        [Fact]
        public void WorkshopPagesListTheirItems()
        {
            string workshops = Page("TellMeMore/FreeMode/Workshop.aspx");
            foreach (string page in new[] { "WorkshopTopic.aspx", "WorkshopGrammar.aspx", "WorkshopVocabulary.aspx", "WorkshopSpeaking.aspx",
                                            "WorkshopListening.aspx", "WorkshopWriting.aspx", "WorkshopCultural.aspx", "Workshop.aspx?bonus=1" })
            {
                // each workshop page lists its topics or categories and their activities, as links that start them
                string workshop = page.StartsWith("WorkshopTopic") ? "Thematic" : page.Contains("bonus") ? "Bonus" : page.Substring(8, page.Length - 13);
                string workshopPage = Page("TellMeMore/FreeMode/" + Links(workshops, page).Single());
                Assert.NotEmpty(Links(workshopPage, "FreeMode.aspx?WorkShopType=" + workshop + "Workshop&"));
                // its breadcrumb leads through the free mode (its site map node); the topic workshop's ends in the title its link gives
                Assert.Matches("class=\"pathArea\">.*Sitemap free mode" + (workshop == "Thematic" ? ".*<span class=\"\">Sample workshop thematic</span></div>" : ""), workshopPage);
            }
        }

        /// <summary>
        /// The workshops' consultations start, tracked in free mode: the free mode glossary of the vocabulary workshop (its
        /// words as the item's instances), the cultural workshop's cultural cards and maps (the discipline's library) and map.
        /// </summary>
        [Theory]
        [InlineData("WorkshopVocabulary.aspx", "Vocabulary", ActivityType.FreeModeGlossary)]
        [InlineData("WorkshopCultural.aspx", "Cultural", ActivityType.CulturalCards)]
        [InlineData("WorkshopCultural.aspx", "Cultural", ActivityType.Maps)]
        [InlineData("WorkshopCultural.aspx", "Cultural", ActivityType.Map)]
        public void WorkshopConsultationStartsInFreeMode(string page, string workshop, ActivityType type)
        {
            string link = Links(Page("TellMeMore/FreeMode/" + page), "FreeMode.aspx?WorkShopType=" + workshop + "Workshop&")
                .First(l => l.Contains("&ActivityType=" + (int)type + "&"));
            Assert.Equal("Free", ModeOf(SiteClient.SubActivities(Page("TellMeMore/FreeMode/" + link))[0]["trackingId"]));
        }

        /// <summary>
        /// A subcategory of the cultural workshop's category (a category type group) holding a glossary, an activity without
        /// progress, links it by the subcategory's id, under which its activities lie, not by the category's.
        /// </summary>
        [Fact]
        public void CulturalSubcategoryLinksItsActivityWithoutProgressByItsOwnId()
        {
            using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
            using (MySqlCommand command = new MySqlCommand(
                "INSERT INTO t_workshops_items (disciplineID, workshop_item_typeID, workshop_itemID) VALUES ('00001', 'Cultural', @child); " +
                "INSERT INTO j_workshop_item_links (learning_levelID, objectID, workshop_itemID) VALUES ('1', @child, 'WK_CULTURAL_1'), ('1', '01000001003300000001', @child)", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@child", "WK_CULTURAL_1_1");
                command.ExecuteNonQuery();
                try
                {
                    Assert.Contains("&CategoryId=WK_CULTURAL_1_1&", Links(Page("TellMeMore/FreeMode/WorkshopCultural.aspx"), "FreeMode.aspx?WorkShopType=CulturalWorkshop&")
                        .Single(l => l.Contains("&ActivityType=" + (int)ActivityType.Glossary + "&")));
                }
                finally
                {
                    command.CommandText = "DELETE FROM j_workshop_item_links WHERE @child IN (objectID, workshop_itemID); DELETE FROM t_workshops_items WHERE workshop_itemID = @child";
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void ActivityStartedFromAWorkshopIsCorrectedAndTracked()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            var subActivities = SiteClient.SubActivities(Page("TellMeMore/FreeMode/" + link));
            Func<int, string, string, string> send = (index, eventName, answer) => _client.Callback(SiteClient.EnvironmentOf(subActivities[index]),
                (string)subActivities[index]["processorType"], (string)subActivities[index]["processorAssembly"], eventName, answer, index.ToString());
            // the dictation's script sends the written text and the sub-activity's index
            Assert.Contains("\"good\":false", send(0, "correctUserAnswer", "not what was said"));
            string solution = Regex.Match(send(0, "getSolution", "not what was said"), "\"txt\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Contains("\"good\":true", send(1, "correctUserAnswer", solution));
            using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
            using (MySqlCommand command = new MySqlCommand(
                // the page's trackingId is the working session; the sub-activities with a production in it, in free mode
                "SELECT S.ref_subactivityID, S.items_correct, S.items_done FROM t_tracking_working_sessions W, j_tracking_activities_items J, t_tracking T, " +
                "t_tracking_subactivities_items S WHERE W.tracking_working_sessionID = @session AND J.tracking_activity_itemID = W.tracking_activity_itemID " +
                "AND T.trackingID = J.trackingID AND T.navigation_modeID = 'Free' AND S.tracking_activity_itemID = J.tracking_activity_itemID AND EXISTS (SELECT 1 " +
                "FROM t_tracking_subactivities_production P WHERE P.tracking_subactivity_itemID = S.tracking_subactivity_itemID AND P.tracking_working_sessionID = " +
                "W.tracking_working_sessionID) ORDER BY S.ref_subactivityID", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@session", subActivities[0]["trackingId"]);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read() && reader.GetInt32(1) == 0 && reader.GetInt32(2) == 1, "the wrong answer is tracked");
                    Assert.True(reader.Read() && reader.GetInt32(1) == 1 && reader.GetInt32(2) == 1, "the right answer is tracked");
                }
            }
        }

        [Fact]
        public void ALinkOfAnActivityOpensItsWindow()
        {
            // the sample's dictation links to the grammar point of the grammar-link activity (Core.AddGrammarLink: the
            // point's id and the grammar-link type's number); the link window finds it in the opener page's data
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            var opener = SiteClient.SubActivities(Page("TellMeMore/FreeMode/" + link))[0];
            string window = Page("TellMeMore/Learning/LinkWindow.aspx?openerid=" + Uri.EscapeDataString((string)opener["pageHistoryId"]) +
                                 "&linkownerid=" + opener["activityId"] + "&linkid=" + global::SampleProduct.Program.ActivityId(ActivityType.GrammarLink) + (int)ActivityType.GrammarLink);
            var linked = SiteClient.SubActivities(window).Single(s => (string)s["processorType"] == "Selvivik.TellMeMore.Web.Learning.GrammarLinksSubActivityProcessor");
            Assert.Equal("Link", ModeOf(linked["trackingId"]));
        }

        [Fact]
        public void ALinkedActivityGoesOnAfterAPostbackOfItsWindow()
        {
            // the link window's postback still carries the link's parameters: it goes on with the activity started (no new working session)
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            var opener = SiteClient.SubActivities(Page("TellMeMore/FreeMode/" + link))[0];
            string path = "TellMeMore/Learning/LinkWindow.aspx?openerid=" + Uri.EscapeDataString((string)opener["pageHistoryId"]) + "&linkownerid="
                          + opener["activityId"] + "&linkid=" + global::SampleProduct.Program.ActivityId(ActivityType.GrammarLink) + (int)ActivityType.GrammarLink;
            string window = Page(path);
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(window, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            object sessions = ActivatedPupil.Scalar("SELECT COUNT(*) FROM t_tracking_working_sessions");
            string postedBack = SiteClient.Read(_client.Send(path, "__EVENTTARGET=&__EVENTARGUMENT=&__VIEWSTATE=" + field("__VIEWSTATE") + "&__hdnPageId=" + field("__hdnPageId")));
            Assert.Equal(sessions, ActivatedPupil.Scalar("SELECT COUNT(*) FROM t_tracking_working_sessions"));
            Assert.Contains("Sample grammar point", postedBack);
        }

        [Fact]
        public void AnActivitysGrammarLinksAreItsPrimaryLinks()
        {
            // the content's grammar links of the activity (Core.AddGrammarLink) are its primary links: the dictation's
            // primary grammar links button lists the sample's grammar point
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            Assert.Matches("\"cssClass\":\"grammarLinksPopUpMenu\"[^}]*\"jsonItems\":\"\\[\\{[^\"]*\"IsLink[^}]*Sample grammar point",
                           Page("TellMeMore/FreeMode/" + link));
        }

        [Fact]
        public void EachLibraryKindOpensItsControl()
        {
            // the library page starts the library activity of the pupil's discipline (BpLibraryMode), tracked in library mode,
            // and its control, whose sub-activity reads the kind's content by id through its processor
            foreach (Tuple<string, string> kind in new[] { Tuple.Create("grammar", "GrammarExplanation"), Tuple.Create("conjugation", "ConjugatedVerbs"),
                         Tuple.Create("glossary", "Glossary"), Tuple.Create("civilization", "CulturalCards"), Tuple.Create("atlas", "Maps") })
            {
                var subActivity = SiteClient.SubActivities(Page("TellMeMore/Library/Library.aspx?library=" + kind.Item1))
                    .Single(s => (string)s["processorType"] == "Selvivik.TellMeMore.Web.Learning." + kind.Item2 + "SubActivityProcessor");
                Assert.Equal("Library", ModeOf(subActivity["trackingId"]));
            }
        }

        /// <summary>
        /// In the browser: the navigation bar's Library button (shown once the pupil has started in expert mode, on the
        /// discovery mode's start box), clicked with the mouse, opens the library page with no library named, which starts
        /// nothing: its container is empty (it showed the learning path, Level 1's lessons).
        /// </summary>
        [Fact]
        public void LibraryButtonOpensTheEmptyLibraryPage()
        {
            const string Start = "document.querySelector('.globalNavigationStart')";
            const string Library = "$get('ctl00_GlobalNavigationBar').querySelector('a[href$=\"/Library/Library.aspx\"]')";
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                if ((bool)browser.Evaluate("!!" + Start + " && " + Start + ".style.display != 'none'"))
                {
                    browser.Click(Start + ".querySelector('label')");
                    browser.Click(Start + ".querySelector('a')");
                    browser.WaitFor(Library);
                }
                browser.Click(Library);
                browser.WaitFor("/Library\\.aspx$/.test(location.pathname)");
                Assert.Equal("", browser.Evaluate("$get('ctl00_c_t').innerHTML"));
            }
        }

        /// <summary>
        /// In the browser (headless chromium): the writing workshop's topic, clicked, posts its selection back through
        /// the categories and topics panel, and the page lists the topic's activities.
        /// </summary>
        [Fact]
        public void WorkshopTopicClickedInTheBrowserListsItsActivities()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/WorkshopWriting.aspx");
                const string Topic = "Sys.Application.getComponents().filter(function(c) { return c._topicItemId; })[0]";
                string topic = (string)browser.Evaluate("window.clicked = true; " + Topic + "._topicItemId");
                browser.Click(Topic + ".get_element().getElementsByTagName('a')[0]");
                browser.WaitFor("!window.clicked");
                Assert.Equal(topic, browser.Evaluate(
                    "$get(Sys.Application.getComponents().filter(function(c) { return c._hCurrentTopicItemId; })[0]._hCurrentTopicItemId).value"));
                Assert.Equal(true, browser.Evaluate("!!document.querySelector('a[href*=\"FreeMode.aspx?WorkShopType=WritingWorkshop&TopicId=" + topic + "&\"]')"));
            }
        }

        /// <summary>
        /// In the browser: the vocabulary workshop's free mode glossary lists the item's words, each with its comments
        /// (by comment type, none in the sample) and no empty ones.
        /// </summary>
        [Fact]
        public void FreeModeGlossaryListsItsWordsInTheBrowser()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopVocabulary.aspx"), "FreeMode.aspx?WorkShopType=VocabularyWorkshop&")
                .First(l => l.Contains("&ActivityType=" + (int)ActivityType.FreeModeGlossary + "&"));
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/" + link);
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 2");
                Assert.Equal(0, Convert.ToInt32(browser.Evaluate("document.querySelectorAll('.word .comments').length")));
            }
        }

        /// <summary>
        /// In the browser: the topic workshop's glossary (the free mode glossary of the topic's words, by level and topic)
        /// lists the topic's words; the letters with no word of the topic are disabled, and a letter clicked lists its word.
        /// </summary>
        [Fact]
        public void TopicGlossaryIsFilteredByLetterInTheBrowser()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopTopic.aspx"), "FreeMode.aspx?WorkShopType=ThematicWorkshop&")
                .First(l => l.Contains("&ActivityType=" + (int)ActivityType.FreeModeGlossary + "&"));
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/" + link);
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 2");
                string letters = "$get($find('ctl00_c_t_ctl00_subActivity0')._lettersPanelId).getElementsByTagName('li')";
                Assert.Equal("C,D", browser.Evaluate("Array.prototype.filter.call(" + letters + ", function(l) { return l.className == 'disabled'; }).map(function(l) { return l.innerHTML; }).join()"));
                browser.Click("Array.prototype.filter.call(" + letters + ", function(l) { return l.innerHTML == 'B'; })[0]");
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 1 && document.querySelector('.word .neutralForm').textContent == 'book'");
            }
        }

        /// <summary>
        /// In the browser: the dictation's grammar point, clicked with the mouse in the menu of its grammar links button (clicked
        /// with the mouse: the button shows the first grammar point's title), opens the link window
        /// (MenuItemClick: the activity behaviour's URL keys and the link's id), which creates the linked grammar-links
        /// sub-activity and its explanations without a script error, with the grammar point's picture.
        /// </summary>
        [Fact]
        public void ALinkWindowOpensInTheBrowser()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/" + link);
                browser.WaitFor("$find('ctl00_c_t_ctl00_primaryGrammarLinks_ctl00')");
                browser.Click("$get('ctl00_c_t_ctl00_primaryGrammarLinks_ctl02')");
                browser.Click("$find('ctl00_c_t_ctl00_primaryGrammarLinks_primaryGrammarLinkspop').get_element().querySelector('a')");
                browser.WaitFor("(window.linkWindow = window.open('', 'LinkModeIframe')) && /LinkWindow\\.aspx$/.test(linkWindow.location.pathname) && linkWindow.Sys && linkWindow.$find('t_ctl00_subActivity0')");
                browser.WaitFor("Array.prototype.some.call(linkWindow.document.querySelectorAll('img[src*=\"MediumHandler.ashx\"]'), function(i) { return i.naturalWidth > 0; })");
            }
        }

        /// <summary>
        /// In the browser: the conjugation link of the verb of the guided dialogue's question (the sample's "dance", its conjugation
        /// id the link owner), the verb clicked with the mouse in the conjugation mode of the toolbar's pedagogical tools, opens
        /// the link window on the conjugation of that verb (BpLinkMode.GoToConjugationOfOneVerb).
        /// </summary>
        [Fact]
        public void AVerbsConjugationLinkOpensItsConjugation()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001");
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|SEQ0001%7cCELL0001')");
                browser.WaitFor("$find('ctl00_c_t_ctl00_tmmToolbar') && document.querySelector('[conj=True]')");
                browser.Click("$get($find('ctl00_c_t_ctl00_tmmToolbar')._pedagogicalToolsId)");
                browser.WaitFor("document.querySelector('[_type=conj]').offsetWidth");
                browser.Click("document.querySelector('[_type=conj]')");
                browser.Click("document.querySelector('[conj=True]')");
                browser.WaitFor("(window.linkWindow = window.open('', 'LinkModeIframe')) && /LinkWindow\\.aspx$/.test(linkWindow.location.pathname) && linkWindow.document.querySelector('.conjugatePopUpTitle')");
                Assert.Equal("dance", browser.Evaluate("linkWindow.document.querySelector('.conjugatePopUpTitle').textContent.trim()"));
                Assert.Equal("I\u00a0dance", browser.Evaluate("linkWindow.document.querySelector('.conjugate dd.conjugation').textContent"));
            }
        }

        /// <summary>
        /// In the browser: the topic workshop's topic, clicked, lists its activities; its word-and-themes activity, started
        /// from its cell, sends a word put in a theme's box to its processor and marks the word with its correction.
        /// </summary>
        [Fact]
        public void TopicActivityStartedInTheBrowserIsCorrected()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/WorkshopTopic.aspx");
                browser.Evaluate("window.clicked = true");
                browser.Click("Sys.Application.getComponents().filter(function(c) { return c._topicItemId; })[0].get_element().getElementsByTagName('a')[0]");
                browser.WaitFor("!window.clicked");
                browser.Click("document.querySelector('a[href*=\"WorkShopType=ThematicWorkshop\"][href*=\"&ActivityType=41&\"]')");
                browser.WaitFor("/FreeMode\\.aspx/.test(location.pathname) && $find('ctl00_c_t_ctl00_subActivity0')");
                const string A = "$find('ctl00_c_t_ctl00_subActivity0')";
                browser.Click(A + "._words[0]");
                browser.Click(A + "._boxes()[0]");
                browser.Click("$get(" + A + "._confirmButtonId)");
                // the processor's correction (each word's id, then 1 right or 0 wrong) marks the word
                browser.WaitFor("/good|bad/.test($find('ctl00_c_t_ctl00_subActivity0')._words[0].className)");
            }
        }

        /// <summary>
        /// In the browser: the grammar workshop's key grammar explanations (started in free mode) list the grammar points of
        /// their activity, which the key processor answers, not the free mode grammar's list.
        /// </summary>
        [Fact]
        public void KeyGrammarExplanationsFromAWorkshopListTheirPointsInTheBrowser()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopGrammar.aspx"), "FreeMode.aspx?WorkShopType=GrammarWorkshop&")
                .First(l => l.Contains("&ActivityType=" + (int)ActivityType.KeyGrammarExplanations + "&"));
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/" + link);
                browser.WaitFor("/FreeMode\\.aspx/.test(location.pathname) && $find('ctl00_c_t_ctl00_subActivity0')"
                    + " && $get($find('ctl00_c_t_ctl00_subActivity0')._grammarListInfoId).innerHTML.length > 0");
            }
        }

        /// <summary>
        /// In the browser: the vocabulary workshop's did-you-know button, clicked, lists the activities of its family.
        /// </summary>
        [Fact]
        public void VocabularyDidYouKnowClickedInTheBrowserListsItsActivities()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/WorkshopVocabulary.aspx");
                browser.Evaluate("window.clicked = true");
                browser.Click("Sys.Application.getComponents().filter(function(c) { return c._didYouKnowItemId; })[0].get_element()");
                browser.WaitFor("!window.clicked");
                Assert.Equal(true, browser.Evaluate("!!document.querySelector('a[href*=\"WorkShopType=VocabularyWorkshop&FamilyId=\"][href*=\"&ActivityType=\"]')"));
            }
        }

        /// <summary>
        /// In the browser: an activity started from a workshop's page, its "Back to workshop" button clicked, goes back to that
        /// workshop page (the page data's CurrentWorkshopPage), which lists its activities again, not the learning path.
        /// </summary>
        [Fact]
        public void BackToWorkshopReturnsToTheWorkshop()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/WorkshopWriting.aspx");
                browser.Click("document.querySelector('a[href*=\"WorkShopType=WritingWorkshop\"][href*=\"&ActivityType=20&\"]')");
                browser.WaitFor("/FreeMode\\.aspx/.test(location.pathname) && $find('ctl00_c_t_ctl00_subActivity0')");
                browser.Click("document.querySelector('.lessonButton')");
                browser.WaitFor("/WorkshopWriting\\.aspx$/.test(location.pathname) && document.querySelector('a[href*=\"WorkShopType=WritingWorkshop\"][href*=\"&ActivityType=20&\"]')");
            }
        }
    }
}
