/*
 * Loads one dialogue activity and finds the longest chain of questions that can be walked, by good
 * answers only, from question 0 to an answer that ends the dialogue. The public GetLongestPath
 * sets up per-question scratch collections and passes them to a private recursive depth-first
 * search. That search fills the caller's question and answer lists position by position. The
 * in-use flags are shared across the whole recursion and mark only the questions on the current
 * branch, so a chain that loops back to one of them is dropped instead of being followed forever.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess
{
    public class DialogueAccess
    {
        /// <summary>
        /// Loaded once in the constructor; every other member reads the title and the questions
        /// from it.
        /// </summary>
        private AIDialogue _aiObject;

        public DialogueAccess(SelvivikId activityId)
        {
            // Content is looked up by the first 20 characters of the id's string form. An id
            // shorter than that makes Substring throw, and content of another type fails the cast.
            this._aiObject = (AIDialogue)ActivityAccess.GetActivityContent(new SelvivikId(activityId.ToString().Substring(0, 20)));
        }

        public string GetTitle()
        {
            return this._aiObject.Title.Text;
        }

        /// <summary>
        /// Returns true when at least one ending can be reached from question 0. Afterwards
        /// questionList[i] is a question index and answerList[i] is the good-answer index taken in
        /// it. Both lists are replaced, not appended to, and a dialogue with no questions gives
        /// false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification="This is an old method from V7, we don't want to change this algorithm.")]
        public bool GetLongestPath(ref Collection<int> questionList, ref Collection<int> answerList)
        {
            // preparing array
            Collection<bool> questionIndexInUse = new Collection<bool>();
            Collection<Collection<int>> _allPaths = new Collection<Collection<int>>();
            Collection<Collection<int>> _allAnswers = new Collection<Collection<int>>();
            // One in-use flag and one pair of path lists per question, indexed the same way as
            // Questions.
            for (int index = 0; index < this._aiObject.Questions.Count; index++)
            {
                questionIndexInUse.Add(false);
                _allPaths.Add(new Collection<int>());
                _allAnswers.Add(new Collection<int>());
            }
            return this.GetLongestPath(0, ref questionIndexInUse, ref _allPaths, ref _allAnswers, ref questionList, ref answerList);
        }

        public static SelvivikId GetMainActivityId(SelvivikId activityId)
        {
            // Same 20-character cut as the constructor, but taken from Value; a shorter value
            // throws.
            return new SelvivikId(activityId.Value.Substring(0, 20));
        }

        /// <summary>
        /// Returns true if some good answer of this question ends the dialogue or leads to a
        /// question that does, leaving the longest such chain in questionList and answerList.
        /// </summary>
        private bool GetLongestPath(int questionIndex, ref Collection<bool> questionsInUse, ref Collection<Collection<int>> allPaths, ref Collection<Collection<int>> allAnswers, ref Collection<int> questionList, ref Collection<int> answerList)
        {
            bool hasAESubFeature = false;
            // Clearing first means every false return leaves the caller's lists empty, so a failed
            // branch has length 0 and never beats a path already found.
            questionList.Clear();
            answerList.Clear();
            if (questionIndex >= this._aiObject.Questions.Count)
            {
                return false;
            }

            // The question is already on the current branch, and going on would loop.
            if (questionsInUse[questionIndex])
            {
                return false;
            }
            Collection<int> longestQLocal = allPaths[questionIndex];
            Collection<int> longestALocal = allAnswers[questionIndex];
            // A non-empty stored entry is handed back instead of searching again, and questionList
            // then refers to that stored collection itself.
            if (longestQLocal.Count > 0)
            {
                questionList = longestQLocal;
                answerList = longestALocal;
                return true;
            }
            int counterAnswersGood = this._aiObject.Questions[questionIndex].GoodAnswers.Count;
            // Marked before recursing so that no descendant can come back here; cleared after the
            // loop so other branches can still pass through this question.
            questionsInUse[questionIndex] = true;
            for (int answerIndex = 0; answerIndex < counterAnswersGood; answerIndex++)
            {
                Collection<int> pathList = new Collection<int>();
                Collection<int> answerSubList = new Collection<int>();
                int nextQuestion = this._aiObject.Questions[questionIndex].GoodAnswers[answerIndex].NextQuestion;
                // A negative NextQuestion ends the dialogue, which gives a one-step path.
                if (nextQuestion < 0)
                {
                    pathList.Add(questionIndex);
                    answerSubList.Add(answerIndex);
                    hasAESubFeature = true;
                }
                else if (this.GetLongestPath(nextQuestion, ref questionsInUse, ref allPaths, ref allAnswers, ref pathList, ref answerSubList))
                {
                    // Puts this question and answer in front of the chain found below.
                    pathList.Insert(0, questionIndex);
                    answerSubList.Insert(0, answerIndex);
                    hasAESubFeature = true;
                }                
                // Only a strictly longer path wins, so on equal length the lower answer index
                // stays. Example: answer 0 ends at once, giving [q]; answer 1 leads to question 2,
                // whose answer 0 ends, giving [q,2] with answers [1,0], which replaces the first.
                if (pathList.Count > questionList.Count)
                {
                    questionList = pathList;
                    answerList = answerSubList;
                }
            }
            questionsInUse[questionIndex] = false;
            longestQLocal = questionList;
            longestALocal = answerList;
            return hasAESubFeature;
        }
    }
}
