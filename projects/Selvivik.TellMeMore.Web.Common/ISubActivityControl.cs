/*
 * A control for one sub-activity inside its parent IActivityControl: it loads a SubActivity's
 * data, builds the UserAnswer from what the learner entered, and shows either a Mistake or the
 * CorrectAnswer. Two indexes place it among its siblings, and it keeps one CSS class per integer
 * state, set and read through SetCssClass and GetCssClass.
 */
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Common
{
    public interface ISubActivityControl
    {
        int SubActivityIndex { get; set; }
        int SubActivityControlIndex { get; set; }
        IActivityControl ActivityControl { get; set; }
        void LoadData(SubActivity subActivity);
        UserAnswer GetUserAnswer();
        void DisplayMistake(Mistake mistake);
        void DisplayCorrectAnswer(CorrectAnswer correctAnswer);
        void SetCssClass(int state, string cssClassName);
        string GetCssClass(int state);
        void LoadControls();
        
    }
}
