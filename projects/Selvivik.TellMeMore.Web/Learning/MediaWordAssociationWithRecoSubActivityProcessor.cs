/*
 * Server-side callback handler for the media-word association with recognition sub-activity.
 * GetUserAnswer parses the first event argument, a comma-separated string, into a UserAnswer made
 * of the chosen index, the recognition score with its threshold, and the sound-data ID.
 * CorrectUserAnswer has the base class correct that answer and replies with a JSON object whose
 * "index" holds the wrong index, or -1. GetSolution replies with the solution's index under the
 * same property. Every call uses sub-activity index 0.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    [Serializable]
    public class MediaWordAssociationWithRecoSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// JSON property name shared by the correction and solution responses.
        /// </summary>
        private const string JsonMistackIndexPropertyName = "index";
        #region Private Methods

        private UserAnswer GetUserAnswer(string userInput)
        {
            // Expects four fields. For "2,75,1,…" the index is 2, the score 75, and 1 is cast to
            // RecoThreshold, while the fourth field becomes the SelvivikId. Fewer fields throw
            // IndexOutOfRangeException, and non-integer numbers throw FormatException from
            // int.Parse.
            string[] aData = userInput.Split(',');
            // userInput format: "Index,Score,Threshold,SoundDataId"
            int aIndex = int.Parse(aData[0]);
            int aTotalScore = int.Parse(aData[1]);
            int aThreshold = int.Parse(aData[2]);
            AnswerIndex index = new AnswerIndex();
            index.TypeOfAnswer = AnswerType.Index;
            index.Index = aIndex;

            AnswerRecoScore recoScore = new AnswerRecoScore();
            recoScore.Score = aTotalScore;
            recoScore.Threshold = (RecoThreshold)aThreshold;
            recoScore.TypeOfAnswer = AnswerType.RecoScore;

            AnswerOralProduction oralPro = new AnswerOralProduction();
            oralPro.SoundDataId = new SelvivikId(aData[3]);
            oralPro.TypeOfAnswer = AnswerType.OralProduction;
            // The timestamp is server local time; the three answers are added in the order index,
            // score, oral production.
            var userAnswer = new UserAnswer
            {
                Date = DateTime.Now
            };
            userAnswer.Answers.Add(index);
            userAnswer.Answers.Add(recoScore);
            userAnswer.Answers.Add(oralPro);
            return userAnswer;
        }

        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            // The answer is rebuilt from the raw input on each call; nothing is kept between
            // callbacks.
            UserAnswer userAnswer = GetUserAnswer(userInput);
            return 
                base.CorrectAnswer<BpMediumWordAssociationWithReco, ActivityMediumWordAssociationWithReco, 
                    SubActivityMediumWordAssociationWithReco>(userAnswer, subActivityDataIndex);
        }

        private CorrectAnswer GetAnswer(string userInput, int subActivityDataIndex)
        {
            // Builds the same UserAnswer as GetMistake, but asks the base class for the solution
            // instead of a correction.
            UserAnswer userAnswer = GetUserAnswer(userInput);
            return
                base.GetSolution<BpMediumWordAssociationWithReco, ActivityMediumWordAssociationWithReco,
                    SubActivityMediumWordAssociationWithReco>(userAnswer, subActivityDataIndex);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Process the callback from the subactivity
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpMediumWordAssociationWithReco, ActivityMediumWordAssociationWithReco,
                SubActivityMediumWordAssociationWithReco>();
        }

        /// <summary>
        /// Get the correct answer for the user input received
        /// </summary>
        /// <param name="environment">document information from client</param>
        /// <param name="eventArguments">UserScore</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Index 0 because the activity holds a single sub-activity.
            Mistake mistake = GetMistake(eventArguments[0], 0); // MediaWordAssociation <=> 1 Activity + 1 SubActivity


            JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();

            // Only a MistakeChoice carries a wrong index; any other result is reported as -1 under
            // the same property.
            if (mistake.TypeOfMistake == MistakeType.MistakeChoice)
            {
                MistakeChoice mistakeChoice = (MistakeChoice)mistake;
                jsonObject.AddProperty(JsonMistackIndexPropertyName, mistakeChoice.WrongIndex);
                Response.Result = jsonObject;
            }
            else
            {
                jsonObject.AddProperty(JsonMistackIndexPropertyName, -1);
                Response.Result = jsonObject;
            }
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            string userInput = eventArguments[0];
            CorrectAnswer solution = GetAnswer(userInput, 0);

            // Only the first answer of the solution is inspected; when it is not of type
            // AnswerIndex, Response.Result is left unset.
            Answer answer = solution.Answers[0];
            if (answer.TypeOfAnswer == AnswerType.AnswerIndex)
            {
                JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();
                jsonObject.AddProperty(JsonMistackIndexPropertyName, ((AnswerIndex)answer).Index);
                Response.Result = jsonObject;
            }
        }
        #endregion
    }
}
