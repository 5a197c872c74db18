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
                    // the box clicked three times selects what it holds, which the text typed replaces
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    browser.Click("$get('" + Sub + "_i')", 3);
                    browser.Type(text);
                    browser.Click("$get('" + Sub + "_btnCorrection')");
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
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
                const string Validate = "$get('" + Dialogue + "_tmmCorrect')";
                Assert.Equal("userAnswerItemBad 0%", Answer(browser, AnswerSaying("Wrong answer"), "answer", Validate));
                Assert.Equal("userAnswerItemGood 100%", Answer(browser, AnswerSaying("Right answer"), "answer", Validate));
                Assert.Equal(true, browser.Evaluate("!!$get(answer.id.replace('ea_', 'ec_'))"));
                browser.Click("$get('ctl00_c_t_ctl00_activityInformation_ctl01_ctl00')");
                browser.WaitFor("$find('" + Dialogue + "') && Object.getType($find('" + Dialogue + "')).getName() == 'Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity'");
            }
        }

        /// <summary>
        /// The dialogue comprehension with recognition answered with the mouse (DialogueComprehensionWithRecoSubActivityProcessor,
        /// the threshold as score): the wrong answer is marked bad and scored 0%, the right one marked good, scored 100% and
        /// answered by the computer, whose reply is shown.
        /// </summary>
        [Fact]
        public void DialogueComprehensionWithRecoClickedInTheBrowserIsCorrectedAndTracked()
        {
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, "CELL0004");
                Assert.Equal("userAnswerItemBad 0%", Answer(browser, AnswerSaying("Wrong answer"), "answer"));
                Assert.Equal("userAnswerItemGood 100%", Answer(browser, AnswerSaying("Right answer"), "answer"));
                Assert.Equal("Sample DialogueComprehensionWithReco text", browser.Evaluate("$get(answer.id.replace('ea_', 'ec_')).textContent"));
            }
        }

        /// <summary>
        /// The dialogue expression and comprehension with recognition: a recording (no recognition engine in the browser)
        /// ends in the recognition message and the microphone error; the solution (shown from the start) shows the right
        /// answer with the computer's reply and is tracked as failed (DialogueExpressionWithRecoSubActivityProcessor.GetSolution).
        /// </summary>
        [Theory]
        [InlineData("CELL0002")]
        [InlineData("CELL0004")]
        public void DialogueWithRecoRecordingFailsAndItsSolutionIsShownAndTracked(string cell)
        {
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, cell);
                browser.Click("$get('RecoButtonRecord')");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Dialogue + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
                Assert.Equal("correctAnswerItem 0%", Answer(browser, AnswerSaying("Right answer"), "$get('" + Dialogue + "_tmmSolution')"));
                Assert.Equal(true, browser.Evaluate("!!$get(answer.id.replace('ea_', 'ec_'))"));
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
                    browser.Click("$get('ea_" + index + "')");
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
        /// Answers a dialogue as the pupil does (clicks with the mouse on the answer item, "answer", and buttons), waits for
        /// the item's mark and gives the mark and the tracked score.
        /// </summary>
        private static string Answer(Chromium browser, string item, params string[] clicks)
        {
            const string Mark = "/(userAnswerItem|correctAnswerItem)[A-Za-z]*/.exec(answer.className)";
            browser.Evaluate("window.answer = " + item);
            foreach (string click in clicks)
            {
                browser.Click(click);
            }
            browser.WaitFor(Mark);
            return (string)browser.Evaluate(Mark + "[0] + ' ' + " + Score);
        }

        /// <summary>
        /// The sample's word association: the right words dragged beside the wrong left words and validated (validate clicked
        /// with the mouse) come back marked bad and scored 0%, beside their own words marked good and scored 100%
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
                    browser.Drag("$get(" + word(first) + ")", "$get('" + Sub + "_r0_tmmWordAssociationPanelSource')");
                    browser.Drag("$get(" + word(second) + ")", "$get('" + Sub + "_r1_tmmWordAssociationPanelSource')");
                    browser.Click("$get('" + Sub + "_btnCorrection')");
                    browser.WaitFor("/good|bad/.test($get(" + word(first) + ").className)");
                    return browser.Evaluate("$get(" + word(first) + ").className + ' ' + $get(" + word(second) + ").className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                Assert.Equal("bad bad 0%", answer("right2", "right1"));
                Assert.Equal("good good 100%", answer("right1", "right2"));
            }
        }

        /// <summary>
        /// The sample's medium word association without recognition: its picture and words are shown (the word list is set
        /// once the data are loaded); a word chosen activates the solution, which marks the right word and is tracked (the
        /// words are shuffled: the score is the choice's).
        /// </summary>
        [Fact]
        public void MediumWordAssociationShowsItsWordsAndSolution()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0", Words = "document.querySelectorAll('#" + Sub + " .wordListArea input')";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0017");
                browser.WaitFor("$find('" + Sub + "') && " + Words + ".length == 2 && !!document.querySelector('#" + Sub + " .imageArea img')");
                browser.Click(Words + "[0]");
                browser.Click("$get('" + Sub + "_mbtnSolution')");
                browser.WaitFor("document.querySelectorAll('#" + Sub + " .wordListArea .userAnswerItemGood').length == 1 && /^(0|100)%$/.test(" + Score + ")");
            }
        }

        /// <summary>
        /// The sample's sentence practice and grammar practice: a sentence typed in the first box and validated (validate,
        /// shown once something is typed, clicked with the mouse) comes back marked bad and scored 0%; the solution shows the
        /// sentence and the next sentence's box (SentencePracticeSubActivityProcessor, GrammarPracticeSubActivityProcessor).
        /// </summary>
        [Theory]
        [InlineData("CELL0009", "SentencePractice")]
        [InlineData("CELL0011", "GrammarPractice")]
        public void SentenceTypedInTheBrowserIsCorrectedAndSolved(string cell, string type)
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", cell);
                browser.WaitFor("$find('" + Sub + "')");
                browser.Click("$get('" + Sub + "_t')");
                browser.Type("Sample " + type + " test");
                browser.Click("$get('" + Sub + "_btnCorrection')");
                browser.WaitFor("$get('" + Sub + "_t').className == 'userAnswerItemBad' && " + Score + " == '0%'");
                browser.Click("$get('" + Sub + "_btnSolution')");
                browser.WaitFor("$get('" + Sub + "_s').textContent == 'Sample " + type + " text' && $get('ctl00_c_t_ctl00_subActivity1_t').style.display == ''");
            }
        }

        /// <summary>
        /// The instruction lines of the sample's sentence practice and text transformation (the keys their content's
        /// instruction type selects) and the language bar's names (p_languages' keys) show the sample's texts, not raw keys.
        /// </summary>
        [Theory]
        [InlineData("SEQ0001", "CELL0009", "ctl00_c_t_ctl00_lblInstructions")]
        [InlineData("SEQ0002", "CELL0034", "ctl00_c_t_ctl00_instructionLabel")]
        [InlineData("SEQ0002", "CELL0034", "ctl00_ctl05_ctl00")]
        public void InstructionAndLanguageNamesShowNoRawKey(string sequence, string cell, string element)
        {
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, sequence, cell);
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0') && $get('" + element + "').innerText.trim() != ''");
                Assert.DoesNotContain("STR_", (string)browser.Evaluate("$get('" + element + "').innerText"));
            }
        }

        /// <summary>
        /// The word order and the medium word association with recognition: a recording started with the mouse, which no
        /// engine makes, ends in the recognition panel's message; the word order's solution is then shown and gives the
        /// sentence in the solution zone, tracked as done (0%) (WordOrderWithRecoSubActivityProcessor); the medium word
        /// association's stays hidden, as its processor gives a solution only after a word said.
        /// </summary>
        [Theory]
        [InlineData("CELL0006", "btnSolution", true)]
        [InlineData("CELL0016", "mbtnSolution", false)]
        public void RecordingTriedShowsTheSolutionWhereItCanBeGiven(string cell, string solution, bool shown)
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", cell);
                browser.WaitFor("$find('" + Sub + "') && $find('SpeechRecognitionBehavior1')");
                browser.Click("$get('RecoButtonRecord')");
                browser.WaitFor("$get('RecoMessage').style.display == 'block'");
                if (!shown)
                {
                    Assert.Equal("none", browser.Evaluate("getComputedStyle($get('" + Sub + "_" + solution + "')).display"));
                    return;
                }
                browser.Click("$get('" + Sub + "_" + solution + "')");
                browser.WaitFor("/WordOrderWithReco/.test($get('" + Sub + "_pnlCorrectAnswer').innerText) && " + Score + " == '0%'");
            }
        }

        /// <summary>
        /// The sample's patchwork: a sentence dropped with the mouse on the wrong picture (the place under it) and validated
        /// comes back marked bad and scored 0%; both sentences on their pictures are marked good and scored 100%
        /// (PatchworkSubActivityProcessor).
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
                    browser.Click("$get('" + Sub + "_tmmCorrection')");
                    browser.WaitFor("/goodText|badText/.test($get('" + Places + "0').className)");
                    return browser.Evaluate("$get('" + Places + "0').className + ' ' + $get('" + Places + "1').className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                // The sentences dropped with the mouse on the pictures (places 0 and 1 under them).
                Action<string, int> drop = (text, picture) => browser.Drag("$get(" + sentence(text) + ")", "$get('" + Sub + "_tmmImagePanels_10" + picture + "')");
                drop("text2", 0);
                Assert.Equal("item badText item hiddenText 0%", marks());
                drop("text1", 0);
                drop("text2", 1);
                Assert.Equal("item goodText item goodText 100%", marks());
            }
        }

        /// <summary>
        /// The sample's word order, opened from the training page: the two words dragged with the mouse into the answer in the
        /// mixed order and validated (validate, shown once a word is dropped, clicked with the mouse) come back marked bad and
        /// scored 0%, swapped into their order marked good and scored 100% (WordOrderWithoutRecoSubActivityProcessor reads
        /// the business object's no mistake and wrong order).
        /// </summary>
        [Fact]
        public void WordOrderDraggedInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0", Words = Sub + "_tmmQuestionZone_";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0005");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Sub + "_tmmDragAndDropExtender')");
                Func<string> marks = () =>
                {
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    browser.Click("$get('" + Sub + "_btnCorrection')");
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
                    return browser.Evaluate("$get('" + Words + "0').className + ' ' + $get('" + Words + "1').className + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                browser.Drag("$get('" + Words + "0')", "$get('" + Sub + "_tmmUserAnswerZone')");
                browser.Drag("$get('" + Words + "1')", "$get('" + Sub + "_tmmUserAnswerZone')");
                Assert.Equal("bad bad 0%", marks());
                browser.Drag("$get('" + Words + "1')", "$get('" + Words + "0')");
                Assert.Equal("good good 100%", marks());
            }
        }

        /// <summary>
        /// The sample's word order solved: the solution, clicked with the mouse, shows the sentence in the solution zone
        /// (which its markup hides) and the activity is tracked as done (0%).
        /// </summary>
        [Fact]
        public void WordOrderSolutionShowsTheSentence()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0005");
                browser.WaitFor("$find('" + Sub + "') && $find('" + Sub + "_tmmDragAndDropExtender')");
                browser.Click("$get('" + Sub + "_btnSolution')");
                browser.WaitFor("/Sample/.test($get('" + Sub + "_pnlCorrectAnswer').innerText) && " + Score + " == '0%'");
            }
        }

        /// <summary>
        /// The word order without and with recognition closes every div its sub-activity opens: the activity's sound
        /// container, which follows the activity, is not drawn inside it.
        /// </summary>
        [Theory]
        [InlineData("CELL0005")]
        [InlineData("CELL0006")]
        public void WordOrderClosesItsLayout(string cell)
        {
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", cell);
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0') && $get('SoundContainer')");
                Assert.Equal(false, browser.Evaluate("$get('ctl00_c_t_ctl00').contains($get('SoundContainer'))"));
            }
        }

        /// <summary>
        /// The sample's mixed words (audio, text): letters selected in the grid that spell no word are marked bad and
        /// scored 0%, a word selected backwards is found and scored 50% (MixedWordsAudioDiffusionSubActivityProcessor,
        /// MixedWordsTextSubActivityProcessor); the solution shows the other word in the grid (audio), or the other word
        /// found completes the activity (text: the information area's corrected state). The audio mode's list hides the words.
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
                // The word list shows the words in the text mode and their titles in the audio mode.
                Assert.Equal(cell == "CELL0050", browser.Evaluate("/CAT/.test($get('ctl00_c_t_ctl00_subActivity0').querySelector('li b').innerText)"));
                Func<string, string, string, string> select = (from, to, letter) =>
                {
                    string percent = "$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML";
                    browser.Evaluate("window.before = " + percent);
                    browser.Drag("$get('" + Grid + from + "')", "$get('" + Grid + to + "')");
                    browser.WaitFor(percent + " != window.before && $get('" + Grid + letter + "').className != ''");
                    return browser.Evaluate("$get('" + Grid + letter + "').className + ' ' + " + percent) as string;
                };
                Assert.Equal("bad 0%", select("1_0", "1_3", "1_2"));
                Assert.Equal("found 50%", select("0_2", "0_0", "0_1"));
                if (cell == "CELL0050")
                {
                    Assert.Equal("found 100%", select("2_1", "2_3", "2_2"));
                    Assert.Equal("correctInformation", browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_si').className"));
                    return;
                }
                browser.Click("$get('ctl00_c_t_ctl00_subActivity0_btnSolution')");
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
                Action<int, int> drag = (name, place) => browser.Drag("$find('" + Sub + "_extDrapAndDrop').get_allItemId().split('|').map(function(id) { return $find(id); })"
                    + ".filter(function(i) { return i.get_initialIndex() == " + name + "; })[0].get_element()", "$get($find('" + Sub + "').get_targetPanels().split('|')[" + place + "])");
                Func<string> validate = () =>
                {
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    browser.Click("$get('" + Sub + "_btnCorrection')");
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
                browser.Click("$get('" + Sub + "_contextDropDownMenu_ctl00')");
                browser.Click("$get('" + Sub + "_suggestionControl_f')");
                browser.Click("$get('" + Sub + "_suggestionControl_0')");
                Assert.Equal("none block selected", browser.Evaluate("$get('" + Sub + "_contextControl').style.display + ' ' + $get('" + Sub + "_suggestionControl_i').style.display"
                    + " + ' ' + $get('" + Sub + "_suggestionControl_0_s').className"));
                Assert.Contains("MediumHandler.ashx", (string)browser.Evaluate("$get('soundPlayerFreeDialog').getAttribute('src')"));
                browser.Click("$get('RecoButtonRecord')");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Sub + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
            }
        }

        /// <summary>
        /// The sample's mystery phrase, opened from the training page: its solution button is hidden until a letter is
        /// tried; a letter not in the phrase, clicked with the mouse on its keyboard, costs a try (the countdown's first cell)
        /// and shows the solution button; the phrase's letters then reveal it, and the win is tracked (100%), as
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
                // The solution button is hidden until a letter is tried (the control's visibility style).
                Assert.Equal("hidden", browser.Evaluate("getComputedStyle($get('" + Sub + "_solutionButton')).visibility"));
                Action<string> click = letters =>
                {
                    foreach (char letter in letters)
                    {
                        browser.Click("Array.prototype.filter.call(document.querySelectorAll('#" + Sub + "_inputArea i'), function(key) { return key.textContent == '" + letter + "'; })[0]");
                    }
                };
                click("Q");
                browser.WaitFor("$get('" + Sub + "_countdownImageArea').className == 'countDownArea1' && getComputedStyle($get('" + Sub + "_solutionButton')).visibility == 'visible'");
                click("SAMPLEYTRHX");
                browser.WaitFor("/good/.test($get('" + Sub + "_textZone').className)");
                Assert.Equal("Sample MysteryPhrase text", browser.Evaluate("$find('" + Sub + "').get_phraseLabelIds().split(',').map(function(id) { return $get(id).textContent; }).join('').replace(/\\u00a0/g, ' ')"));
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
        }

        /// <summary>
        /// The sample's right word without recognition, opened from the training page: its sentence and proposals are shown;
        /// a wrong proposal chosen and validated fills the blank marked bad and scored 0%, the right one marked good and
        /// scored 100% (RightWordWithoutRecoSubActivityProcessor).
        /// </summary>
        [Fact]
        public void RightWordChosenInTheBrowserIsCorrectedAndTracked()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0018");
                browser.WaitFor("$find('" + Sub + "') && $get('" + Sub + "_pnlProposal').querySelectorAll('input').length == 3");
                Func<string, string> choose = test =>
                {
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    browser.Click("Array.prototype.filter.call($get('" + Sub + "_pnlProposal').querySelectorAll('label'), function(l) { return l.textContent " + test + "; })[0]");
                    browser.Click("$get('" + Sub + "_btnCorrection')");
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
                    return browser.Evaluate("$get('" + Sub + "_tmmQuestion').querySelector('.answerBorder span').className + ' ' + " + Score) as string;
                };
                Assert.Equal("blankBad bad 0%", choose("!= 'Sample'"));
                Assert.Equal("blankGood good 100%", choose("== 'Sample'"));
            }
        }

        /// <summary>
        /// The sample's right word with recognition, opened from the training page: a recording started with the mouse on
        /// the record button, which no engine makes, ends in the recognition panel's message and the microphone error; the solution then fills the blank with the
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
                browser.Click("$get('RecoButtonRecord')");
                browser.WaitFor("$get('RecoMessage').style.display == 'block' && $get('" + Sub + "_tmmSpeechRecoMessageBox_MicroError').style.display == 'block'");
                browser.Click("$get('" + Sub + "_btnSolution')");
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
                browser.Click("$find('" + Sub + "').getInput()");
                browser.Type("Wrong text");
                browser.Click("$get('" + Sub + "_confirmButton')");
                browser.WaitFor("/bad/.test($get('" + Sub + "_validationArea').className)");
                browser.Click("$get('" + Sub + "_solutionButton')");
                browser.WaitFor("/Sample TextTransformation text/.test($get('" + Sub + "_solutionArea').innerHTML) && $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '0%'");
            }
        }

        /// <summary>
        /// The sample's text transformation: a key of its on-page keyboard clicked types its character into the text box,
        /// which validate then sends.
        /// </summary>
        [Fact]
        public void TextTransformationKeyClickedTypesItsCharacter()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0034");
                browser.WaitFor("$find('" + Sub + "') && $find($find('" + Sub + "')._keyboardId)");
                browser.Click("$get($find('" + Sub + "')._keyboardId).querySelector('i')");
                Assert.Equal(browser.Evaluate("$get($find('" + Sub + "')._keyboardId).querySelector('i').textContent"), browser.Evaluate("$find('" + Sub + "').getInput().value"));
                browser.Click("$get('" + Sub + "_confirmButton')");
                browser.WaitFor("/bad/.test($get('" + Sub + "_validationArea').className)");
            }
        }

        /// <summary>
        /// The sample's grammar explanation: its Vocabulary tab clicked becomes the current tab and shows the words filter
        /// in place of the grammar filter, on the page (no postback).
        /// </summary>
        [Fact]
        public void GrammarExplanationTabClickedSwitchesOnThePage()
        {
            string S = "$find('ctl00_c_t_ctl00_subActivity0').";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0029");
                browser.WaitFor("window.$find && $find('ctl00_c_t_ctl00_subActivity0')");
                browser.Evaluate("window.samePage = true");
                browser.Click("$get(" + S + "_wordsGroupId)");
                Assert.Equal("true current normal none", browser.Evaluate("window.samePage + ' ' + $get(" + S + "_wordsGroupId).className + ' ' + $get(" + S + "_grammarGroupId).className + ' '"
                    + " + $get(" + S + "_grammarGroupFilter).style.display + $get(" + S + "_wordsGroupFilter).style.display"));
            }
        }

        /// <summary>
        /// The sample's words and functions, opened from the training page: a word clicked and dropped in its box and
        /// confirmed (with the mouse) leaves the other unplaced (not correct, one word of two right: 50%); both placed are marked right and the activity is tracked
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
                Action<int> place = word =>
                {
                    browser.Click("$find('" + Sub + "')._words[" + word + "]");
                    browser.Click("$get('categoryBox1')");
                    browser.Click("$get('" + Sub + "_confirmButton')");
                };
                place(0);
                browser.WaitFor("/good/.test($find('" + Sub + "')._words[0].className) && $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '50%'");
                Assert.Equal("true,false", browser.Evaluate("$find('" + Sub + "')._words.map(function(w) { return /good/.test(w.className); }).join()"));
                place(1);
                browser.WaitFor("/good/.test($find('" + Sub + "')._words[1].className) && $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
        }

        /// <summary>
        /// The words and themes, the words and functions: a word dragged with the mouse onto a box (DragAndDropBehavior) is put
        /// in it, and one word less is left to place.
        /// </summary>
        [Theory]
        [InlineData("CELL0041")]
        [InlineData("CELL0042")]
        public void WordDraggedOntoABoxIsPutInIt(string cell)
        {
            const string Sub = "$find('ctl00_c_t_ctl00_subActivity0')";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", cell);
                browser.WaitFor(Sub);
                string left = (string)browser.Evaluate("$get(" + Sub + "._statisticBarId).innerHTML");
                browser.Drag(Sub + "._words[0]", Sub + "._boxes()[0]");
                Assert.Equal(browser.Evaluate(Sub + "._boxes()[0].id"), browser.Evaluate(Sub + "._words[0].parentNode.id"));
                Assert.NotEqual(left, browser.Evaluate("$get(" + Sub + "._statisticBarId).innerHTML"));
            }
        }

        /// <summary>
        /// The sample's words and themes with the mouse (the browser's own input, which finds what lies under it): a word
        /// clicked is taken and dropped in its theme's box clicked (the first theme's first word, in the first box), and
        /// confirmed it is marked right (WordAndThemesSubActivityProcessor).
        /// </summary>
        [Fact]
        public void WordDroppedWithTheMouseInItsThemeIsCorrected()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0", Word = "$get('content-01000001004100000001_41_F0|0')";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0041");
                browser.WaitFor("$find('" + Sub + "')");
                browser.Click(Word);
                browser.Click("$get('categoryBox1')");
                Assert.Equal("categoryBox1", browser.Evaluate(Word + ".parentNode.id"));
                browser.Click("$get('" + Sub + "_confirmButton')");
                browser.WaitFor("/good/.test(" + Word + ".className)");
            }
        }

        /// <summary>
        /// The sample's crosswords (audio diffusion; translation, in immersion and for a pupil who has switched to French): letters typed in the
        /// grid are marked good or bad and tracked (0%, then 50% once one word is right); the solution of the selected word,
        /// then of the whole grid, fills its letters and tracks it (CrosswordsAudioDiffusionSubActivityProcessor,
        /// CrosswordsTranslationSubActivityProcessor).
        /// </summary>
        [Theory]
        [InlineData("CELL0014", null)]
        [InlineData("CELL0015", null)]
        [InlineData("CELL0015", "fr-FR")]
        public void CrosswordsTypedInTheBrowserAreMarkedSolvedAndTracked(string cell, string language)
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0", Grid = Sub + "_crosswordControl_c";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", cell, language);
                browser.WaitFor("$find('" + Sub + "') && $find('" + Grid + "') && $find('" + Grid + "')._words.length == 2");
                // A word's letters typed from one of its cells, clicked with the mouse (three times: its letter is typed over);
                // the grid goes on along the word.
                Func<int, int, string> letterAt = (word, letter) => "$get($find('" + Grid + "')._words[" + word + "][" + letter + "])";
                Action<int, int, string> type = (word, letter, text) =>
                {
                    browser.Click(letterAt(word, letter), 3);
                    browser.Type(text);
                };
                Func<Action, string> answer = act =>
                {
                    browser.Evaluate("window.grid = $find('" + Grid + "'); $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    act();
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
                    return browser.Evaluate("grid._words.map(function(w) { return w.map(function(id) { return $get(id).value + $get(id).className.replace('userAnswerItem', ''); }).join(); })"
                        + ".join(' ') + ' ' + parseInt($get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML, 10)") as string;
                };
                Action confirm = () => browser.Click("$get('" + Sub + "_btnConfirm')");
                Assert.Equal("dGood,uBad,nGood,cGood,eGood cGood,oBad,tGood 0", answer(() => { type(0, 0, "dunce"); type(1, 1, "ot"); confirm(); }));
                Assert.Equal("dGood,aGood,nGood,cGood,eGood cGood,oBad,tGood 50", answer(() => { type(0, 1, "a"); confirm(); }));
                // The solution's button gives the word selected (a cell of the second word clicked), its arrow's menu the grid's.
                Assert.Equal("dGood,aGood,nGood,cNeutral,eGood cNeutral,aNeutral,tNeutral 50", answer(() => { browser.Click(letterAt(1, 1)); browser.Click("$get('" + Sub + "_mbtnSolution')"); }));
                Assert.Equal("dNeutral,aNeutral,nNeutral,cNeutral,eNeutral cNeutral,aNeutral,tNeutral 100",
                    answer(() => { browser.Click("$get('" + Sub + "_btnSolution').querySelector('.popArrow')"); browser.Click("$get('" + Sub + "_popupMenu').querySelectorAll('a')[1]"); }));
            }
        }

        /// <summary>
        /// The sample's riddle: the word typed in its letter boxes (each clicked with the mouse) with a wrong letter comes back
        /// with that letter marked and scored 0%, with that letter typed over the right word scored 100%; the solution shows
        /// the word (RiddleSubActivityProcessor).
        /// </summary>
        [Fact]
        public void RiddleTypedInTheBrowserIsMarkedTrackedAndSolved()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", "CELL0024");
                browser.WaitFor("$find('" + Sub + "') && $get('" + Sub + "_char0')");
                // The letters typed from the box of the first one (each box clicked three times: its letter is typed over).
                Func<int, string, string, string> answer = (from, letters, button) =>
                {
                    browser.Evaluate("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML = ''");
                    for (int i = 0; i < letters.Length; i++)
                    {
                        browser.Click("document.querySelectorAll('#" + Sub + "_inputArea input')[" + (from + i) + "]", 3);
                        browser.Type(letters.Substring(i, 1));
                    }
                    browser.Click("$get('" + Sub + "_" + button + "')");
                    browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML != ''");
                    return browser.Evaluate("$get('" + Sub + "_hintArea').innerHTML.replace(/<div class=.hint.>.*?<\\/div>/g, '') + ' ' + $get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML") as string;
                };
                Assert.Equal("Sample Riddle t<span class=\"mistake\">i</span>xt 0%", answer(0, "sampleriddletixt", "confirmButton"));
                Assert.Equal("Sample Riddle text 100%", answer(13, "e", "confirmButton"));
                Assert.Equal("<div class=\"solution\">Sample Riddle text</div> 100%", answer(0, "", "solutionButton"));
            }
        }

        /// <summary>
        /// The sample's role-playing video support: a paragraph of its script, shown by its button, consulted (its speaker
        /// clicked with the mouse) is tracked as consulted (RolePlayingVideoSupportSubActivityProcessor).
        /// </summary>
        [Fact]
        public void RolePlayingVideoSupportParagraphConsultedInTheBrowserIsTracked()
        {
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0038");
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0_ctl01') && $get($find('ctl00_c_t_ctl00_subActivity0_ctl01')._theid)");
                browser.Click("$get('display')");
                browser.Click("$get($find('ctl00_c_t_ctl00_subActivity0_ctl01')._theid)");
                browser.WaitFor("$get('ctl00_c_t_ctl00_activityInformation_pi').innerHTML == '100%'");
            }
        }

        /// <summary>
        /// The sample's question on a video: its solution, clicked with the mouse before a proposal is ticked, does nothing (the
        /// processor corrects the choice before it gives the solution: no choice, out of range, ended on the error page); a
        /// proposal ticked with the mouse activates it, and clicked it shows the right proposals, on the same page.
        /// </summary>
        [Fact]
        public void QuestionSolutionAnswersOnceAProposalIsTicked()
        {
            const string Sub = "$find('ctl00_c_t_ctl00_subActivity0')", Solution = "$get(" + Sub + "._solutionButtonId)";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL0026");
                browser.WaitFor(Sub + " && " + Sub + "._group()");
                browser.Evaluate("window.addEventListener('beforeunload', function() { window.left = true; })");
                browser.Click(Solution);
                browser.Click("document.querySelector('#ctl00_c_t_ctl00_subActivity0 input[type=checkbox]')");
                browser.Click(Solution);
                browser.WaitFor("document.querySelectorAll('#ctl00_c_t_ctl00_subActivity0 .solutionItem').length == 2");
                Assert.Null(browser.Evaluate("window.left"));
            }
        }

        /// <summary>
        /// Reloaded in the browser (the page's last request sent again: a later load of the activity, which the page's state
        /// holds), the word association, the medium word association with and without recognition and the question on a
        /// video, and the word pronunciation (its sentence box, the audio player extender's target) show their words, pictures,
        /// proposals and sentence again, filled from the activity's state; the dictation (its grammar links button, whose
        /// links are bound on the first load) shows its sentence again, not the error page; so do the dialogue (filled from
        /// SubActivityDataLoaded only), the crosswords (whose grid size, read on the first load, the state keeps) and the free
        /// dialogue (its "your role" title, filled from the activity's data that the state keeps); so do the word order with
        /// recognition, its words once each (opened by a postback), the bonus workshop's patchwork, opened by its link, the
        /// right word without and with recognition (their choices, in the sub-activities' panel: their controls render no
        /// element of their own) and the writing (its picture). Each shows its instruction line again, as the first load
        /// filled it (the activity keeps its labels' texts: empty, or the default catchphrase, before).
        /// </summary>
        [Theory]
        [InlineData("SEQ0001", "CELL0010", ".userAnswer > div, .questionLast > div", 2)]
        [InlineData("SEQ0001", "CELL0016", ".imageArea img, .wordListAreaWithReco tr", 3)]
        [InlineData("SEQ0001", "CELL0017", ".imageArea img, .wordListArea input", 3)]
        [InlineData("SEQ0002", "CELL0026", "input[type=checkbox]", 4)]
        [InlineData("SEQ0001", "CELL0020", "input[type=text]", 1)]
        [InlineData("SEQ0001", "CELL0013", "#sentenceBox", 1)]
        [InlineData("SEQ0001", "CELL0001", ".wordWithHelp", 1)]
        [InlineData("SEQ0001", "CELL0015", "input", 14)]
        [InlineData("SEQ0001", "CELL0023", ".titleRole span:not(:empty)", 1)]
        [InlineData("SEQ0001", "CELL0006", "[id$=tmmQuestionZone] > div", 4)]
        [InlineData("Workshop.aspx?bonus=1", "WK_BONUS_5", "[id$=tmmTextPanel] > div", 2)]
        [InlineData("SEQ0001", "CELL0018", "input[type=radio]", 3)]
        [InlineData("SEQ0001", "CELL0019", "[id$=pnlProposal] span", 3)]
        [InlineData("SEQ0002", "CELL0037", "img[src*=\"MediumHandler.ashx\"]", 1)]
        public void ActivityReloadedShowsItsContentAgain(string sequence, string cell, string content, int count)
        {
            const string Instruction = "document.querySelector('[id$=_lblInstructions], [id$=_lblInstruction], [id$=_instructionLabel], [id$=_tmmInstruction]').textContent";
            string shown = "($get('ctl00_c_t_ctl00_subActivity0') || $get('ctl00_c_t_ctl00_pnlSubActivity')).querySelectorAll('" + content + "').length == " + count;
            using (Chromium browser = new Chromium())
            {
                if (sequence.StartsWith("Workshop", StringComparison.Ordinal))
                {
                    browser.LogOnToHome();
                    browser.Navigate(SiteClient.Site + "TellMeMore/FreeMode/" + sequence);
                    browser.Click("document.querySelector('a[href*=\"TopicId=" + cell + "&\"]')");
                }
                else
                {
                    OpenCell(browser, sequence, cell);
                }
                browser.WaitFor(shown);
                string instruction = (string)browser.Evaluate(Instruction);
                browser.Evaluate("window.reloaded = true; location.reload()");
                browser.WaitFor("!window.reloaded && " + shown);
                Assert.NotEmpty(instruction);
                Assert.Equal(instruction, browser.Evaluate(Instruction));
            }
        }

        /// <summary>
        /// The dictation reloaded (the page's openCell postback sent again: a later load of the activity): its second
        /// sentence's sound button, clicked, plays the sentence, and its Validate sends the sentence's index (1).
        /// </summary>
        [Fact]
        public void DictationReloadedPlaysAndValidatesItsSecondSentence()
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity1";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0002", "CELL2020");
                browser.WaitFor("$find('" + Sub + "')");
                browser.Evaluate("window.reloaded = true; location.reload()");
                browser.WaitFor("!window.reloaded && $find('" + Sub + "')");
                browser.Evaluate("sp_play = function(url) { window.played = url; }; var send = XMLHttpRequest.prototype.send;"
                    + " XMLHttpRequest.prototype.send = function(body) { if (/Dictation/.test(body)) window.sent = body; return send.apply(this, arguments); }");
                browser.Click("$get('" + Sub + "_btnAudio')");
                browser.Click("$get('" + Sub + "_i')");
                browser.Type("x");
                browser.Click("$get('" + Sub + "_btnCorrection')");
                browser.WaitFor("window.sent");
                Assert.Matches("MediumHandler\\.ashx", (string)browser.Evaluate("window.played"));
                Assert.Equal("x|1", browser.Evaluate("decodeURIComponent(decodeURIComponent(/__CALLBACKPARAM=([^&]*)/.exec(window.sent)[1]))"));
            }
        }

        /// <summary>
        /// The crosswords reloaded (a later load: the solution menu keeps its items in its state): the solution's arrow,
        /// clicked, opens the menu with its two items, not four.
        /// </summary>
        [Theory]
        [InlineData("CELL0014")]
        [InlineData("CELL0015")]
        public void CrosswordsReloadedListTheirSolutionMenuOnce(string cell)
        {
            const string Sub = "ctl00_c_t_ctl00_subActivity0";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, "SEQ0001", cell);
                browser.WaitFor("$find('" + Sub + "')");
                browser.Evaluate("window.reloaded = true; location.reload()");
                browser.WaitFor("!window.reloaded && $find('" + Sub + "')");
                browser.Click("$get('" + Sub + "_btnSolution').querySelector('.popArrow')");
                browser.WaitFor("$get('" + Sub + "_popupMenu').offsetHeight > 0");
                Assert.Equal(2, Convert.ToInt32(browser.Evaluate("$get('" + Sub + "_popupMenu').querySelectorAll('a').length")));
            }
        }

        /// <summary>
        /// The pictures of the sample's patchwork, map placement, free dialogue, medium word association, grammar
        /// explanation and writing, opened from the training page, are
        /// served by MediumHandler.ashx as images (MediumUtility's addresses of the readers' medium ids) and shown.
        /// </summary>
        [Theory]
        [InlineData("SEQ0001", "CELL0025", 2)]
        [InlineData("SEQ0002", "CELL0044", 1)]
        [InlineData("SEQ0001", "CELL0023", 3)]
        [InlineData("SEQ0001", "CELL0016", 1)]
        [InlineData("SEQ0002", "CELL0032", 2)]
        [InlineData("SEQ0002", "CELL0037", 1)]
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
        /// The word help (WordHelpBehavior) on the verb of the sample dialogue's question ("dance", conj, pron and audio): put in
        /// conjugation mode by the toolbar's menu item, a click on the verb opens the link window on its conjugation (the link of
        /// the conj part of its xid), in pronunciation mode on the word's pronunciation (the pron part); in translation mode (the
        /// toolbar's translation menu's mode: the sample's toolbars show no translation button) the word clicked shows its
        /// neutral form, category and translation; a right click shows the menu of the help it has, whose listen item plays the
        /// word's sound. In grammar mode, the grammar link of the mystery phrase's definition opens the link window on its
        /// grammar point. All with the mouse.
        /// </summary>
        [Fact]
        public void AVerbClickedInConjugationModeOpensItsConjugationInTheLinkWindow()
        {
            const string LinkWindow = "(window.linkWindow = window.open('', 'LinkModeIframe')) && ";
            using (Chromium browser = new Chromium())
            {
                OpenDialogue(browser, "CELL0001");
                string toolbar = "ctl00_c_t_ctl00_tmmToolbar", word = "[conj=True]";
                Action<string> clickInMode = item =>
                {
                    string menu = "$find('" + toolbar + "_popupMenuPedagogicalTools')";
                    browser.Click("$get('" + toolbar + "_tmmPedagogicalTools')");
                    browser.WaitFor(menu + ".get_visible()");
                    browser.Click("Array.prototype.filter.call(" + menu + ".get_element().querySelectorAll('a'), function(a) { return a.textContent == '" + item + "'; })[0]");
                    browser.WaitFor("$find('behaviorWordHelp').getMode()");
                    browser.Click("document.querySelector('" + word + "')");
                };
                clickInMode("Conjugation");
                browser.WaitFor(LinkWindow + "linkWindow.document.querySelector('.conjugatePopUpTitle')");
                Assert.Equal("dance", browser.Evaluate("linkWindow.document.querySelector('.conjugatePopUpTitle').textContent.trim()"));
                clickInMode("Help pronounce");
                browser.WaitFor(LinkWindow + "/HOW_Pronunciation_Word/.test(linkWindow.location.search) && linkWindow.Sys && linkWindow.Sys.Application.getComponents()"
                    + ".some(function(c) { return c.constructor.getName() == 'Selvivik.Web.WebControls.WordPronunciationSubActivity'; })");
                browser.Evaluate("linkWindow.close(); $find('ctl00_c_t_ctl00_tmmToolbar').translateWord('', '')");
                browser.WaitFor("$find('behaviorWordHelp').getMode() == 'translation'");
                browser.Click("document.querySelector('[conj=True]')");
                browser.WaitFor("document.body.lastChild.textContent.indexOf('dance') == 0");
                Assert.Equal("dance - v. - No translation bis", browser.Evaluate("document.body.lastChild.textContent"));
                browser.Click("document.querySelector('[conj=True]')", 1, "right");
                Assert.Equal("Help listen|Help pronounce|Conjugaison", browser.Evaluate("Array.prototype.map.call(document.querySelectorAll('.helpOnWords a'), function(a) { return a.textContent; }).join('|')"));
                browser.Click("document.querySelector('.helpOnWords a')");
                browser.WaitFor("(function(m) { return m && /MediumHandler\\.ashx/.test(m.src) && m.readyState > 0 && !m.error; })($get('soundPlayer'))");
                // The mystery phrase's definition holds a grammar link: in grammar mode a click on it opens its grammar point.
                OpenCell(browser, "SEQ0001", "CELL0022");
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0') && document.querySelector('[isgmr]')");
                toolbar = "ctl00_c_t_ctl00_tmmHeaderToolBar";
                word = "[isgmr]";
                clickInMode("Grammar explanations");
                browser.WaitFor(LinkWindow + "/LinkWindow\\.aspx$/.test(linkWindow.location.pathname) && /Sample grammar point/.test(linkWindow.document.body.innerHTML)");
            }
        }

        /// <summary>
        /// The sound links without text (empty links the theme gives a size): the key vocabulary's and the glossary's word sound,
        /// the audio mixed words' hidden word, the audio crosswords' clue, the free dialogue's player (its messages played) and a
        /// suggestion's sound (the list unfolded), clicked with the mouse, play their sound in the page's player.
        /// </summary>
        [Theory]
        [InlineData("SEQ0002", "CELL0031", "document.querySelector('.word a.sound')")]
        [InlineData("SEQ0002", "CELL0033", "document.querySelector('.word a.sound')")]
        [InlineData("SEQ0002", "CELL0047", "document.querySelector('.soundList li > a')")]
        [InlineData("SEQ0001", "CELL0014", "$get('S_crosswordControl_hs0')")]
        [InlineData("SEQ0001", "CELL0023", "$get('S_speechBalloonControl_t').innerHTML != '' && document.querySelector('#S_audioControl_p.play')")]
        [InlineData("SEQ0001", "CELL0023", "$get('S_speechBalloonControl_t').innerHTML != '' && $get('S_suggestionControl_f')", "$get('S_suggestionControl_0_s')")]
        public void SoundLinksClickedInTheBrowserPlayTheirSound(string sequence, string cell, params string[] links)
        {
            const string Players = "['soundPlayer', 'soundPlayerFreeDialog'].map(function(id) { return $get(id); }).filter(function(p) { return p; })";
            using (Chromium browser = new Chromium())
            {
                OpenCell(browser, sequence, cell);
                foreach (string link in links)
                {
                    string element = link.Replace("S_", "ctl00_c_t_ctl00_subActivity0_");
                    browser.WaitFor(element);
                    browser.Evaluate(Players + ".forEach(function(p) { p.removeAttribute('src'); })");
                    browser.Click(element);
                }
                browser.WaitFor(Players + ".some(function(p) { return /MediumHandler\\.ashx/.test(p.getAttribute('src')); })");
            }
        }

        /// <summary>
        /// The library's consultations, used as a pupil uses them (S: the sub-activity's client control): the glossary lists
        /// the words of all families, shows its letters and names the big families in its family menu (not their numbers); a verb searched is listed with its conjugation (the conjugated
        /// verbs control hands it to its sub-activity), one not found shows none (no verb listed nor conjugated), a tense chosen in the moods and tenses menu alone is shown; the atlas draws the map's layers and keeps its maps button; the
        /// grammar explanation lists its point in every section, and the text translation item shows the course language's.
        /// </summary>
        [Theory]
        [InlineData("glossary", "", "document.querySelectorAll('.word .neutralForm').length == 2 && $get(S._lettersPanelId).style.visibility == 'visible'"
            + " && Array.prototype.every.call($get(S._familyMenuId).querySelectorAll(':scope > ul > li > a'), function(a) { return isNaN(a.textContent); })")]
        [InlineData("conjugation", "var t = $get($find(S._conjugatedVerbsControlId)._searchTextAndLevelListId + 's'); t.value = 'da'; $find(S._conjugatedVerbsControlId + '_s').search()",
            "/dance/.test($get(S._conjugatedVerbsControlId + '_mh').innerText) && /I\u00a0dance/.test($get(S._conjugatedVerbsControlId + '_m').textContent)")]
        [InlineData("conjugation", "var t = $get($find(S._conjugatedVerbsControlId)._searchTextAndLevelListId + 's'); t.value = 'zz'; $find(S._conjugatedVerbsControlId + '_s').search()",
            "/: 0$/.test($get(S._conjugatedVerbsControlId + '_mf').innerHTML) && !$get(S._conjugatedVerbsControlId + '_mh').children.length && !$get(S._conjugatedVerbsControlId + '_ma').children.length")]
        [InlineData("conjugation", "$get(S._conjugatedVerbsControlId + '_md').click(); var m = $get(S._conjugatedVerbsControlId + '_m_l').querySelectorAll('a'); m[m.length - 1].click()",
            "$get('5_1').style.display == '' && $get('0_0').style.display == 'none'")]
        [InlineData("atlas", "", "$get(S._mapPanelId).querySelectorAll('.mapLayer').length == 3 && !!$get(S._mapsButtonId)")]
        [InlineData("grammar", "S._doTranslation()", "/Selection result number: 1/.test($get(S._pointNumberId).innerHTML) && $get(S._courseGrammarClientId).style.display == ''")]
        public void LibraryConsultationsWorkInTheBrowser(string library, string use, string shown)
        {
            Func<string, string> names = script => script.Replace("S.", "$find('ctl00_c_t_ctl00_subActivity0').");
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/Library/Library.aspx?library=" + library);
                browser.WaitFor("$find('ctl00_c_t_ctl00_subActivity0')");
                browser.Evaluate(names(use));
                browser.WaitFor(names(shown));
            }
        }

        /// <summary>
        /// The glossary's letter list clicked: a letter that has words lists its own, the "all" item all of them again (it
        /// was sent as a letter and ended on the error page).
        /// </summary>
        [Fact]
        public void GlossaryAllItemListsAllTheWords()
        {
            const string Items = "$get($find('ctl00_c_t_ctl00_subActivity0')._lettersPanelId).getElementsByTagName('li')";
            using (Chromium browser = new Chromium())
            {
                browser.LogOnToHome();
                browser.Navigate(SiteClient.Site + "TellMeMore/Library/Library.aspx?library=glossary");
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 2");
                browser.Click("Array.prototype.filter.call(" + Items + ", function(l) { return /\\|\\d+$/.test(l.id) && !l.className; })[0]");
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 1");
                browser.Click("Array.prototype.filter.call(" + Items + ", function(l) { return /\\|$/.test(l.id); })[0]");
                browser.WaitFor("document.querySelectorAll('.word .neutralForm').length == 2 && /Library\\.aspx/.test(location.pathname)");
            }
        }

        /// <summary>
        /// The pupil logs on and opens a cell of a sequence from the training page (the sequence's openCell postback).
        /// </summary>
        private static void OpenCell(Chromium browser, string sequence, string cell, string language = null)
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
            if (language != null)
            {
                // The pupil switches the interface (and translation) language, as the page's language switcher does.
                browser.Evaluate("window.switching = true; __doPostBack('ctl00$ctl05$ctl00', 'LANGUAGE_SWITCHER_" + language + "')");
                browser.WaitFor("!window.switching");
            }
            browser.Evaluate("__doPostBack('ctl00$c$t$ctl00', 'openCell|" + sequence + "%7c" + cell + "')");
        }
    }
}
