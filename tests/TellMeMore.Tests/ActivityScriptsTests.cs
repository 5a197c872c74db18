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
        /// The sample's mystery phrase, opened from the training page: a letter not in the phrase, clicked on its keyboard,
        /// costs a try (the countdown's first cell); the phrase's letters then reveal it, and the win is tracked (100%), as
        /// MysteryPhraseSubActivityProcessor corrects the letters tried.
        /// </summary>
        [Fact]
        public void MysteryPhraseGuessedInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0022");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Sub + "_keyboard1')");
                Action<string> click = letters => browser.Evaluate("Array.prototype.forEach.call(document.querySelectorAll('#" + Sub
                    + "_inputArea i'), function(key) { if ('" + letters + "'.indexOf(key.textContent) >= 0) key.click(); })");
                click("Q");
                browser.WaitFor("$get('" + Sub + "_countdownImageArea').className == 'countDownArea1'");
                click("SAMPLEYTRHX");
                browser.WaitFor("/good/.test($get('" + Sub + "_textZone').className)");
                Assert.Equal("Sample MysteryPhrase text", browser.Evaluate("$find('" + Sub + "').get_phraseLabelIds().split(',').map(function(id) { return $get(id).textContent; }).join('').replace(/\\u00a0/g, ' ')"));
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
        }

        /// <summary>
        /// The sample's right word with recognition, opened from the training page: a recording, which no engine makes,
        /// ends in the recognition panel's message and the microphone error; the solution then fills the blank with the
        /// right proposal and the activity is tracked as done (0%), as RightWordWithRecoSubActivityProcessor gives it.
        /// </summary>
        [Fact]
        public void RightWordWithRecognitionEndsARecordingInItsErrorAndShowsTheSolution()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0019");
                browser.WaitFor("$find('" + Sub + "') && $find('SpeechRecognitionBehavior1')");
                browser.Evaluate("$get('RecoButtonRecord').click()");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Sub + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
                browser.Evaluate("$get('" + Sub + "_btnSolution').click()");
                browser.WaitFor("$get('" + Sub + "_tmmQuestion').querySelector('.answerBorder').textContent == 'Sample'");
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '0%'");
            }
        }

        /// <summary>
        /// The sample's text transformation, opened from the training page: a wrong text, typed and validated, comes back
        /// marked wrong (TextTransformationSubActivityProcessor); the solution shows the text and the activity is tracked as
        /// done (0%).
        /// </summary>
        [Fact]
        public void TextTransformationAnsweredInTheBrowserIsCorrectedAndShowsItsSolution()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0034");
                browser.WaitFor("$find('" + Sub + "')");
                browser.Evaluate("var input = $find('" + Sub + "').getInput(); input.value = 'Wrong text'; input.dispatchEvent(new Event('input')); $get('" + Sub + "_confirmButton').click()");
                browser.WaitFor("/bad/.test($get('" + Sub + "_validationArea').className)");
                browser.Evaluate("$get('" + Sub + "_solutionButton').click()");
                browser.WaitFor("/Sample TextTransformation text/.test($get('" + Sub + "_solutionArea').innerHTML) && $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '0%'");
            }
        }

        /// <summary>
        /// The sample's words and functions, opened from the training page: a word clicked and dropped in its box and
        /// confirmed leaves the other unplaced (not correct); both placed are marked right and the activity is tracked
        /// (100%), as WordAndFunctionsSubActivityProcessor corrects the boxes sent.
        /// </summary>
        [Fact]
        public void WordsSortedIntoTheirFunctionsInTheBrowserAreCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0042");
                browser.WaitFor("$find('" + Sub + "')");
                Action<int> place = word => browser.Evaluate("$find('" + Sub + "')._words[" + word + "].click(); $get('categoryBox1').click(); $get('"
                    + Sub + "_confirmButton').click()");
                place(0);
                browser.WaitFor("/good/.test($find('" + Sub + "')._words[0].className)");
                Assert.Equal("true,false", browser.Evaluate("$find('" + Sub + "')._words.map(function(w) { return /good/.test(w.className); }).join()"));
                place(1);
                browser.WaitFor("/good/.test($find('" + Sub + "')._words[1].className) && $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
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
