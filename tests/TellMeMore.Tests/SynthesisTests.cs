using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Selvivik.TellMeMore.Types;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Synthesis pages, progression and certification tests, the test-server stand-in and the exports, behind the
    /// licence gate (ActivatedPupil), through the hosted site. The pupil's tracking is written with the statements
    /// DaActivity and DaWorkingSession use when activities are worked: a guided activity (3 items done, 2 correct,
    /// 65 minutes), a free-mode writing activity (2 done, 1 correct, 20 minutes), an accessed theme and, with
    /// DaConnectionSession's statements, a connection of 25 hours.
    /// </summary>
    public class SynthesisTests : IDisposable
    {
        private readonly SiteClient _client = new SiteClient();

        public SynthesisTests()
        {
            ActivatedPupil.Ensure();
            Tracking.Ensure();
            _client.LogOnToHome().Close();
        }

        public void Dispose()
        {
            Tracking.Clear();
        }

        private string Text(string path)
        {
            HttpWebResponse response = _client.Send(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Regex.Replace(SiteClient.Read(response), "(?s)<script.*?</script>|<[^>]+>", " ");
            return Regex.Replace(WebUtility.HtmlDecode(page), @"\s+", " ");
        }

        [Fact]
        public void SynthesisPagesShowThePupilsWork()
        {
            // Global: 85 minutes worked (guided and free), the skills chart, the level worked.
            string global = Text("TellMeMore/Learning/Synthesis/Synthesis.aspx");
            Assert.Contains("Global synthesis time repartition modes: Time hours: 1 25", global);
            Assert.Contains("Skills oral expression", global);
            Assert.Contains("Skills written expression", global);
            Assert.Contains("(en-GB) Level 1", global);
            // The weekly histograms (synthesis, home page with level): the week of the 25-hour connection, in hours.
            Assert.Matches(@"FifthWeek \w{3} \d{4}( 0)* 25\b", global);
            Assert.Matches(@"FifthWeek \w{3} \d{4}( 0)* 25\b", Text("TellMeMore/Learning/Default.aspx"));

            string guided = Text("TellMeMore/Learning/Synthesis/GuidedMode.aspx");
            Assert.Contains("Time hours: 1 05", guided);

            // Free mode: the writing workshop's row, half of its items correct, its 20 minutes (the one level worked) counted once.
            string free = Text("TellMeMore/Learning/Synthesis/FreeMode.aspx");
            Assert.Contains("Sample workshop writing 67 33 67% 50 50 50%", free);
            Assert.Contains("Time minuts: 20", free);

            // a grammar explanation read in the library (its list opens its first point) is listed as consulted
            var grammar = SiteClient.SubActivities(SiteClient.Read(_client.Send("TellMeMore/Library/Library.aspx?library=grammar")))
                .Single(s => s.ContainsKey("grammarPointListsEevntName"));
            _client.Callback(SiteClient.EnvironmentOf(grammar), (string)grammar["processorType"], (string)grammar["processorAssembly"],
                             (string)grammar["grammarPointListsEevntName"], "0", "12", "");
            string notions = Text("TellMeMore/Learning/Synthesis/ExplanationsAndThemes.aspx");
            Assert.Contains("(en-GB) Sample grammar point", notions);
            Assert.Contains("Sample DialogueExpressionWithoutReco", notions);
        }

        [Fact]
        public void FreeModeTimeIsTheSumOverTheWorkshopTypesWorked()
        {
            // beside the writing workshop's 20 minutes, 10 minutes in the listening workshop
            using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
            {
                connection.Open();
                Tracking.Activity(connection, Tracking.Ensure(), "Free", "SYNTHESIS-TEST-FREE-2", "01000001000300000001", 1, 1, TimeSpan.FromMinutes(10), DateTime.UtcNow);
            }
            Assert.Contains("Time minuts: 30", Text("TellMeMore/Learning/Synthesis/FreeMode.aspx"));
        }

        [Fact]
        public void AGrammarPointOpenedThroughAGrammarLinkIsListedAsConsulted()
        {
            // the writing workshop's dictation links to the sample's grammar point, which the link window opens (as in
            // FreeModeTests.ALinkOfAnActivityOpensItsWindow)
            string dictation = WebUtility.HtmlDecode(Regex.Match(SiteClient.Read(_client.Send("TellMeMore/FreeMode/WorkshopWriting.aspx")),
                "href=\"(FreeMode\\.aspx\\?WorkShopType=WritingWorkshop&[^\"]*ActivityType=20&[^\"]*)\"").Groups[1].Value);
            var opener = SiteClient.SubActivities(SiteClient.Read(_client.Send("TellMeMore/FreeMode/" + dictation)))[0];
            _client.Send("TellMeMore/Learning/LinkWindow.aspx?openerid=" + Uri.EscapeDataString((string)opener["pageHistoryId"]) + "&linkownerid=" + opener["activityId"]
                         + "&linkid=" + global::SampleProduct.Program.ActivityId(ActivityType.GrammarLink) + (int)ActivityType.GrammarLink).Close();
            Assert.Contains("(en-GB) Sample grammar point", Text("TellMeMore/Learning/Synthesis/ExplanationsAndThemes.aspx"));
        }

        /// <summary>
        /// What a page asks for of the theme answers 200: the 30 style sheets it links (ASP.Default) and, on the guided-mode
        /// synthesis, the icon of a sequence without a thumbnail (GuidedMode_03.png).
        /// </summary>
        [Fact]
        public void ThemeStyleSheetsAndIconThePageAsksForAreServed()
        {
            const string Guided = "TellMeMore/Learning/Synthesis/GuidedMode.aspx";
            string page = SiteClient.Read(_client.Send(Guided));
            MatchCollection links = Regex.Matches(page, "<link href=\"([^\"]+)\" type=\"text/css\"");
            Assert.Equal(30, links.Count);
            Match icon = Regex.Match(page, "src=\"([^\"]+/GuidedMode_03\\.png)\"");
            Assert.True(icon.Success);
            foreach (string path in new[] { icon }.Concat(links.Cast<Match>()).Select(m => m.Groups[1].Value))
            {
                using (HttpWebResponse response = _client.Send(new Uri(new Uri(SiteClient.Site, Guided), path).AbsoluteUri))
                {
                    Assert.True(response.StatusCode == HttpStatusCode.OK, path);
                }
            }
        }

        /// <summary>
        /// The desktop window's way with a test: the page's launch button writes the test and mark addresses (the
        /// test server's, from the product's activation_url), the test is taken there, the mark fetched and handed to
        /// the page's SetScoreFromTmmBrowser, which posts it back to the tests control.
        /// </summary>
        private string TakeTest(string path, string launchButton, int correctAnswers)
        {
            string page = SiteClient.Read(_client.Send(path));
            page = SiteClient.Read(_client.Send(path, SiteClient.PostBack(page, launchButton)));
            string testUrl = WebUtility.HtmlDecode(Regex.Match(page, "id=\"LaunchTestUrlForTmmBrowser\" value=\"([^\"]+)\"").Groups[1].Value);
            string markUrl = WebUtility.HtmlDecode(Regex.Match(page, "id=\"GetScoreUrlForTmmBrowser\" value=\"([^\"]+)\"").Groups[1].Value);
            Assert.StartsWith(new Uri(SiteClient.Site, "/activation/").ToString(), testUrl);
            Assert.Contains("function SetScoreFromTmmBrowser", page);

            using (WebClient browser = new WebClient())
            {
                // The test server's form: one question a glossary word, its translation among the choices.
                string test = browser.DownloadString(testUrl);
                MatchCollection words = Regex.Matches(test, "<legend>([^<]+)</legend>");
                Assert.True(words.Count >= correctAnswers);
                string answers = "";
                for (int i = 0; i < words.Count; i++)
                {
                    string word = WebUtility.HtmlDecode(words[i].Groups[1].Value);
                    answers += "&" + Uri.EscapeDataString(word) + "=" + Uri.EscapeDataString(i < correctAnswers ? "(en-GB) " + word : "-");
                }
                browser.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                browser.UploadString(testUrl, answers.Substring(1));
                string mark = browser.DownloadString(markUrl);

                string viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
                string form = "__EVENTTARGET=" + Uri.EscapeDataString(SiteClient.Form.TrimEnd('$')) + "&__EVENTARGUMENT=" + Uri.EscapeDataString(mark)
                              + "&__VIEWSTATE=" + Uri.EscapeDataString(viewState);
                using (HttpWebResponse response = _client.Send(path, form))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                }
                return mark;
            }
        }

        [Fact]
        public void ProgressionAndCertificationScoresAreStoredAndListed()
        {
            Assert.Equal("6", TakeTest("TellMeMore/Learning/Tests/ProgressionTests.aspx", "btnLaunchTest", 3));
            Assert.Contains("6", Text("TellMeMore/Learning/Tests/ProgressionTests.aspx"));

            Assert.Equal("2/5", TakeTest("TellMeMore/Learning/Tests/CertificationTests.aspx", "ucTestResultOne$btnLaunchTest", 2));
            string certification = Text("TellMeMore/Learning/Tests/CertificationTests.aspx");
            Assert.Contains("Certification score: 2", certification);
        }

        private string Callback(string page, string eventName, params string[] arguments)
        {
            string history = Regex.Match(page, "\"pageHistoryId\":\"([^\"]+)\"").Groups[1].Value;
            return _client.Callback(new[] { Uri.EscapeDataString(history), "__Page" }, "Selvivik.TellMeMore.Web.TellMeMore.Learning.LoaderProcessor",
                                    "Selvivik.TellMeMore.WebApplication", eventName, arguments);
        }

        /// <summary>Starts an export as the export dialogue's script does and follows it until it ends.</summary>
        private string Export(string page, string eventName, string items, bool cancel = false)
        {
            string process = Regex.Match(Callback(page, eventName, "export", items), "\"Result\":\"([^;\"]+);").Groups[1].Value;
            Assert.NotEmpty(process);
            if (cancel)
            {
                Callback(page, "CancelExportProcess", "get", process);
            }
            string state = "";
            for (int i = 0; i < 60 && !Regex.IsMatch(state, ";(Done|Canceled);"); i++)
            {
                System.Threading.Thread.Sleep(500);
                state = Callback(page, "GetExportProcess", "get", process);
            }
            return state;
        }

        /// <summary>Downloads the track of an item of an ended export: a WAV file, its length.</summary>
        private long TrackLength(string state, string item)
        {
            Match track = Regex.Match(state, Regex.Escape(item) + @"\|Done\|\d+\|\d+\|\?type=export&processId=([^&]+)&filename=([^;""]+)");
            Assert.True(track.Success, state);
            using (HttpWebResponse file = _client.Send("MediumHandler.ashx?type=export&processId=" + track.Groups[1].Value + "&filename=" + Uri.EscapeDataString(track.Groups[2].Value)))
            using (System.IO.MemoryStream bytes = new System.IO.MemoryStream())
            {
                file.GetResponseStream().CopyTo(bytes);
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(bytes.ToArray(), 0, 4));
                return bytes.Length;
            }
        }

        [Fact]
        public void AudioExportsRunAndAreFollowedCancelledAndDownloaded()
        {
            string guided = SiteClient.Read(_client.Send("TellMeMore/Learning/Loader.aspx?cp=AudioAndPDAExports/GuidedModeAudioAndPDA&t=2"));
            Assert.Contains("value=\"SEQ0001\"", guided);
            // each sequence's track holds sound (SEQ0002 holds SEQ0001's dictation), more than a WAV header's 44 bytes
            string done = Export(guided, "ExportAudioForSequences", "SEQ0001,SEQ0002");
            Assert.Contains("SEQ0001|Done|9|9|", done);
            Assert.True(TrackLength(done, "SEQ0001") > 44 && TrackLength(done, "SEQ0002") > 44, done);
            // A cancel reaches the export between two tracks; an export that ends first (a few small tracks) is started again.
            string cancelled = "";
            for (int attempt = 0; attempt < 3 && !cancelled.Contains(";Canceled;"); attempt++)
            {
                cancelled = Export(guided, "ExportAudioForSequences", "SEQ0001,SEQ0002", true);
            }
            Assert.Contains(";Canceled;", cancelled);

            // Free-mode audio: the topic workshop's export button (its topic, the free mode's export) opens the pupil's topics
            // (the address its script builds), exported to the end; the topic's dictation gives its track sound.
            Match button = Regex.Match(SiteClient.Read(_client.Send("TellMeMore/FreeMode/WorkshopTopic.aspx")), "\\{[^{}]*\"exportItemId\":\"(WK_THEMATIC_1)\"[^{}]*\\}");
            Assert.Contains("\"modeType\":1", button.Value);
            string free = SiteClient.Read(_client.Send("TellMeMore/Learning/Loader.aspx?cl=1&cp=AudioAndPDAExports%2FFreeModeAudio&t=2&sid=" + button.Groups[1].Value));
            Assert.Contains("value=\"WK_THEMATIC_1\"", free);
            Assert.True(TrackLength(Export(free, "ExportAudioForTopics", "WK_THEMATIC_1"), "WK_THEMATIC_1") > 44);
        }

        /// <summary>The guided export's dialogue shares the level's lessons (the sample's two) between its columns, one each.</summary>
        [Fact]
        public void GuidedExportSharesTheLevelsSequencesBetweenItsColumns()
        {
            string guided = SiteClient.Read(_client.Send("TellMeMore/Learning/Loader.aspx?cp=AudioAndPDAExports/GuidedModeAudioAndPDA&t=2"));
            Assert.Contains("tmmGuidedModeDataListLeft", Regex.Match(guided, "<input[^>]*value=\"SEQ0001\"[^>]*>").Value);
            Assert.Contains("tmmGuidedModeDataListRight", Regex.Match(guided, "<input[^>]*value=\"SEQ0002\"[^>]*>").Value);
        }

        [Fact]
        public void PdaExportRunsAndItsCabinetIsDownloaded()
        {
            // The sample's PDA lessons, packed by the cab wizard's stand-in (stubs/CabWiz).
            string guided = SiteClient.Read(_client.Send("TellMeMore/Learning/Loader.aspx?cp=AudioAndPDAExports/GuidedModeAudioAndPDA&t=2"));
            Match cab = Regex.Match(Export(guided, "ExportPDAForSequences", "SEQ0001,SEQ0002"), @"SEQ0002\|Done\|5\|5\|\?type=export&processId=([^&]+)&filename=mycab\.cab");
            Assert.True(cab.Success);
            using (HttpWebResponse file = _client.Send("MediumHandler.ashx?type=export&processId=" + cab.Groups[1].Value + "&filename=mycab.cab"))
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(file.GetResponseStream()))
            {
                Assert.Equal("MSCF", System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4)));
            }
        }

        /// <summary>
        /// In the browser: the export dialogue in the window that the sequence page's export button opens; its export,
        /// stopped with the mouse, is canceled: the cancel's callback is answered, then the window closes (closed first, it
        /// aborted the callback). The sample's export ends some 50 ms after it starts, before a click's cancel can reach it:
        /// the process ends Done or Canceled as the two meet.
        /// </summary>
        [Fact]
        public void AudioExportStoppedInItsWindowIsCanceledBeforeItCloses()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001");
                const string Button = "Sys.Application.getComponents().filter(function(c) { return c.exportAudio; })[0]";
                browser.Click("$get(" + Button + ".get_id())");
                browser.Click("$find(" + Button + "._menuBehaviorId).get_element().getElementsByTagName('a')[0]");
                browser.SwitchToWindow("/Loader\\.aspx");
                browser.WaitFor("document.querySelector('a[href$=\"exportAudio()\"]')");
                browser.Click("document.querySelector('a[href$=\"exportAudio()\"]')");
                browser.WaitFor("document.querySelector('.exportProgress a.stopExport')");
                // the status of the cancel's answer is kept in the window that opened the dialogue
                browser.Evaluate("Sys.Net.WebRequestManager.add_completedRequest(function(e) { if (/CancelExportProcess/.test(e.get_webRequest().get_body())) opener.cancelAnswer = e.get_statusCode(); })");
                browser.Click("document.querySelector('.exportProgress a.stopExport')");
                browser.SwitchToWindow("/TrainingPage\\.aspx");
                browser.WaitFor(Button + ".exportWindow.closed");
                Assert.Equal(200, browser.Evaluate("window.cancelAnswer"));
            }
        }

        /// <summary>Tracking rows as DaActivity.INSERT_TRACKING… and DaWorkingSession.INSERT write them.</summary>
        private static class Tracking
        {
            public static object Ensure()
            {
                object project = Clear();
                using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
                {
                    connection.Open();
                    DateTime now = DateTime.UtcNow;
                    Activity(connection, project, "Guided", "SYNTHESIS-TEST-GUIDED", "01000001000100000001", 2, 3, TimeSpan.FromMinutes(65), now);
                    Execute(connection, "INSERT INTO j_tracking_cells(trackingID, learning_pathID, sequenceID, cellID) VALUES (@track, @path, @seq, @cell)",
                            "track", "SYNTHESIS-TEST-GUIDED", "path", "LP0001", "seq", "SEQ0001", "cell", "CELL0001");
                    Activity(connection, project, "Free", "SYNTHESIS-TEST-FREE", "01000001003700000001", 1, 2, TimeSpan.FromMinutes(20), now);
                    Execute(connection, "insert into t_tracking_notions VALUES (@tracking_notionID, @learning_projectID, @notion_typeID, @last_access, @notionID)",
                            "tracking_notionID", "SYNTHESIS-TEST-THEME", "learning_projectID", project, "notion_typeID", "Thematic", "last_access", now, "notionID", "01000001000100000001");
                    // A connection of 25 hours, as DaConnectionSession.INSERT and INSERT_LEARNING_PROJECT_CONNECTION write it.
                    Execute(connection, "INSERT INTO t_connection_sessions(connection_sessionID, userID, weekID, heartbeat_start, heartbeat_end, duration, current_start, current_duration) SELECT @session, userID, NULL, @start, @end, @dur, @start, @dur FROM t_users WHERE user_name = @name",
                            "session", "SYNTHESIS-TEST-CONNECTION", "start", now.AddHours(-25), "end", now, "dur", TimeSpan.FromHours(25).Ticks, "name", SiteClient.Pupil);
                    Execute(connection, "INSERT INTO j_connection_session_pupils(connection_sessionID, learning_projectID) VALUES (@session, @proj)", "session", "SYNTHESIS-TEST-CONNECTION", "proj", project);
                }
                return project;
            }

            /// <summary>
            /// The figures are this work's alone: the pupil's guided and free-mode tracking and accessed notions (other tests' and this one's)
            /// are taken away, so that neither these rows nor other tests' work add to the other's.
            /// </summary>
            public static object Clear()
            {
                using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
                {
                    connection.Open();
                    object project = Scalar(connection, "SELECT l.learning_project_pupilID FROM j_learning_projects_pupils l, j_users_actors a, t_users u WHERE u.user_name = @name AND a.userID = u.userID AND a.actorID = 'Pupil' AND a.user_actorID = l.user_actorID AND l.disciplineID = '00001' AND l.active = 1",
                                            "name", SiteClient.Pupil);
                    Execute(connection, "DELETE T, C, J, S, W FROM t_tracking T LEFT JOIN j_tracking_cells C ON C.trackingID = T.trackingID LEFT JOIN j_tracking_activities_items J ON J.trackingID = T.trackingID LEFT JOIN t_tracking_subactivities_items S ON S.tracking_activity_itemID = J.tracking_activity_itemID LEFT JOIN t_tracking_working_sessions W ON W.tracking_activity_itemID = J.tracking_activity_itemID WHERE T.learning_projectID = @proj AND T.navigation_modeID IN ('Free', 'Guided')",
                            "proj", project);
                    Execute(connection, "DELETE N, M FROM t_tracking_notions N LEFT JOIN j_tracking_notion_navigation_modes M ON M.tracking_notionID = N.tracking_notionID WHERE N.learning_projectID = @proj",
                            "proj", project);
                    Execute(connection, "DELETE S, P FROM t_connection_sessions S, j_connection_session_pupils P WHERE P.connection_sessionID = S.connection_sessionID AND P.learning_projectID = @proj", "proj", project);
                    return project;
                }
            }

            public static void Activity(MySqlConnection connection, object project, string mode, string track, string activity, int correct, int done, TimeSpan duration, DateTime now)
            {
                Execute(connection, "INSERT INTO t_tracking(trackingID, learning_projectID, navigation_modeID, creation_date, link_from) VALUES (@track, @proj, @nav, @date, @link)",
                        "track", track, "proj", project, "nav", mode, "date", now, "link", null);
                Execute(connection, "INSERT INTO j_tracking_activities_items(tracking_activity_itemID, trackingID, ref_activityID, subactivity_key) VALUES (@item, @track, @act, @subKey)",
                        "item", track + "-ITEM", "track", track, "act", activity, "subKey", null);
                Execute(connection, "INSERT INTO t_tracking_subactivities_items(tracking_subactivity_itemID, tracking_activity_itemID, ref_subactivityID, total_tries_count, number_of_subactivity_completion, items_correct, items_done, complete, creation_date) VALUES (@sub, @track, @ref, @tot, @compl, @corr, @done, @complete, @date)",
                        "sub", track + "-SUB", "track", track + "-ITEM", "ref", "0", "tot", 1, "compl", 1, "corr", correct, "done", done, "complete", 1, "date", now);
                Execute(connection, "INSERT INTO t_tracking_working_sessions(tracking_working_sessionID, tracking_activity_itemID, heartbeat_start, heartbeat_end, duration, current_start, current_duration, real_duration) VALUES(@session, @track, @start, @end, @dur, @current_start, @current_duration, @real_duration)",
                        "session", track + "-SESSION", "track", track + "-ITEM", "start", now - duration, "end", now, "dur", duration.Ticks,
                        "current_start", now - duration, "current_duration", duration.Ticks, "real_duration", duration.Ticks);
            }

            private static MySqlCommand Command(MySqlConnection connection, string sql, object[] parameters)
            {
                MySqlCommand command = new MySqlCommand(sql, connection);
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    command.Parameters.AddWithValue("@" + parameters[i], parameters[i + 1]);
                }
                return command;
            }

            private static object Scalar(MySqlConnection connection, string sql, params object[] parameters)
            {
                using (MySqlCommand command = Command(connection, sql, parameters))
                {
                    return command.ExecuteScalar();
                }
            }

            private static void Execute(MySqlConnection connection, string sql, params object[] parameters)
            {
                using (MySqlCommand command = Command(connection, sql, parameters))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// In the browser: the sequence page's export button, its audio item clicked, opens the export dialogue (in the
        /// same window here); the export begun there shows its progress, then its tracks' downloads, which answer with the file.
        /// </summary>
        [Fact]
        public void AudioExportStartedFromTheExportButtonOffersItsDownloadInTheBrowser()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001");
                const string Button = "Sys.Application.getComponents().filter(function(c) { return c.exportAudio; })[0]";
                browser.Evaluate("window.open = function(url) { location.href = url; }");
                browser.Click("$get(" + Button + ".get_id())");
                browser.Click("$find(" + Button + "._menuBehaviorId).get_element().getElementsByTagName('a')[0]");
                browser.WaitFor("/Loader\\.aspx$/.test(location.pathname) && document.querySelector('a[href$=\"exportAudio()\"]')");
                browser.Click("document.querySelector('a[href$=\"exportAudio()\"]')");
                browser.WaitFor("document.querySelector('.exportProgress progress') && document.querySelector('.exportProgress a.download')");
                Assert.Equal("RIFF", browser.Evaluate("var x = new XMLHttpRequest(); x.open('GET', document.querySelector('.exportProgress a.download').href, false);"
                    + " x.overrideMimeType('text/plain; charset=x-user-defined'); x.send(); x.responseText.substr(0, 4)"));
            }
        }

        /// <summary>
        /// In the browser: the home page takes the positioning test's mark as the desktop window hands it to its
        /// SetScoreFromTmmBrowser ("correct/total") and stores it as the pupil's level test.
        /// </summary>
        [Fact]
        public void PositioningTestMarkHandedToTheHomePageIsStored()
        {
            Func<object> levelTests = () =>
            {
                using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
                using (MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM t_pupils_tests WHERE pupil_test_typeID = 'Level' AND score = 3 AND max_score = 4", connection))
                {
                    connection.Open();
                    return command.ExecuteScalar();
                }
            };
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                long before = (long)levelTests();
                browser.Evaluate("window.handed = true; SetScoreFromTmmBrowser('3/4')");
                browser.WaitFor("!window.handed");
                Assert.Equal(before + 1, (long)levelTests());
            }
        }
    }
}
