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
