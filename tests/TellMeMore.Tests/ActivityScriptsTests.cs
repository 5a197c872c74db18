using System;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The client scripts of the activities in headless chromium, behind the licence gate (ActivatedPupil), through the
    /// hosted site.
    /// </summary>
    public class ActivityScriptsTests
    {
        public ActivityScriptsTests()
        {
            ActivatedPupil.Ensure();
        }

        /// <summary>
        /// The sample's dictation, opened from the training page (the sequence's openCell postback): a wrong sentence
        /// typed and validated comes back marked wrong and scored 0%, the right one marked right and scored 100%, as
        /// the sub-activity's callbacks (DictationSubActivityProcessor) correct and track them.
        /// </summary>
        [Fact]
        public void DictationAnsweredInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0020");
                browser.WaitFor("$find('" + Sub + "') && $find('ctl00_c_t_ctl00_ctl00_c_t_ctl00')");
                Func<string, string> answer = text =>
                {
                    browser.Evaluate("var input = $get('" + Sub + "_i'); input.value = '" + text + "';"
                        + "input.dispatchEvent(new Event('input')); $get('" + Sub + "_btnCorrection').click();");
                    browser.WaitFor("/badItem|correctItem/.test($get('" + Sub + "_i').className)");
                    return browser.Evaluate("$get('" + Sub + "_i').className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                Assert.Equal("badItem 0%", answer("Sample Dictation test"));
                Assert.Equal("correctItem 100%", answer("Sample Dictation text"));
            }
        }

        /// <summary>
        /// The sample's video support, opened from the training page: its script's first section is shown and tracked as
        /// consulted (VideoSupportSubActivityProcessor, the consultation BoActivityVideoSupport takes).
        /// </summary>
        [Fact]
        public void VideoSupportShownInTheBrowserIsTrackedAsConsulted()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0027");
                browser.WaitFor("$find('" + Sub + "') && /Sample VideoSupport text/.test($get('" + Sub + "').innerHTML)");
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
                Assert.EndsWith("/TrainingPage.aspx", (string)browser.Evaluate("location.pathname"));
            }
        }

        /// <summary>
        /// The sample's dialogue comprehension (DialogueComprehensionWithoutRecoSubActivityProcessor): a wrong answer clicked
        /// and validated comes back marked bad and scored 0%, the right one marked good, scored 100% and answered by the
        /// computer; the next button moves on to the next activity.
        /// </summary>
        [Fact]
        public void DialogueComprehensionAnsweredInTheBrowserIsCorrectedTrackedAndLeftByTheNextButton()
        {
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, "CELL0003");
                const string Validate = "answer.click(); $get('" + Dialogue + "_tmmCorrect').click()";
                Assert.Equal("userAnswerItemBad 0%", Answer(browser, AnswerSaying("Wrong answer"), Validate));
                Assert.Equal("userAnswerItemGood 100%", Answer(browser, AnswerSaying("Right answer"), Validate));
                Assert.Equal(true, browser.Evaluate("!!$get(answer.id.replace('ea_', 'ec_'))"));
                browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_ctl01_ctl00').click()");
                browser.WaitFor("$find('" + Dialogue + "') && Object.getType($find('" + Dialogue + "')).getName() == 'Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity'");
            }
        }

        /// <summary>
        /// The dialogue comprehension with recognition answered with the mouse (DialogueComprehensionWithRecoSubActivityProcessor,
        /// the threshold as score): the wrong answer is marked bad and scored 0%, the right one marked good, scored 100% and
        /// answered by the computer.
        /// </summary>
        [Fact]
        public void DialogueComprehensionWithRecoClickedInTheBrowserIsCorrectedAndTracked()
        {
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, "CELL0004");
                Assert.Equal("userAnswerItemBad 0%", Answer(browser, AnswerSaying("Wrong answer"), "answer.click()"));
                Assert.Equal("userAnswerItemGood 100%", Answer(browser, AnswerSaying("Right answer"), "answer.click()"));
                Assert.Equal(true, browser.Evaluate("!!$get(answer.id.replace('ea_', 'ec_'))"));
            }
        }

        /// <summary>
        /// The dialogue expression with recognition: a recording (no recognition engine in the browser) ends in the
        /// recognition message and the microphone error; the solution shows the first answer with the computer's reply and
        /// is tracked as failed (DialogueExpressionWithRecoSubActivityProcessor.GetSolution).
        /// </summary>
        [Fact]
        public void DialogueExpressionWithRecoRecordingFailsAndItsSolutionIsShownAndTracked()
        {
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, "CELL0002");
                browser.Evaluate("$get('RecoButtonRecord').click()");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Dialogue + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
                Assert.Equal("correctAnswerItem 0%", Answer(browser, "$get('ea_0')", "$get('" + Dialogue + "_tmmSolution').click()"));
                Assert.Equal(true, browser.Evaluate("!!$get('ec_0')"));
            }
        }

        /// <summary>
        /// The dialogue expression (DialogueExpressionWithoutRecoSubActivityProcessor): the pupil's line, clicked, is answered
        /// by the computer and tracked, the first answer as right (100%), another as wrong (0%).
        /// </summary>
        [Fact]
        public void DialogueExpressionClickedInTheBrowserIsAnsweredAndTracked()
        {
            using (Chromium browser = new Chromium())
            {
                foreach (string answer in new[] { "1 0%", "0 100%" })
                {
                    OpenDialogue(browser, "CELL0001");
                    string index = answer.Substring(0, 1);
                    browser.Evaluate("$get('ea_" + index + "').click()");
                    browser.WaitFor("$get('ec_" + index + "') && " + Score + " != ''");
                    Assert.Equal(answer, index + " " + browser.Evaluate(Score));
                }
            }
        }

        private const string Dialogue = "ctl00_c_t_ctl00_subActivity0";
        private const string Score = "$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML";

        private static void OpenDialogue(Chromium browser, string cell)
        {
            OpenCell(browser, "SEQ0001", cell);
            browser.WaitFor("$find('" + Dialogue + "') && $get('ea_1')");
        }

        /// <summary>The dialogue's answer item whose text holds the given words.</summary>
        private static string AnswerSaying(string words)
        {
            return "Array.prototype.filter.call(document.querySelectorAll('[id^=ea_]'), function(e) { return e.textContent.indexOf('" + words + "') >= 0; })[0]";
        }

        /// <summary>
        /// Answers a dialogue as the pupil does (clicks on the answer item and buttons), waits for the item's mark and gives
        /// the mark and the tracked score.
        /// </summary>
        private static string Answer(Chromium browser, string item, string clicks)
        {
            const string Mark = "/(userAnswerItem|correctAnswerItem)[A-Za-z]*/.exec(answer.className)";
            browser.Evaluate("window.answer = " + item + "; " + clicks);
            browser.WaitFor(Mark);
            return (string)browser.Evaluate(Mark + "[0] + ' ' + " + Score);
        }

        /// <summary>
        /// The sample's word association: the right words dragged beside the wrong left words and validated come back
        /// marked bad and scored 0%, beside their own words marked good and scored 100%
        /// (WordAssociationSubActivityControlProcessor).
        /// </summary>
        [Fact]
        public void WordAssociationDraggedInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0010");
                browser.WaitFor("$find('" + Sub + "') && $get('" + Sub + "_r1_tmmWordAssociationPanelSource')");
                Func<string, string> word = text => "Array.prototype.filter.call(document.querySelectorAll('#" + Sub + " .userAnswer > div, #" + Sub
                    + " .questionLast > div'), function(d) { return /" + text + "$/.test(d.textContent.trim()); })[0].id";
                Func<string, string, string> answer = (first, second) =>
                {
                    browser.Evaluate(Drag + "drag(" + word(first) + ", '" + Sub + "_r0_tmmWordAssociationPanelSource');"
                        + "drag(" + word(second) + ", '" + Sub + "_r1_tmmWordAssociationPanelSource'); $get('" + Sub + "_btnCorrection').click();");
                    browser.WaitFor("/good|bad/.test($get(" + word(first) + ").className)");
                    return browser.Evaluate("$get(" + word(first) + ").className + ' ' + $get(" + word(second) + ").className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                Assert.Equal("bad bad 0%", answer("right2", "right1"));
                Assert.Equal("good good 100%", answer("right1", "right2"));
            }
        }

        /// <summary>
        /// The sample's patchwork: a sentence dragged under the wrong picture and validated comes back marked bad and
        /// scored 0%; both sentences under their pictures are marked good and scored 100% (PatchworkSubActivityProcessor).
        /// </summary>
        [Fact]
        public void PatchworkDraggedInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0", Places = Sub + "_tmmImagePanelDragAndDrop_100";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0025");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Places + "1')");
                Func<string, string> sentence = text => "Array.prototype.filter.call(document.querySelectorAll('#" + Sub + "_tmmTextPanel > div'), "
                    + "function(d) { return /" + text + "$/.test(d.textContent.trim()); })[0].id";
                Func<string> marks = () =>
                {
                    browser.Evaluate("$get('" + Sub + "_tmmCorrection').click()");
                    browser.WaitFor("/goodText|badText/.test($get('" + Places + "0').className)");
                    return browser.Evaluate("$get('" + Places + "0').className + ' ' + $get('" + Places + "1').className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                browser.Evaluate(Drag + "drag(" + sentence("text2") + ", '" + Places + "0');");
                Assert.Equal("item badText item hiddenText 0%", marks());
                browser.Evaluate(Drag + "drag(" + sentence("text1") + ", '" + Places + "0'); drag(" + sentence("text2") + ", '" + Places + "1');");
                Assert.Equal("item goodText item goodText 100%", marks());
            }
        }

        /// <summary>
        /// The sample's mixed words (audio, text): letters selected in the grid that spell no word are marked bad and
        /// scored 0%, a word selected backwards is found and scored 50% (MixedWordsAudioDiffusionSubActivityProcessor,
        /// MixedWordsTextSubActivityProcessor); the solution shows the other word in the grid.
        /// </summary>
        [Theory]
        [InlineData("CELL0047")]
        [InlineData("CELL0050")]
        public void MixedWordsSelectedInTheBrowserAreCorrectedTrackedAndSolved(string cell)
        {
            const string Grid = "ctl00_c_t_ctl00_subActivity0_MixedWordsGridGridTable_";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", cell);
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0') && $get('" + Grid + "3_3')");
                Func<string, string, string, string> select = (from, to, letter) =>
                {
                    string percent = "$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML";
                    browser.Evaluate("window.before = " + percent + "; " + Drag + "drag('" + Grid + from + "', '" + Grid + to + "');");
                    browser.WaitFor(percent + " != window.before && $get('" + Grid + letter + "').className != ''");
                    return browser.Evaluate("$get('" + Grid + letter + "').className + ' ' + " + percent) as string;
                };
                Assert.Equal("bad 0%", select("1_0", "1_3", "1_2"));
                Assert.Equal("found 50%", select("0_2", "0_0", "0_1"));
                browser.Evaluate("$get('ctl00_c_t_ctl00_subActivity0_btnSolution').click()");
                browser.WaitFor("$get('" + Grid + "2_2').className == 'solution'");
            }
        }

        /// <summary>
        /// The sample's map placement, opened from the training page: the names dragged onto the map's places are
        /// validated; wrong ones are marked bad (MapPlacementSubActivityControlProcessor), and once swapped both are good
        /// and the activity is tracked at 100%.
        /// </summary>
        [Fact]
        public void MapPlacementDraggedInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0044");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Sub + "_extDrapAndDrop')");
                // The mouse pressed on a name and released over a place (DragAndDropBehavior).
                Action<int, int> drag = (name, place) => browser.Evaluate("var c = $find('" + Sub + "'), target = $get(c.get_targetPanels().split('|')[" + place + "]);"
                    + "var item = $find('" + Sub + "_extDrapAndDrop').get_allItemId().split('|').map(function(id) { return $find(id); }).filter(function(i) { return i.get_initialIndex() == " + name + "; })[0].get_element();"
                    + "target.scrollIntoView(); var r = target.getBoundingClientRect();"
                    + "item.dispatchEvent(new MouseEvent('mousedown', { bubbles: true, button: 0 }));"
                    + "document.dispatchEvent(new MouseEvent('mouseup', { bubbles: true, clientX: r.left + r.width / 2, clientY: r.top + r.height / 2 }));");
                Func<string> validate = () =>
                {
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''; eval($get('" + Sub + "_btnCorrection').href.substr(11))");
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
                    return browser.Evaluate("Array.prototype.map.call(document.querySelectorAll('#" + Sub + "_pnlMap .good, #" + Sub + "_pnlMap .bad'),"
                        + " function(e) { return e.className; }).join() + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                drag(0, 0);
                drag(1, 1);
                string first = validate();
                if (first != "good,good 100%")
                {
                    Assert.Equal("bad,bad 0%", first);
                    drag(0, 1);
                    drag(1, 0);
                    Assert.Equal("good,good 100%", validate());
                }
            }
        }

        /// <summary>
        /// The sample's free dialogue, opened from the training page: its situation (getContext) and its first messages
        /// (getFirstDialogue) are shown, the context button closes the situation, a suggestion chosen is marked and played,
        /// and a recording, which no recognition engine makes, ends in the panel's message and the microphone error.
        /// </summary>
        [Fact]
        public void FreeDialogueStepsWorkInTheBrowserAndARecordingEndsInItsError()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0023");
                browser.WaitFor("$get('" + Sub + "_speechBalloonControl_t').innerHTML == 'Sample FreeDialogue text' && $get('" + Sub + "_contextControl_t').innerHTML != ''");
                browser.Evaluate("$get('" + Sub + "_contextDropDownMenu_ctl00').click(); $get('" + Sub + "_suggestionControl_f').click(); $get('" + Sub + "_suggestionControl_0').click();");
                Assert.Equal("none block selected", browser.Evaluate("$get('" + Sub + "_contextControl').style.display + ' ' + $get('" + Sub + "_suggestionControl_i').style.display"
                    + " + ' ' + $get('" + Sub + "_suggestionControl_0_s').className"));
                Assert.Contains("MediumHandler.ashx", (string)browser.Evaluate("$get('soundPlayerFreeDialog').getAttribute('src')"));
                browser.Evaluate("$get('RecoButtonRecord').click()");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Sub + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
            }
        }

        /// <summary>
        /// The pictures of the sample's patchwork, map placement and free dialogue, opened from the training page, are
        /// served by MediumHandler.ashx as images (MediumUtility's addresses of the readers' medium ids) and shown.
        /// </summary>
        [Theory]
        [InlineData("SEQ0001", "CELL0025", 2)]
        [InlineData("SEQ0002", "CELL0044", 1)]
        [InlineData("SEQ0001", "CELL0023", 3)]
        public void PicturesOfTheActivityAreServedAndShown(string sequence, string cell, int pictures)
        {
            const string Images = "document.querySelectorAll('#ctl00_c_t_ctl00_subActivity0 img[src*=\"MediumHandler.ashx\"]')";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, sequence, cell);
                browser.WaitFor(Images + ".length == " + pictures + " && Array.prototype.every.call(" + Images + ", function(i) { return i.complete; })");
                Assert.Equal(pictures, Convert.ToInt32(browser.Evaluate("Array.prototype.filter.call(" + Images + ", function(i) { return i.naturalWidth > 0; }).length")));
            }
        }

        /// <summary>
        /// A drag as the mouse makes it: pressed on an element, released over another (scrolled into view).
        /// </summary>
        private const string Drag = "function drag(from, to) {"
            + " function at(id, type, target) { var e = $get(id); e.scrollIntoView({ block: 'center' }); var r = e.getBoundingClientRect();"
            + " (target || e).dispatchEvent(new MouseEvent(type, { bubbles: true, cancelable: true, button: 0, clientX: r.left + r.width / 2, clientY: r.top + r.height / 2 })); }"
            + " at(from, 'mousedown'); at(to, 'mousemove', document); at(to, 'mouseup', $get(to)); } ";

        /// <summary>
        /// The pupil logs on and opens a cell of a sequence from the training page (the sequence's openCell postback).
        /// </summary>
        private static void OpenCell(Chromium browser, string sequence, string cell)
        {
            browser.Navigate(SiteClient.Site + "Default.aspx?__EVENTTARGET=");
            browser.Evaluate("document.getElementsByName('" + SiteClient.Form + "tbUserName')[0].value = '" + SiteClient.Pupil + "'; __doPostBack('" + SiteClient.Form + "btnLogin', '')");
            browser.WaitFor("!/\\/TellMeMore\\/Default\\.aspx$/.test(location.pathname)");
            for (int step = 0; step < 5; step++)
            {
                string path = (string)browser.Evaluate("location.pathname");
                if (path.EndsWith("/OnlineRegistration.aspx", StringComparison.Ordinal))
                {
                    browser.Evaluate("__doPostBack('" + SiteClient.Form + "btnRegisterLater', '')");
                }
                else if (path.EndsWith("/LanguageChoice.aspx", StringComparison.Ordinal))
                {
                    browser.Evaluate("location.href = $get('ctl00_c_ctl00_btnValidate').href");
                }
                else
                {
                    break;
                }
                browser.WaitFor("location.pathname != '" + path + "'");
            }
            browser.Navigate(SiteClient.Site + "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=" + sequence + "&lpId=LP0001");
            browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|" + sequence + "%7c" + cell + "')");
        }
    }
}
