using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.Types;

using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase;
using Selvivik.LanguageRules;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    ///     Represents an activity of type MysteryPhrase.
    ///     It is derived from the BoActivityExercise class.
    /// </summary>
    public class BoActivityMysteryPhrase : BoActivityExercise<ActivityMysteryPhrase, SubActivityMysteryPhrase>
    {
        #region Constants
        /// <summary>
        ///     Blank character used during and after exercise
        /// </summary>
        private const char _blankChar = '_';
        #endregion

        /// <summary>
        ///     Initializes a new instance of the BoActivityMysteryPhrase class without a specific id.
        ///     Whether or not a context is needed is determinded by activityType.
        /// </summary>
        /// <param name="activityId">Id of the activity</param>
        /// <param name="activityParameters">Parameters of the activity</param>
        /// <param name="presentationActivityBehavior">Presentation behavior to apply</param>
        /// <param name="businessActivityBehavior">Business behavior to apply</param>
        /// <param name="translationLanguages">The languages in which the activity should be displayed if available</param>
        /// <param name="activityReader">The factory of data readers</param>
        public BoActivityMysteryPhrase(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {

        }


        /// <summary>
        ///     Static constructor.
        /// </summary>
        static BoActivityMysteryPhrase()
        {
            TypeOfActivity = ActivityType.MysteryPhrase;

            HandlesNoAnswer = false;

            AddExpectedUserAnswerType(AnswerType.WrittenProduction);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfInstruction);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfAudioFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfVisualFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfNavigation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfActivityType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfScreen);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfChronometer);
        }


        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return 1;
        }


        /// <summary>
        ///     Computes the chronometer duration
        /// </summary>
        protected override int ComputeChronometerDuration()
        {          
            // Time grows with the phrase, with integer halving of its length. For example, a
            // 25-character phrase gives 10 + 12 = 22.
            return 10 + GetSubActivityData(0).Solution.Transcriptions[TranscriptionType.NoPOSTranscription].Length / 2;
        }


        /// <summary>
        ///     Returns the mistake made by the user.
        ///     Within this activity, only one mistake may occur: either the user didn't write anything, or she's written something wrong.
        /// </summary>
        /// <param name="presentationData">presentation data</param>
        /// <param name="userAnswer">user answer</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero or 
        /// greater or equal to the number of sub activities (including missed ones). 
        /// Also throws an ArgumentException if the userAnswer is null or its type of sound is incorrect.</exception>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            SubActivityMysteryPhrase subActivity = GetSubActivityData(subActivityIndex);

            // Both cases of the language's standard letters count as guessable, along with any
            // character on the activity keyboard.
            string standardChars = CultureRules.GetStandardLowerCaseLetters(ActivityLanguage) + CultureRules.GetStandardUpperCaseLetters(ActivityLanguage);
            string userText = ((AnswerWrittenProduction)userAnswer.Answers[0]).WrittenProduction;
            string solution = subActivity.Solution.Transcriptions[TranscriptionType.NoPOSTranscription];
            string tryText = string.Empty;

            CultureInfo cultureInfo = new CultureInfo(ActivityLanguage);

            // The display text is rebuilt from the full typed text on every call. Non-guessable
            // characters such as spaces and punctuation show as they are. A guessable letter stays
            // blank until the learner has typed it in either case.
            for (int i = 0; i < solution.Length; i++)
            {
                char c_upper = char.ToUpper(solution[i], cultureInfo);
                char c_lower = char.ToLower(solution[i], cultureInfo);

                // Only the upper-case form is looked up in the standard letters. The keyboard
                // characters are checked in both cases.
                if (standardChars.IndexOf(c_upper) == -1 && Activity.KeyboardCharacters.Chars.IndexOf(c_upper) == -1 && Activity.KeyboardCharacters.Chars.IndexOf(c_lower) == -1)
                {
                    tryText += solution[i];
                }
                else if (userText.IndexOf(c_upper) == -1 && userText.IndexOf(c_lower) == -1)
                {
                    tryText += _blankChar;
                }
                else
                {
                    tryText += solution[i];
                }
            }

            // The learner starts with 8 tries. Each typed character that appears in the solution
            // in neither case costs one try, so a repeated wrong letter costs one try every time
            // it was typed.
            const int maxWord = 8;
            int stepCount = maxWord;

            // When the count reaches 1, the item is closed as done but not correct and the scan
            // stops. For example, 7 wrong letters leave a step of 1.
            for (int i = 0; i < userText.Length; i++)
            {                
                char letter_upper = char.ToUpper(userText[i], cultureInfo);
                char letter_lower = char.ToLower(userText[i], cultureInfo);

                if (solution.IndexOf(letter_upper) == -1 &&
                    solution.IndexOf(letter_lower) == -1)
                {
                    stepCount--;
                }

                if (stepCount == 1)
                {
                    ItemsDone = 1;
                    break;
                }
            }

            MistakeMysteryPhrase mistake = new MistakeMysteryPhrase();
            mistake.Text = tryText;
            mistake.Step = stepCount;

            // An exact match means every guessable letter has been revealed. Only then is the item
            // counted as correct.
            if (tryText == solution)
            {
                ItemsDone = 1;
                ItemsCorrect = 1;
                mistake.TypeOfMistake = MistakeType.Correct;
            }

            return mistake;
        }


        /// <summary>
        ///     Returns the solution of the exercise.
        /// </summary>
        /// <param name="presentationData">presentation data</param>
        /// <param name="userAnswer">user answer</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero or 
        /// greater or equal to the number of subactivities (including missed ones).
        /// Also throws an ArgumentException if the userAnswer is null or its type of sound is incorrect.</exception>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            CorrectAnswer correctAnswer = new CorrectAnswer();
            AnswerSentences answer = new AnswerSentences();

            SubActivityMysteryPhrase subActivity = GetSubActivityData(subActivityIndex);

            answer.Sentences.Add(subActivity.Solution);
            correctAnswer.Answers.Add(answer);

            // Showing the solution closes the item without counting it as correct.
            ItemsDone = 1;

            return correctAnswer;
        }


        /// <summary>
        /// Gets the sub activity presentation data with stuffs to be shown.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity in the activity</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero or 
        /// greater or equal to the number of sub activities (including missed ones).</exception>
        /// <returns>Sub activity ready to present</returns>
        public override SubActivityPresentation<SubActivityMysteryPhrase> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<SubActivityMysteryPhrase> presentation = new SubActivityPresentation<SubActivityMysteryPhrase>(CreatePresentationData());
            presentation.SubActivity = GetSubActivityData(subActivityIndex);
            // The phrase is blanked before the sub-activity is handed out, so the hidden letters
            // are not sent with it.
            CleanSolutionSentence(presentation.SubActivity.Solution);

            return presentation;
        }


        /// <summary>
        ///     Builds the sub activity which was missed or just fired.
        /// </summary>
        /// <param name="subActivityIndex">Index of the activity in the activity</param>
        /// <param name="presentationData">presentation data</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero 
        /// or greater or equal to the number of sub activities (including missed ones).</exception>
        public override SubActivityMysteryPhrase RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            SubActivityMysteryPhrase subActivity = GetSubActivityData(subActivityIndex);
            // The phrase is blanked here too, so a rebuilt sub-activity never exposes the answer.
            CleanSolutionSentence(subActivity.Solution);
            return subActivity;
        }


        /// <summary>
        ///     Computes the parameters related to the game itself:
        ///     - the instruction (we just need to set the step 1, since there's no second step)
        ///     - the standard keyboard layout (which is build with the first translation language).
        /// </summary>
        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction,
                            "STR_MYSTERY_PHRASE_CATCHPHRASE",
                            "STR_MYSTERY_PHRASE_INSTRUCTION",
                            null,
                            null);

            // The layout comes from the first translation language, so TranslationLanguages must
            // hold at least one entry.
            Activity.StandardKeyboardRowsLayout = CultureRules.GetKeyboardRowsLayout(TranslationLanguages[0]);
        }
        

        /// <summary>
        /// Hides the letters of the solution sentence and removes its audio and translation.
        /// </summary>
        protected void CleanSolutionSentence(Sentence sentence)
        {
            // The tagged transcription would reveal the phrase, so it is dropped.
            sentence.Transcriptions.Remove(TranscriptionType.POSTranscription);

            // The plain transcription must be read before it is removed two lines below. The
            // masked text then replaces it.
            string solution = sentence.Transcriptions[TranscriptionType.NoPOSTranscription];

            string tryText = "";

            sentence.Transcriptions.Remove(TranscriptionType.NoPOSTranscription);

            string standardChars = CultureRules.GetStandardLowerCaseLetters(ActivityLanguage) + CultureRules.GetStandardUpperCaseLetters(ActivityLanguage);

            CultureInfo cultureInfo = new CultureInfo(ActivityLanguage);

            for (int i = 0; i < solution.Length; i++)
            {
                char c_upper = char.ToUpper(solution[i], cultureInfo);
                char c_lower = char.ToLower(solution[i], cultureInfo);

                // Every guessable character becomes a blank and everything else is kept, so the
                // learner still sees the word shapes. For example, "Hi, you" becomes "__, ___".
                if (standardChars.IndexOf(solution[i]) == -1 &&
                    Activity.KeyboardCharacters.Chars.IndexOf(c_upper) == -1 &&
                    Activity.KeyboardCharacters.Chars.IndexOf(c_lower) == -1)
                {
                    tryText += solution[i];
                }
                else
                {
                    tryText += _blankChar;
                }
            }

            sentence.Transcriptions.Add(TranscriptionType.NoPOSTranscription, tryText);

            // Audio and translation are cleared because either one would give the phrase away.
            sentence.Audio = null;
            sentence.Translation = string.Empty;
        }
    }
}
