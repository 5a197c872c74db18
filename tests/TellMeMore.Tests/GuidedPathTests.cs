using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The guided path behind the licence gate, through the hosted site: the pupil holds the state a successful
    /// activation of level 1 leaves (ActivatedPupil); activities start from TrainingPage.aspx and are answered by the
    /// callbacks their script sends.
    /// </summary>
    public class GuidedPathTests
    {
        private const string Sequence1 = "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001";
        private const string Sequence2 = "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0002&lpId=LP0001";
        private readonly SiteClient _client = new SiteClient();

        public GuidedPathTests()
        {
            ActivatedPupil.Ensure();
        }

        /// <summary>A postback of the page as __doPostBack sends it.</summary>
        private string Post(string path, string page, string target, string argument)
        {
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            return SiteClient.Read(_client.Send(path, "__EVENTTARGET=" + Uri.EscapeDataString(target) + "&__EVENTARGUMENT=" + Uri.EscapeDataString(argument)
                                                      + "&__VIEWSTATE=" + field("__VIEWSTATE") + "&__hdnPageId=" + field("__hdnPageId")));
        }

        /// <summary>The pupil opens the sequence page and clicks the cell: the page of its activity.</summary>
        private string OpenCell(string sequencePath, string cell)
        {
            _client.LogOnToHome().Close();
            string page = SiteClient.Read(_client.Send(sequencePath));
            Match click = Regex.Match(page, @"__doPostBack\('([^']+)','(openCell\|SEQ000\d%7c" + cell + @")'\)");
            Assert.True(click.Success, "the sequence page offers " + cell);
            return Post(sequencePath, page, click.Groups[1].Value, click.Groups[2].Value);
        }

        private static string SubActivityCallback(SiteClient client, Dictionary<string, object> subActivity, string eventName, params string[] arguments)
        {
            return client.Callback(SiteClient.EnvironmentOf(subActivity), (string)subActivity["processorType"], (string)subActivity["processorAssembly"], eventName, arguments);
        }

        private static long Count(string sql, params object[] parameters)
        {
            return Convert.ToInt64(ActivatedPupil.Scalar(sql, parameters));
        }

        [Fact]
        public void ActivatedPupilsHomeShowsHisLevel()
        {
            HttpWebResponse response = _client.LogOnToHome();
            Assert.Equal("/TellMeMore/TellMeMore/Learning/Default.aspx", response.ResponseUri.AbsolutePath);
            string home = SiteClient.Read(response);
            Assert.DoesNotContain("btnGoLevelList", home);
            Assert.Contains("btnResume", home);
        }

        /// <summary>
        /// The sample product must be activated (MustActivate): level 2, not activated, chosen from the level list is
        /// refused by the list's activation check (the licence stand-in activates none), and the pupil's levels stay.
        /// </summary>
        [Fact]
        public void LevelNotActivatedChosenFromTheListIsRefused()
        {
            const string Levels = "TellMeMore/Learning/Default.aspx?type=04";
            const string Rows = "SELECT GROUP_CONCAT(LPL.learning_levelID, LPL.current_level) FROM j_learning_projects_pupils_levels LPL JOIN j_learning_projects_pupils LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID JOIN j_users_actors UA ON UA.user_actorID = LPP.user_actorID JOIN t_users U ON U.userID = UA.userID WHERE U.user_name = @n";
            object before = ActivatedPupil.Scalar(Rows, "n", SiteClient.Pupil);
            _client.LogOnToHome().Close();
            string page = SiteClient.Read(_client.Send(Levels));
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            page = SiteClient.Read(_client.Send(Levels, "__EVENTTARGET=ctl00%24c%24d%24ctl00%24btnActiviteLevel&__EVENTARGUMENT=&__VIEWSTATE=" + field("__VIEWSTATE")
                                                        + "&__hdnPageId=" + field("__hdnPageId") + "&ctl00%24c%24d%24ctl00%24levelList%24ctl00=1"));
            Assert.Contains("inactiv level selected title", page);
            Assert.DoesNotContain("errorPopUp", page);
            Assert.Equal(before, ActivatedPupil.Scalar(Rows, "n", SiteClient.Pupil));
        }

        [Fact]
        public void TrainingPageOpensASequenceAndStartsACell()
        {
            string page = OpenCell(Sequence1, "CELL0017");
            Assert.DoesNotContain("errorPopUp", page);
            Assert.Equal("01000001001700000001", (string)SiteClient.SubActivities(page).Single()["activityId"]);
            // the medium word association's two words have texts of their own
            Assert.All(new[] { "text1", "text2" }, text => Assert.Contains("Sample MediumWordAssociationWithoutReco " + text, page));
        }

        [Fact]
        public void ExerciseAnsweredRightAndWrongIsCorrectedAndTracked()
        {
            // MediumWordAssociationWithoutReco: one choice among the mixed words is right.
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence1, "CELL0017")).Single();
            string[] answers = { SubActivityCallback(_client, subActivity, "correctUserAnswer", "0"), SubActivityCallback(_client, subActivity, "correctUserAnswer", "1") };
            Assert.All(answers, answer => Assert.StartsWith("s{", answer));
            Assert.Single(answers, answer => answer.Contains("\"Result\":{\"index\":-1}"));
            Assert.Single(answers, answer => Regex.IsMatch(answer, "\"Result\":\\{\"index\":[01]\\}"));

            string session = (string)subActivity["trackingId"];
            Assert.Equal(2, Count("SELECT COUNT(*) FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @s", "s", session));
            // The item's score is that of the latest answer.
            Assert.Equal(answers[1].Contains("\"index\":-1") ? 1 : 0, Count("SELECT i.items_correct FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_working_sessions w ON w.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE w.tracking_working_sessionID = @s", "s", session));
            // The right answer (no mistake) completes the item.
            Assert.Equal(1, Count("SELECT i.complete FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_working_sessions w ON w.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE w.tracking_working_sessionID = @s", "s", session));
            Assert.Equal(session, ActivatedPupil.Scalar("SELECT current_working_sessionID FROM t_users WHERE user_name = @n", "n", SiteClient.Pupil));
        }

        [Fact]
        public void ConsultationIsTracked()
        {
            // RolePlayingVideoSupport: a click on a paragraph's button consults it.
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence2, "CELL0038")).Single();
            Assert.StartsWith("s{", SubActivityCallback(_client, subActivity, "consult", "0"));

            string session = (string)subActivity["trackingId"];
            Assert.Equal(1, Count("SELECT COUNT(*) FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @s", "s", session));
            Assert.Equal(1, Count("SELECT i.items_done FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_production p ON p.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE p.tracking_working_sessionID = @s", "s", session));
        }

        /// <summary>
        /// The video question in the browser: its proposals are shown (built once their data are loaded) with check boxes,
        /// two ticked stay ticked and one ticked again is unticked; every
        /// proposal chosen is marked wrong where it is wrong, then the right ones alone are marked right and scored 100%.
        /// </summary>
        [Fact]
        public void QuestionAnsweredInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "$find('ctl00_c_t_ctl00_subActivity0')";
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(new Uri(SiteClient.Site, Sequence2).ToString());
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|SEQ0002%7cCELL0026')");
                browser.WaitFor(Sub + " && " + Sub + "._group() && " + Sub + "._group().getItems().length == 4");
                const string Boxes = "document.querySelectorAll('#ctl00_c_t_ctl00_subActivity0 input[type=checkbox]')";
                Action<IEnumerable<int>> tick = indexes => { foreach (int i in indexes) browser.Click(Boxes + "[" + i + "]"); };
                tick(new[] { 0, 1, 1, 2 });
                Assert.Equal("true,false,true 2", browser.Evaluate("Array.prototype.map.call([0, 1, 2], function(i) { return " + Boxes + "[i].checked; }).join() + ' ' + " + Sub + "._group().getSelectedIndexes().length"));
                Func<string> answer = () =>
                {
                    browser.Click("$get(" + Sub + "._correctionButtonId)");
                    browser.WaitFor("(function() { for (var i = 0; i < 4; i++) if (/good|bad/.test(" + Sub + "._group().getItemByIndex(i).get_element().className)) return true; })()");
                    return (string)browser.Evaluate("var group = " + Sub + "._group(), marks = []; for (var i = 0; i < 4; i++) marks.push(/good/.test(group.getItemByIndex(i).get_element().className) ? i : -1); marks.join(',')");
                };
                tick(new[] { 1, 3 });
                string right = answer();
                Assert.Matches("-1", right);
                tick(Enumerable.Range(0, 4).Where(i => right.Split(',')[i] == "-1"));
                answer();
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
        }

        /// <summary>
        /// Activities in the browser, used as a pupil uses them with the mouse and keys (S: the sub-activity's client control;
        /// click: an element clicked once there, typed: keys typed then, mouseClick: another element clicked once there); their scripts send
        /// their host id, under which the processor keeps its state. The grammar explanation (its point consulted) and the key grammar list
        /// their points; the key vocabulary lists its words and is tracked as consulted; the maps show the map chosen
        /// (its layers and pictograms; a layer's box clicked hides the layer, the zoom bar's zoom in clicked scales the map by its next zoom), the map opens with its layers (its consultation accepted); the cultural card's tab chosen is tracked; the
        /// writing typed and confirmed is tracked.
        /// </summary>
        [Theory]
        [InlineData("CELL0029", null, null, null, "/Selection result number: 1/.test(document.body.innerHTML) && PI == '100%'")]
        [InlineData("CELL0032", null, null, null, "/Sample grammar point/.test(document.body.innerHTML)")]
        [InlineData("CELL0031", null, null, null, "/apple/.test(document.body.innerHTML) && PI == '100%'")]
        [InlineData("CELL0046", "$get(S._layerListId).querySelector('input')", null,
            "$get(S._mapPanelId).querySelector('.mapLayer').style.display == 'none' && $get(S._levelZoomBarId + '|ZoomIn')",
            "/Pictograms/.test(document.body.innerHTML) && $get(S._mapPanelId).style.transform == 'scale(2)'")]
        [InlineData("CELL0049", null, null, null, "/Pictograms/.test(document.body.innerHTML) && PI == '100%'")]
        [InlineData("CELL0045", "S.$(S._completeCardsId)", null, null, "PI == '100%'")]
        [InlineData("CELL0037", "S.getInput()", "one two three", "$get(S._solutionButtonId)", "S.getInput().readOnly && PI == '100%'")]
        public void ActivityWorksInTheBrowser(string cell, string click, string typed, string mouseClick, string shown)
        {
            Func<string, string> names = script => script.Replace("S.", "$find('ctl00_c_t_ctl00_subActivity0').")
                .Replace("PI", "$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML");
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(new Uri(SiteClient.Site, Sequence2).ToString());
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|SEQ0002%7c" + cell + "')");
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0')");
                Action<string> clickOnceThere = element =>
                {
                    if (element != null)
                    {
                        browser.WaitFor(names(element));
                        browser.Click(names(element));
                    }
                };
                clickOnceThere(click);
                browser.Type(typed ?? "");
                clickOnceThere(mouseClick);
                browser.WaitFor(names(shown));
                Assert.EndsWith("/TrainingPage.aspx", (string)browser.Evaluate("location.pathname"));
            }
        }

        /// <summary>
        /// The activity's next button: the next cell; past the last cell of a sequence the first activity of the next
        /// sequence; past the last sequence of the pupil's last level nowhere (the activity stays).
        /// </summary>
        [Theory]
        [InlineData(Sequence1, "CELL0017", "01000001001800000001", "SEQ0001", "CELL0018")]
        [InlineData(Sequence1, "CELL0025", "01000001002600000001", "SEQ0002", "CELL0026")]
        [InlineData(Sequence2, "CELL0050", "01000001005000000001", "SEQ0002", "CELL0050")]
        public void NextActivityReachesTheNextCell(string sequence, string cell, string nextActivity, string lastSequence, string lastCell)
        {
            string page = OpenCell(sequence, cell);
            Match next = Regex.Match(page, @"__doPostBack\('([^']+\$activityInformation\$ctl01\$ctl00)',''\)");
            Assert.True(next.Success, "the activity offers its next button");
            page = Post(sequence, page, next.Groups[1].Value, "");
            Assert.Equal(nextActivity, (string)SiteClient.SubActivities(page).Single()["activityId"]);
            Assert.Equal(lastSequence + lastCell, ActivatedPupil.Scalar("SELECT CONCAT(LPL.last_sequenceID, LPL.last_cellID) FROM j_learning_projects_pupils_levels LPL JOIN j_learning_projects_pupils LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID JOIN j_users_actors UA ON UA.user_actorID = LPP.user_actorID JOIN t_users U ON U.userID = UA.userID WHERE U.user_name = @n AND LPL.current_level = 1", "n", SiteClient.Pupil));
        }

        /// <summary>
        /// The arrow beside the next button (an empty link, sized by the theme), clicked with the mouse, opens the navigation
        /// menu, whose "Next different activity" item reaches the next cell.
        /// </summary>
        [Fact]
        public void NextButtonArrowOpensTheNavigationMenu()
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(new Uri(SiteClient.Site, Sequence1).ToString());
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|SEQ0001%7cCELL0017')");
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0')");
                browser.Click("$get('ctl00_c_t_ctl00_activityInformation_ctl01_ctl01')");
                browser.Click("Array.prototype.filter.call($get('ctl00_c_t_ctl00_activityInformation_ctl01_navigationMenu').querySelectorAll('a'), function(a) { return a.textContent == 'Next different activity'; })[0]");
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0') && $find('ctl00_c_t_ctl00_subActivity0')._activityId == '01000001001800000001'");
            }
        }

        /// <summary>The home page's Resume after an activity: the sequence page of the last sequence, its suggested cell the last one.</summary>
        [Fact]
        public void ResumeOpensTheLastSequenceAtTheLastCell()
        {
            string page = OpenCell(Sequence1, "CELL0017");
            Post(Sequence1, page, Regex.Match(page, @"__doPostBack\('([^']+\$activityInformation\$ctl01\$ctl00)',''\)").Groups[1].Value, "");
            const string Home = "TellMeMore/Learning/Default.aspx";
            string home = SiteClient.Read(_client.Send(Home));
            HttpWebResponse resumed = _client.Send(Home, "__EVENTTARGET=" + Uri.EscapeDataString(Regex.Match(home, @"__doPostBack\('([^']*btnResume)'").Groups[1].Value)
                                                         + "&__EVENTARGUMENT=&__VIEWSTATE=" + Uri.EscapeDataString(Regex.Match(home, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value)
                                                         + "&__hdnPageId=" + Uri.EscapeDataString(Regex.Match(home, "id=\"__hdnPageId\" value=\"([^\"]*)\"").Groups[1].Value));
            string location = resumed.Headers["Location"];
            Assert.Contains("TrainingPage.aspx?type=01&sid=SEQ0001&", location);
            Assert.Equal("SEQ0001%7cCELL0018", Regex.Match(SiteClient.Read(_client.Send(new Uri(resumed.ResponseUri, location).ToString())), @"'openCell\|([^']+)'").Groups[1].Value);
        }

        /// <summary>The Resume's address names no session (the sequence page reads the home's data of its own session): the page shows the lesson's title.</summary>
        [Fact]
        public void ResumeAddressCarriesNoSessionAndTheLessonKeepsItsTitle()
        {
            string home = SiteClient.Read(_client.LogOnToHome());
            Uri location;
            using (HttpWebResponse resumed = _client.Send("TellMeMore/Learning/Default.aspx", "__EVENTTARGET=" + Uri.EscapeDataString(Regex.Match(home, @"__doPostBack\('([^']*btnResume)'").Groups[1].Value)
                                                         + "&__EVENTARGUMENT=&__VIEWSTATE=" + Uri.EscapeDataString(Regex.Match(home, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value)
                                                         + "&__hdnPageId=" + Uri.EscapeDataString(Regex.Match(home, "id=\"__hdnPageId\" value=\"([^\"]*)\"").Groups[1].Value)))
            {
                location = new Uri(resumed.ResponseUri, resumed.Headers["Location"]);
            }
            Assert.DoesNotContain("SessionID", location.Query);
            string lesson = SiteClient.Read(_client.Send(location.ToString()));
            Assert.Matches("id=\"[^\"]*lblTitle\"[^>]*>[^<]+<", lesson);
        }

        /// <summary>
        /// The speaking cells with recognition in the browser, pronunciation (sentence, phoneme, word) and dubbing: each opens
        /// from the training page with its sub-activity and the speech recognition (the curves' data split in three, the
        /// word read from the glossary); a recording, which no engine makes, ends in the microphone error, and the panel's
        /// message closes (the phoneme's record button is in its second step, which its continue button shows; its panel
        /// shows no message); a recording that the window's engine recognizes is scored (the word's was sent under its bad
        /// word's index, -1, as the sub-activity's and ended on the error page).
        /// </summary>
        [Theory]
        [InlineData(Sequence1, "CELL0007")]
        [InlineData(Sequence1, "CELL0012")]
        [InlineData(Sequence1, "CELL0013")]
        [InlineData(Sequence2, "CELL0035")]
        public void RecordingEndsInTheMicrophoneError(string sequence, string cell)
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(new Uri(SiteClient.Site, sequence).ToString());
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|" + Regex.Match(sequence, "SEQ\\d+").Value + "%7c" + cell + "')");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Sub + "').get_id && $find('SpeechRecognitionBehavior1')");
                bool phoneme = cell == "CELL0012";
                if (phoneme)
                {
                    browser.Click("$get('" + Sub + "_tmmContinueToStepTwo')");
                }
                browser.Click("$get('RecoButtonRecord')");
                browser.WaitFor("$get('" + Sub + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
                if (!phoneme)
                {
                    browser.Click("$get('RecoMessageClose')");
                    browser.WaitFor("$get('RecoMessage').style.display == 'none'");
                }
                // A recording that the desktop window's engine recognizes is handed to the page as the window hands it
                // (TellMeMoreBrowser.HtmlRecordingSuccess: no bad word, -1, the page giving no word sets) and is scored (the
                // phoneme's activity information is in its sub-activity).
                browser.Evaluate("dll_RecordingSuccess('SpeechRecognitionBehavior1', 0, 7, -1, '')");
                browser.WaitFor("(function(pi) { return pi && pi.innerHTML == '100%'; })(document.querySelector('[id$=activityInformation_pi]'))");
            }
        }
    

        /// <summary>
        /// Without recognition the pupil still listens to the model: the pronunciation sentence's and word's sound button
        /// plays the model's sound (a Sound the controls name Audio; the word's, its glossary sound) in the page's player.
        /// </summary>
        [Theory]
        [InlineData("CELL0007")]
        [InlineData("CELL0013")]
        public void PronunciationModelIsHeard(string cell)
        {
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(new Uri(SiteClient.Site, Sequence1).ToString());
                browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|SEQ0001%7c" + cell + "')");
                browser.WaitFor("$find('behaviorAudioPlayer') && document.querySelector('.sentenceBox a.sound')");
                browser.Click("document.querySelector('.sentenceBox a.sound')");
                browser.WaitFor("(function(m) { return /MediumHandler\\.ashx/.test(m.src) && m.readyState > 0 && !m.error; })($find('behaviorAudioPlayer').getMedia(false))");
            }
        }

        /// <summary>
        /// The words and themes (WordAndThemesSubActivityProcessor): each family's words dropped in their own box are right,
        /// in another's wrong, an extra word (of no theme) placed too is done wrong; the answers are tracked.
        /// </summary>
        [Fact]
        public void WordsSortedIntoTheirThemesAreCorrectedAndTracked()
        {
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence2, "CELL0041")).Single();
            Func<int, int, string> box = (id, family) => id + ",01000001004100000001_41_F" + family + "|0,01000001004100000001_41_F" + family + "|1";
            Assert.Contains("\"isCorrect\":false", SubActivityCallback(_client, subActivity, "correctUserAnswer", "0", box(1, 1) + ";" + box(2, 0)));
            Assert.Contains("\"isCorrect\":true", SubActivityCallback(_client, subActivity, "correctUserAnswer", "0", box(1, 0) + ";" + box(2, 1)));
            // The four right words and an extra word (of no theme, sample's outsider O0|0) in box 1: 5 done, 4 correct.
            Assert.Contains("\"isCorrect\":false", SubActivityCallback(_client, subActivity, "correctUserAnswer", "0", box(1, 0) + ",01000001004100000001_41_O0|0;" + box(2, 1)));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @s", "s", (string)subActivity["trackingId"]));
            Assert.Equal("5/4", ActivatedPupil.Scalar("SELECT CONCAT(i.items_done, '/', i.items_correct) FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_working_sessions w ON w.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE w.tracking_working_sessionID = @s", "s", (string)subActivity["trackingId"]));
        }

        /// <summary>
        /// The sample's sentence practice and grammar practice close every div of a sentence's box: the second sentence's
        /// sub-activity does not open inside the first one's.
        /// </summary>
        [Theory]
        [InlineData("CELL0009")]
        [InlineData("CELL0011")]
        public void PracticeSentenceBoxesAreNotNested(string cell)
        {
            string page = OpenCell(Sequence1, cell);
            int first = page.IndexOf("<div id=\"ctl00_c_t_ctl00_subActivity0\"", StringComparison.Ordinal);
            int second = page.IndexOf("<div id=\"ctl00_c_t_ctl00_subActivity1\"", StringComparison.Ordinal);
            Assert.True(first >= 0 && second > first, "the page shows two sentences");
            string box = page.Substring(first, second - first);
            Assert.Equal(Regex.Matches(box, "<div[ >]").Count, Regex.Matches(box, "</div>").Count);
        }

        /// <summary>
        /// The conjugated verbs (ConjugatedVerbsSubActivityProcessor) read the library's discipline, the pupil's: a verb
        /// searched shows its conjugations, and each level of the level list its verbs (level 2 two).
        /// </summary>
        [Fact]
        public void ConjugatedVerbSearchedShowsItsConjugations()
        {
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence2, "CELL0030")).Single();
            string found = SubActivityCallback(_client, subActivity, "SearchButtonClickEvent", "dance");
            Assert.StartsWith("s{", found);
            Assert.Contains("\"verbs\":\"dance\"", found);
            foreach (string level in new[] { "1", "2", "3", "4", "5" })
                Assert.Matches("^s\\{.*\"verbs\":\"" + (level == "2" ? "bake,borrow" : "\\w+") + "\"", SubActivityCallback(_client, subActivity, "LevelChangedEvent", level));
        }

        /// <summary>
        /// Past the last cell of the pupil's level, when an activation gave him the next level too: the next button opens
        /// the first cell of that level's learning path, and that level becomes his current one.
        /// </summary>
        [Fact]
        public void NextActivityAtTheEndOfTheLevelReachesTheNextLevel()
        {
            ActivatedPupil.Ensure(2);
            try
            {
                string page = OpenCell(Sequence2, "CELL0050");
                page = Post(Sequence2, page, Regex.Match(page, @"__doPostBack\('([^']+\$activityInformation\$ctl01\$ctl00)',''\)").Groups[1].Value, "");
                Assert.Equal("01000001005000000001", (string)SiteClient.SubActivities(page).Single()["activityId"]);
                Assert.Equal("2SEQ0003CELL2050", ActivatedPupil.Scalar("SELECT CONCAT(LPL.learning_levelID, LPL.last_sequenceID, LPL.last_cellID) FROM j_learning_projects_pupils_levels LPL JOIN j_learning_projects_pupils LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID JOIN j_users_actors UA ON UA.user_actorID = LPP.user_actorID JOIN t_users U ON U.userID = UA.userID WHERE U.user_name = @n AND LPL.current_level = 1", "n", SiteClient.Pupil));
            }
            finally
            {
                ActivatedPupil.Remove(2);
                ActivatedPupil.Ensure();
            }
        }
    }
}
