/*
 * Turns the numeric arguments of a role-playing dubbing client callback into a UserAnswer and
 * passes it to the base class's generic correction or solution routine, typed for the dubbing
 * business process, activity and sub-activity. CorrectUserAnswer and GetSolution read the same
 * argument positions, and every other callback event is ignored.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The SubActivity Control RolePlaying Dubbing Processor
    /// </summary>
	[Serializable]
	public class RolePlayingDubbingSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Gets the user answer.          
        /// </summary>
        /// <param name="score">The score.</param>
        /// <param name="targetScore">The target score.</param>
        /// <param name="activityId">The activity id.</param>
        /// <returns></returns>
        private UserAnswer GetUserAnswer(int score, int targetScore, string activityId)
        {
            //Prepare Answer Elements
            AnswerRecoScore recoScoreAnswer = new AnswerRecoScore();
            AnswerOralProduction oralProduction = new AnswerOralProduction();

            //Set Value
            recoScoreAnswer.Threshold = (Types.RecoThreshold)targetScore;
            // The enum cast on the line above does no range check, so any integer target score
            // becomes a threshold value.
            recoScoreAnswer.Score = score;
            recoScoreAnswer.TypeOfAnswer = AnswerType.RecoScore;

            // The oral-production answer refers to the recording through a SelvivikId built from
            // the activity id passed in.
            oralProduction.SoundDataId = new Selvivik.Types.SelvivikId(activityId);
            oralProduction.TypeOfAnswer = AnswerType.OralProduction;

            //The UserAnswer element
            UserAnswer userAnswer = new Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.UserAnswer();
            userAnswer.Answers = new Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerCollection();
            // The answers are stored in this order: the recognition score first, then the oral
            // production.
            userAnswer.Answers.Add(recoScoreAnswer);
            userAnswer.Answers.Add(oralProduction);
            // Local server time, not UTC.
            userAnswer.Date = System.DateTime.Now;
            
            return userAnswer;
        }

        /// <summary>
        /// Sends the heartbeat of the dubbing sub activity.
        /// </summary>
        public override void Heartbeat()
        {
            // Delegates to the generic base heartbeat, typed to the dubbing process, activity and
            // sub-activity.
            Heartbeat<BpRolePlayingDubbing, ActivityRolePlayingDubbing, SubActivityRolePlayingDubbing>();            
        }

        /// <summary>
        /// Corrects the user's recorded answer.
        /// </summary>
        /// <param name="environment"></param>
        public override void CorrectUserAnswer(Selvivik.TellMeMore.Web.Common.SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // eventArguments needs at least four numeric strings. Index 1 is the score, 3 is the
            // target score, and 2 is passed on as CorrectAnswer's second argument; index 0 is not
            // read. A shorter array throws IndexOutOfRangeException, and non-numeric text throws
            // FormatException.
            UserAnswer userAnswer = GetUserAnswer(int.Parse(eventArguments[1]), int.Parse(eventArguments[3]), environment.ActivityId);
            CorrectAnswer<BpRolePlayingDubbing, ActivityRolePlayingDubbing, SubActivityRolePlayingDubbing>
                (userAnswer, int.Parse(eventArguments[2]));
        }

        public override void GetSolution(Selvivik.TellMeMore.Web.Common.SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Uses the same argument layout as CorrectUserAnswer, so the solution is requested
            // with an identically built answer.
            UserAnswer userAnswer = GetUserAnswer(int.Parse(eventArguments[1]), int.Parse(eventArguments[3]), environment.ActivityId);
            GetSolution<BpRolePlayingDubbing, ActivityRolePlayingDubbing, SubActivityRolePlayingDubbing>(userAnswer, int.Parse(eventArguments[2]));
        }

        /// <summary>
        /// Has no body, so any other callback event from this sub-activity is ignored.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            //Empty method 
        }

    }

}
