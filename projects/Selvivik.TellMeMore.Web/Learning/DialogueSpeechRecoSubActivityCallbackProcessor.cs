/*
 * Grades a spoken answer in a dialogue with speech recognition and returns the result to the
 * client as JSON. Both callbacks first run the base handler, which loads the answer list items
 * from state and parses the event arguments through the overridden ProcessEventArguments, filling
 * the sub-activity index, answer index, score, pronounced flag and threshold. A UserAnswer is then
 * built from those values and handed to GetMistake or GetSolution in a subclass. The outcome is
 * written to Response.Result: a pass/fail flag with either an error style or the computer's next
 * reply.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// The base class for the ISubActivityCallbackProcessor of the dialogues activities with speech reco
    /// </summary>
    [Serializable]
    public abstract class DialogueSpeechRecoSubActivityCallbackProcessor : DialogueSubActivityCallbackProcessor
    {
        #region Fields

        /// <summary>
        /// Set from the event arguments; when true and the answer has no mistake, CorrectUserAnswer
        /// also sends the computer's reply.
        /// </summary>
        private bool _pronouncedFinished;
        /// <summary>
        /// Stays Int32.MinValue until the arguments are parsed; a failed int.TryParse sets it to 0.
        /// </summary>
        private int _threshold = Int32.MinValue;

        #endregion

        #region Methods

        /// <see cref="DialogueSubActivityCallbackProcessor.ProcessEventArguments"/>
        protected override string[] ProcessEventArguments(string[] eventArguments)
        {
            string[] userAnswerValues = null;

            int currentIndex = 0;
            // The base consumes the leading values and returns only the rest, which starts with
            // the pronounced flag and the threshold. For example
            // ["2","1","75","false","true","60","x"] leaves ["true","60","x"].
            eventArguments = base.ProcessEventArguments(eventArguments);
            // On a failed parse, TryParse writes false into the field.
            bool.TryParse(eventArguments[0], out this._pronouncedFinished);

            currentIndex++;
            int.TryParse(eventArguments[1], out this._threshold);
            currentIndex++;

            // Anything after the flag and threshold is passed back; in the example above that is
            // ["x"], and it is null when nothing remains.
            if (eventArguments.Length > currentIndex)
            {
                userAnswerValues = new string[eventArguments.Length - currentIndex];
                for (int i = currentIndex, j = 0; i < eventArguments.Length; i++, j++)
                {
                    userAnswerValues[j] = eventArguments[i];
                }
            }

            return userAnswerValues;
        }

        /// <summary>
        /// Returns the user answer.
        /// </summary>
        /// <param name="index">Index of the selected answer.</param>
        /// <param name="score">Score got by the user.</param>
        /// <param name="threshold">Score threshold.</param>
        /// <param name="activityId">Identifier of the activity.</param>
        /// <returns>The user answer.</returns>
        protected UserAnswer GetUserAnswer(int index, int score, int threshold, string activityId)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Date = DateTime.Now;
            // A negative index or score, such as the -1 the base stores for unparsable values, is
            // recorded as no answer.
            if (index > -1 && score > -1)
            {
                AnswerIndex answerIndex = new AnswerIndex();
                AnswerRecoScore answerRecoScore = new AnswerRecoScore();
                AnswerOralProduction answerOralProduction = new AnswerOralProduction();

                answerIndex.Index = index;
                answerIndex.TypeOfAnswer = AnswerType.Index;
                answerRecoScore.Score = score;
                answerRecoScore.TypeOfAnswer = AnswerType.RecoScore;
                // The integer threshold from the client is cast straight to the RecoThreshold
                // enum.
                answerRecoScore.Threshold = (RecoThreshold)threshold;
                answerOralProduction.SoundDataId = new Selvivik.Types.SelvivikId(activityId);
                answerOralProduction.TypeOfAnswer = AnswerType.OralProduction;

                userAnswer.Answers = new AnswerCollection();
                userAnswer.Answers.Add(answerIndex);
                userAnswer.Answers.Add(answerRecoScore);
                userAnswer.Answers.Add(answerOralProduction);
            }
            else
            {
                // Without a usable index and score, a single NoAnswer entry is added.
                Answer answer = new Answer();
                answer.TypeOfAnswer = AnswerType.NoAnswer;
                userAnswer.Answers.Add(answer);
            }

            return userAnswer;
        }

        /// <see cref="DialogueSubActivityCallbackProcessor.DisplayMistake"/>
        protected override string DisplayMistake(Mistake mistake)
        {
            // Any mistake type other than NoMistake gives "0"; only a correct answer gives "1".
            if (mistake.TypeOfMistake != MistakeType.NoMistake)
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }
        #endregion

        #region ISubActivityCallbackProcessor Members

        /// <see cref="DialogueSubActivityCallbackProcessor.CorrectUserAnswer"/>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            System.Text.StringBuilder sbJson = new System.Text.StringBuilder();
            JsonInstanceDictionary json = new JsonInstanceDictionary();
            // Must run first: it fills AnswerIndex, AnswerScore and Threshold and loads the answer
            // list items that SetGoodAnswerInfo reads.
            base.CorrectUserAnswer(environment, eventArguments);
            sbJson.Append(Response.Result);
            UserAnswer answer = this.GetUserAnswer(this.AnswerIndex, this.AnswerScore, this.Threshold, environment.ActivityId);
            Mistake mistake = this.GetMistake(answer, this.SubActivityDataIndex);
            json.AddProperty("result", this.DisplayMistake(mistake));
            // A wrong answer only gets the error style; a right answer gets the reply details only
            // once the message has been pronounced, and otherwise just the result flag.
            if (mistake.TypeOfMistake != MistakeType.NoMistake)
            {
                json.AddProperty("itemCss", "userAnswerItemBad");
            }
            else if (this.PronouncedFinished)
            {
                this.SetGoodAnswerInfo(json, this.AnswerIndex);
            }
            sbJson.Append(json.GetJson());
            Response.Result = sbJson.ToString();
        }

        /// <see cref="DialogueSubActivityCallbackProcessor.GetSolution"/>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            System.Text.StringBuilder sbJson = new System.Text.StringBuilder();
            JsonInstanceDictionary json = new JsonInstanceDictionary();
            base.GetSolution(environment, eventArguments);
            sbJson.Append(Response.Result);
            UserAnswer answer = this.GetUserAnswer(this.AnswerIndex, this.AnswerScore, this.Threshold, environment.ActivityId);
            CorrectAnswer solution = this.GetSolution(answer, this.SubActivityDataIndex);

            // The first entry of the solution is read as the index of the right answer, whose
            // reply details are then sent.
            int answerIndex = (solution.Answers[0] as AnswerIndex).Index;
            this.SetGoodAnswerInfo(json, answerIndex);
            sbJson.Append(json.GetJson());
            Response.Result = sbJson.ToString();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets whether the the computer's message has been said.
        /// </summary>
        protected bool PronouncedFinished
        {
            get { return this._pronouncedFinished; }
        }

        /// <summary>
        /// Gets the score threshold
        /// </summary>
        protected int Threshold
        {
            get { return this._threshold; }
        }
        #endregion
    }
}
