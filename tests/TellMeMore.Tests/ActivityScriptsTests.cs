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
