/*
 * Handles the client callbacks of a word-and-functions sub-activity: heartbeats, answer correction
 * and solution requests. Both answer callbacks take the sub-activity data index in
 * eventArguments[0] and the serialized placement in eventArguments[1]. GetUserAnswer parses that
 * text into a UserAnswer holding one category group, which the generic base methods correct or
 * solve. The results go back as a JSON dictionary in Response.Result, with the content encoded
 * again as comma- and semicolon-separated id lists.
 */
#region Imports

using System;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using System.Globalization;
using Selvivik.Web.WebControls;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// WordAndFunctions子活动处理器部分
    /// </summary>
    [Serializable]
    public class WordAndFunctionsSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// 分隔单词区域和目录区域所需要的标记
        /// </summary>
        private char[] _separators = new char[] { ',', ';' };

        /// <summary>
        /// Json串中表示是否正确的属性名
        /// </summary>
        private const string JsonIsCorrectPropertyName = "isCorrect";

        /// <summary>
        /// Json串中表示内容的属性名
        /// </summary>
        private const string JsonContentPropertyName = "content";

        /// <summary>
        /// 定时器调用接口
        /// </summary>
        public override void Heartbeat()
        {
            // Delegates to the generic base heartbeat, typed with this activity's business
            // process, activity and sub-activity classes.
            base.Heartbeat<BpWordAndFunctions, ActivityWordAndFunctions, SubActivityWordAndFunctions>();
        }

        /// <summary>
        /// 纠正用户答案
        /// </summary>
        /// <param name="environment">当前子活动环境</param>
        /// <param name="eventArguments">用户输入</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // eventArguments[0] is parsed as the data index by Convert.ToInt32, which throws
            // FormatException for non-numeric text.
            Mistake mistake = this.GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));
            MistakeSentencePlacement mistakeSentencePlacement = mistake as MistakeSentencePlacement;
            JsonInstanceDictionary responseResult = new JsonInstanceDictionary();
            //是否正确
            responseResult.AddProperty(JsonIsCorrectPropertyName, mistake.TypeOfMistake == MistakeType.None);
            // The content pairs each sentence id with 1 when it is placed correctly and 0 when it
            // is not, e.g. "3,1,5,0"; the mistake must be a MistakeSentencePlacement for this to
            // be read.
            responseResult.AddProperty(JsonContentPropertyName, GenerateCorrectionContent(mistakeSentencePlacement.CategoryBoxMistakes));

            this.Response.Result = responseResult;
        }

        /// <summary>
        /// 获取解决答案
        /// </summary>
        /// <param name="environment">当前子活动环境</param>
        /// <param name="eventArguments">用户输入</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            string userInput = eventArguments[1];
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);

            // The mistake is computed before the solution is requested, for the given index; its
            // result is discarded here.
            this.GetMistake(userInput, subActivityDataIndex);

            CorrectAnswer answers = this.GetSolution<BpWordAndFunctions, ActivityWordAndFunctions, SubActivityWordAndFunctions>(this.GetUserAnswer(userInput), subActivityDataIndex);

            JsonInstanceDictionary responseResult = new JsonInstanceDictionary();
            // Only the first answer is used; if it is not an AnswerCategoryGroup, the as-cast
            // gives null and the content is empty.
            responseResult.AddProperty(JsonContentPropertyName, GenerateSolutionContent(answers.Answers[0] as AnswerCategoryGroup));

            this.Response.Result = responseResult;
        }

        #region Private Method

        /// <summary>
        /// Get User Answer Instance
        /// </summary>
        /// <param name="userInput">Input</param>
        /// <returns>WordAndFunctions User Answer Instance</returns>
        private UserAnswer GetUserAnswer(string userInput)
        {
            // Empty input yields a null answer, which is passed on to the base correction
            // unchanged.
            if (string.IsNullOrEmpty(userInput))
            {
                return null;
            }

            //清除用户输入字符串末尾的分隔符
            string tempString = userInput.TrimEnd(new char[] { this._separators[1] });
            // Trailing ';' characters are trimmed first, then trailing ','; e.g.
            // "categoryBox7,content-3,;" becomes "categoryBox7,content-3".
            userInput = tempString.TrimEnd(new char[] { this._separators[0] });

            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();

            AnswerCategoryGroup answer = new AnswerCategoryGroup();
            AnswerCategoryGroupItem answerCategoryGroupItem = null;

            //根据目录分离用户输入
            string[] sentences = userInput.Split(new char[] { this._separators[1] });
            string[] contentIds = null;

            // Each ';'-separated part is one box: its first comma field is the category and the
            // rest are sentences. Example:
            // "categoryBox7,content-3,content-5Categoried;categoryBox8,content-4" gives box 7 with
            // sentences 3 and 5, and box 8 with sentence 4.
            foreach (string sentence in sentences)
            {
                contentIds = sentence.Split(new char[] { this._separators[0] });

                answerCategoryGroupItem = new AnswerCategoryGroupItem();

                for (int i = 0; i < contentIds.Length; i++)
                {
                    // Empty fields are skipped but still counted by i, so an empty first field
                    // leaves the box without a CategoryId while later fields remain sentence ids.
                    if (!string.IsNullOrEmpty(contentIds[i]))
                    {
                        if (i == 0)
                        {
                            answerCategoryGroupItem.CategoryId = new SelvivikId(contentIds[i].Replace("categoryBox", string.Empty));
                        }
                        else
                        {
                            // Both "content-" and "Categoried" are removed wherever they occur in
                            // the token, leaving the bare sentence id.
                            answerCategoryGroupItem.SentenceIds.Add(new SelvivikId(contentIds[i].Replace("content-", string.Empty).Replace("Categoried", string.Empty)));
                        }
                    }
                }

                answer.Boxes.Add(answerCategoryGroupItem);
            }

            // A second group is built on the same Boxes collection with TypeOfAnswer set to
            // CategoryGroup; the first group only holds boxes during parsing.
            userAnswer.Answers.Add(
                new AnswerCategoryGroup()
                    {
                        TypeOfAnswer = AnswerType.CategoryGroup
                        ,
                        Boxes = answer.Boxes
                    }
                );

            // The answer is stamped with local server time.
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        /// <summary>
        /// 获取错误报告
        /// </summary>
        /// <param name="userInput">input of user</param>
        /// <param name="subActivityDataIndex">subActivityDataIndex</param>
        /// <returns>mistake instance</returns>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            // The base class corrects the parsed answer for the given data index; both
            // CorrectUserAnswer and GetSolution go through this call.
            return this.CorrectAnswer<BpWordAndFunctions, ActivityWordAndFunctions, SubActivityWordAndFunctions>(this.GetUserAnswer(userInput), subActivityDataIndex);
        }

        /// <summary>
        /// 生成纠正后的词块顺序
        /// </summary>
        /// <param name="mistakeSentencePostions">词块顺序</param>
        /// <returns>词块顺序Html</returns>
        private string GenerateCorrectionContent(Collection<MistakeSentencePositions> mistakeSentencePostions)
        {
            if (mistakeSentencePostions == null || mistakeSentencePostions.Count == 0)
            {
                return string.Empty;
            }

            string result = string.Empty;

            foreach (MistakeSentencePositions mistakeSentencePosition in mistakeSentencePostions)
            {
                foreach (SelvivikId sentenceId in mistakeSentencePosition.AreCorrectSentences)
                {
                    // Value is a string, so the + chain concatenates: id "3" becomes "3,1," for a
                    // correct sentence here and "3,0," below for a wrong one.
                    result += sentenceId.Value + this._separators[0] + 1 + this._separators[0];
                }
                foreach (SelvivikId sentenceId in mistakeSentencePosition.AreWrongSentences)
                {
                    result += sentenceId.Value + this._separators[0] + 0 + this._separators[0];
                }
            }

            // Removing the final comma gives e.g. "3,1,5,0"; box boundaries are not marked in this
            // format.
            return result.TrimEnd(new char[] { this._separators[0] });
        }

        /// <summary>
        /// 生成目录/词块完教解答后的顺序
        /// </summary>
        /// <param name="answerCategoryGroup">词块顺序</param>
        /// <returns>词块顺序Html</returns>
        private string GenerateSolutionContent(AnswerCategoryGroup answerCategoryGroup)
        {
            if (answerCategoryGroup == null || answerCategoryGroup.Boxes.Count == 0)
            {
                return string.Empty;
            }

            string result = string.Empty;

            foreach (AnswerCategoryGroupItem answerCategoryGroupItem in answerCategoryGroup.Boxes)
            {
                // The category id is written bare, without the "categoryBox" prefix the input
                // carried; a null or empty id is left out, so that box starts with its sentences.
                result += ((answerCategoryGroupItem.CategoryId != null && !string.IsNullOrEmpty(answerCategoryGroupItem.CategoryId.Value)) ? (answerCategoryGroupItem.CategoryId.Value + this._separators[0]) : string.Empty);

                foreach (SelvivikId sentenceId in answerCategoryGroupItem.SentenceIds)
                {
                    result += sentenceId.Value + this._separators[0];
                }

                // This trim removes only the current box's trailing comma, because earlier boxes
                // end in ';'. Example: box 7 with sentences 3 and 5 plus box 8 with sentence 4
                // give "7,3,5;8,4" after the final trim.
                result = result.TrimEnd(new char[] { this._separators[0] });
                result += this._separators[1];
            }

            // TrimEnd removes every trailing ';', so empty boxes at the end leave no trace in the
            // result.
            return result.TrimEnd(new char[] { this._separators[1] });
        }

        #endregion
    }
}
