/*
 * Answers the client callbacks of a text-transformation exercise by checking the learner's typed
 * text and replying with a JSON object that describes the result or the expected solution.
 * CorrectUserAnswer and GetSolution read the same request layout: eventArguments[0] is the
 * sub-activity data index, [1] the learner's text and [2] the translation language. Each wraps the
 * text in a UserAnswer, lets the generic base correct it, and builds strings from the returned
 * sentences. GetHelpOnWordHtml produces highlighted HTML by wrapping the text-transformation
 * highlight ranges in span tags, and the other helpers flatten sentences into delimited strings.
 * The reply is handed back by assigning Response.Result.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Web.WebControls;
using System.Globalization;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Contains the callback-based action to process an <see cref="Activity"/>.
    /// </summary>
    /// <seealso cref="ISubActivityCallback"/>
    [Serializable]
    public class TextTransformationSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region methods

        #region HeartBeat

        /// <summary>
        /// Delegates to the generic base heartbeat, bound to the same business process, activity
        /// and sub-activity types used for correction and solution.
        /// </summary>
        public override void Heartbeat()
        {
            this.Heartbeat<BpTextTransformation, ActivityTextTransformation, SubActivityTextTransformation>();
        }

        #endregion
        #region CorrectUserAnswer

        /// <summary>
        /// Corrects the learner's text and replies with either the first error or the matched
        /// answer. Any mistake type other than None is treated as a written-production mistake
        /// whose first position is reported. None means the text matched, and the closest answer
        /// sentences from the correction are rendered as a highlighted solution.
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {

            // The index string is parsed with the current UI culture; a non-numeric value makes
            // Convert.ToInt32 throw before any correction runs.
            Mistake aMistake = this.GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));

            JsonInstanceDictionary json = new JsonInstanceDictionary();
            if (aMistake.TypeOfMistake != MistakeType.None)
            {
                MistakeWrittenProduction error = aMistake as MistakeWrittenProduction;

                json.AddProperty(JsonSolutionIsCorrectPropertyName, false);
                json.AddProperty(JsonContentPropertyName, error.Text);
                // False is passed for isCorrect, so the closest sentences are sent as tab-joined
                // plain text.
                json.AddProperty(JsonCloestSentencesPropertyName, this.GenerateClosestSentences(aMistake, false, eventArguments[2]));
                // Sentence index and character position are joined by the separator; for example,
                // sentence 2 with a first mistake at 14 gives "2,14". Only the first entry of
                // MistakesPositions is used.
                json.AddProperty(JsonMistakePositionPropertyName, ((MistakeWrittenProductionSentence)aMistake).SentenceIndex + JsonSeparatorPropertyValue + error.MistakesPositions[0]);
            }
            else
            {
                MistakeWrittenProductionSentence closestSentences = aMistake as MistakeWrittenProductionSentence;
                // Holds the last character of each closest answer sentence, and the same string is
                // passed into the content builder.
                string marks = this.GeneratePunctuations(closestSentences.ClosestAnswerSentences);
                json.AddProperty(JsonSolutionIsCorrectPropertyName, true);
                json.AddProperty(JsonMarksPropertyName, marks);
                json.AddProperty(JsonContentPropertyName, this.GenerateSolutionContent(closestSentences.ClosestAnswerSentences, eventArguments[2], true, marks));
                json.AddProperty(JsonCloestSentencesPropertyName, this.GenerateClosestSentences(aMistake, false, eventArguments[2]));
                json.AddProperty(JsonMistakeKeywordIndexsPropertyName, this.GenerateKeywordIndexes(closestSentences.ClosestAnswerSentences));
                json.AddProperty(JsonMistakePositionPropertyName, -1);
                json.AddProperty(JsonSeparatorPropertyName, JsonSeparatorPropertyValue);
            }

            json.AddProperty(JsonUserMarksPropertyName, this.GenerateUserMarks(eventArguments[1]));
            Response.Result = json;
        }

        #endregion

        #region GetSolution

        /// <summary>
        /// Returns the expected solution for the current sub-activity after first correcting the
        /// learner's text. A wrong answer fetches the full correct answer from the base and renders
        /// it with normal spans, together with a plain essential solution. A right answer renders
        /// the closest matched sentences with good spans, and closestSentences and
        /// essentialSolution stay empty.
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Every output starts empty, so each JSON property is still written when a branch
            // finds no sentences.
            string expectedData = string.Empty;
            string closestSentences = string.Empty;
            string essentialSolution = string.Empty;
            string keywordIndexes = string.Empty;
            string punctuations = string.Empty;
            string ownMarks = eventArguments[1];
            // The solution is corrected against the sub-activity data index read from the request,
            // as in CorrectUserAnswer.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            Mistake aMistake = GetMistake(ownMarks, subActivityDataIndex);
            bool isCorrect = aMistake.TypeOfMistake == MistakeType.None;
            if (!isCorrect)
            {
                // The text is wrapped again because the base solution lookup takes a UserAnswer
                // rather than the raw string.
                CorrectAnswer solution = base.GetSolution<BpTextTransformation, ActivityTextTransformation, SubActivityTextTransformation>(GetUserAnswer(ownMarks), subActivityDataIndex);
                // Only the first answer is read; if it is not a sentence list, every solution
                // string stays empty and the reply carries only the flags and marks.
                AnswerSentencesWithEndOfLine sentecesWithEndOfLines = solution.Answers[0] as AnswerSentencesWithEndOfLine;
                if (sentecesWithEndOfLines != null)
                {
                    punctuations = this.GeneratePunctuations(sentecesWithEndOfLines.Sentences);
                    expectedData = this.GenerateSolutionContent(sentecesWithEndOfLines.Sentences, eventArguments[2], false, punctuations);
                    closestSentences = this.GenerateClosestSentences(aMistake, isCorrect, eventArguments[2]);
                    essentialSolution = this.GetEssentialSolution(sentecesWithEndOfLines.Sentences);
                    keywordIndexes = this.GenerateKeywordIndexes(sentecesWithEndOfLines.Sentences);
                }
            }
            else
            {
                MistakeWrittenProductionSentence closestSentence = aMistake as MistakeWrittenProductionSentence;
                if (closestSentence != null)
                {
                    punctuations = this.GeneratePunctuations(closestSentence.ClosestAnswerSentences);
                    expectedData = this.GenerateSolutionContent(closestSentence.ClosestAnswerSentences, eventArguments[2], true, punctuations);
                    keywordIndexes = this.GenerateKeywordIndexes(closestSentence.ClosestAnswerSentences);
                }
            }

            JsonInstanceDictionary json = new JsonInstanceDictionary();
            json.AddProperty(JsonSolutionIsCorrectPropertyName, isCorrect);
            json.AddProperty(JsonContentPropertyName, expectedData);
            json.AddProperty(JsonCloestSentencesPropertyName, closestSentences);
            json.AddProperty(JsonEssentialSolutionPropertyName, essentialSolution);
            json.AddProperty(JsonMistakeKeywordIndexsPropertyName, keywordIndexes);
            json.AddProperty(JsonSeparatorPropertyName, JsonSeparatorPropertyValue);
            json.AddProperty(JsonMarksPropertyName, punctuations);
            json.AddProperty(JsonUserMarksPropertyName, this.GenerateUserMarks(eventArguments[1]));
            Response.Result = json;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Wraps raw input as a single written-production answer stamped with the local current
        /// time, the shape the base correction and solution calls take.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
        {
            UserAnswer answer = new UserAnswer();
            answer.Answers = new AnswerCollection();
            AnswerWrittenProduction production = new AnswerWrittenProduction();
            production.TypeOfAnswer = AnswerType.WrittenProduction;
            production.WrittenProduction = userInput;
            answer.Answers.Add(production);
            answer.Date = DateTime.Now;

            return answer;
        }

        /// <summary>
        /// Builds a fresh UserAnswer on each call, so a wrong answer in GetSolution is wrapped
        /// twice.
        /// </summary>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            return base.CorrectAnswer<BpTextTransformation, ActivityTextTransformation, SubActivityTextTransformation>(GetUserAnswer(userInput), subActivityDataIndex);
        }

        /// <summary>
        /// Concatenates the highlighted HTML of each sentence. The separator test reads the text
        /// before this sentence is appended, so the first sentence is always followed by a space,
        /// and later ones get &lt;br/&gt; when FollowedByEndOfLine is set. With three sentences A,
        /// B and C all flagged, the result is "A B&lt;br/&gt;C&lt;br/&gt;".
        /// </summary>
        private string GenerateSolutionContent(Collection<SentenceWithEndOfLine> sentences, string translationLanguage, bool isCorrect, string punctuation)
        {
            string helpOnWordHtml = string.Empty;
            string helpOnWordHtmlTemp = string.Empty;

            SentenceWithEndOfLine sentenceWithEndOfLine = null;
            for (int i = 0; i < sentences.Count; i++)
            {
                sentenceWithEndOfLine = sentences[i];
                helpOnWordHtmlTemp = GetHelpOnWordHtml(sentenceWithEndOfLine.Sentence, translationLanguage, isCorrect);
                helpOnWordHtml += helpOnWordHtmlTemp + (!string.IsNullOrEmpty(helpOnWordHtml) && sentenceWithEndOfLine.FollowedByEndOfLine ? "<br/>" : " ");
            }

            return helpOnWordHtml;
        }

        /// <summary>
        /// Joins the plain Text transcriptions with the same separator rule as
        /// GenerateSolutionContent.
        /// </summary>
        private string GetEssentialSolution(Collection<SentenceWithEndOfLine> sentences)
        {
            string temp = string.Empty;
            string essentialSolution = string.Empty;

            SentenceWithEndOfLine sentenceWithEndOfLine = null;
            for (int i = 0; i < sentences.Count; i++)
            {
                sentenceWithEndOfLine = sentences[i];
                temp = sentenceWithEndOfLine.Sentence.Transcriptions[TranscriptionType.Text];
                essentialSolution += temp + (!string.IsNullOrEmpty(essentialSolution) && sentenceWithEndOfLine.FollowedByEndOfLine ? "<br/>" : " ");
            }

            return essentialSolution;
        }

        /// <summary>
        /// Encodes every highlight range, whatever its type, as begin,end pairs, with pairs joined
        /// by commas and sentences by semicolons. Highlights (0,3) and (7,9) in one sentence, none
        /// in the next and (2,4) in a third give "0,3,7,9;;2,4". The final TrimEnd also drops the
        /// empty slots of trailing sentences that have no highlights.
        /// </summary>
        private string GenerateKeywordIndexes(Collection<SentenceWithEndOfLine> sentences)
        {
            string keyWordIndexes = string.Empty;
            foreach (SentenceWithEndOfLine line in sentences)
            {
                foreach (Highlighting highLighting in line.Sentence.Highlighting)
                {
                    keyWordIndexes += highLighting.BeginIndex + ",";
                    keyWordIndexes += highLighting.EndIndex + ",";
                }

                keyWordIndexes = keyWordIndexes.TrimEnd(',');
                keyWordIndexes += ";";
            }

            return keyWordIndexes.TrimEnd(';');
        }

        /// <summary>
        /// Collects the last character of each non-empty Text transcription; for example, "Hi." and
        /// "Why?" give ".?". Empty sentences add nothing, so once one is skipped a character's
        /// position no longer matches its sentence index.
        /// </summary>
        private string GeneratePunctuations(Collection<SentenceWithEndOfLine> sentences)
        {
            if (sentences == null || sentences.Count == 0)
            {
                return string.Empty;
            }

            string temp = string.Empty;
            string punctuation = string.Empty;
            foreach (SentenceWithEndOfLine line in sentences)
            {
                temp = line.Sentence.Transcriptions[TranscriptionType.Text];
                if (!string.IsNullOrEmpty(temp))
                {
                    punctuation += temp[temp.Length - 1];
                }
            }

            return punctuation;
        }

        /// <summary>
        /// Keeps only '.', '?' and '!' from the learner's text, in their original order, so "Go!
        /// Now. Really?" gives "!.?".
        /// </summary>
        private string GenerateUserMarks(string userInput)
        {
            if (string.IsNullOrEmpty(userInput))
            {
                return string.Empty;
            }

            string marks = ".?!";
            string userInputMarks = string.Empty;

            foreach (char item in userInput)
            {
                if (marks.Contains(item.ToString()))
                {
                    userInputMarks += item;
                }
            }

            return userInputMarks;
        }

        /// <summary>
        /// Builds the help-on-word HTML for a sentence and wraps each text-transformation highlight
        /// in a span whose class is good for a correct answer and normal otherwise. Highlight
        /// indexes refer to the plain text, so the markup produced by GetSentenceHtml has to be
        /// skipped before each insertion.
        /// </summary>
        private string GetHelpOnWordHtml(Sentence sentence, string translationLanguage, bool isCorrect)
        {
            string helpOnWordHtmlTemp = string.Empty;

            if (sentence.Transcriptions.TryGetValue(TranscriptionType.Text, out helpOnWordHtmlTemp))
            {
                if (string.IsNullOrEmpty(helpOnWordHtmlTemp))
                {
                    return helpOnWordHtmlTemp;
                }

                //replace the Punctuations with '\t'
                string originalText = helpOnWordHtmlTemp;
                // Periods, question marks and exclamation marks are replaced with tabs in the
                // sentence object itself while the HTML is generated. The finally block restores
                // the original text even if generation throws, because other helpers here read the
                // same sentence objects.
                sentence.Transcriptions[TranscriptionType.Text] = helpOnWordHtmlTemp.Replace(".", "\t").Replace("?", "\t").Replace("!", "\t");
                try
                {
                    helpOnWordHtmlTemp = LearningUtility.GetSentenceHtml(sentence, translationLanguage, new SetLinksMethod(this.Response.SetLinks));
                }
                finally
                {
                    sentence.Transcriptions[TranscriptionType.Text] = originalText;
                }
                Highlighting highlighting = null;
                string spanStart = "<span class=\"" + (isCorrect ? "good" : "normal") + "\">";
                string spanEnd = "</span>";

                int spanTagLen = 0;
                // Highlights are applied from last to first. For ranges in ascending order that do
                // not overlap, a span inserted for a later range lies after the text scanned for
                // an earlier one and does not shift its offset.
                for (int i = sentence.Highlighting.Count - 1; i >= 0; i--)
                {
                    //reset spanTagLen
                    spanTagLen = 0;

                    highlighting = sentence.Highlighting[i];
                    if (highlighting.TypeOfHighlighting == HighlightingType.TextTransformation)
                    {
                        //calculate the length of the span tag sinse it won't be the same across all invocations of the sentence.Highlighting collection
                        for (int j = 0; j <= highlighting.BeginIndex; j++)
                        {
                            char curChar = helpOnWordHtmlTemp[j + spanTagLen];

                            if (curChar == '<')
                            {
                                //make sure it's a start or a close tag
                                if (helpOnWordHtmlTemp.Substring(j + spanTagLen, 5).Equals("<span", StringComparison.InvariantCultureIgnoreCase) ||
                                    helpOnWordHtmlTemp.Substring(j + spanTagLen, 7).Equals("</span>", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    //keep counting because this is the start of the tag
                                    while (true)
                                    {
                                        // Advances through the tag. A '>' directly followed by '<'
                                        // does not end the count, so adjacent tags, such as a
                                        // closing tag followed by an opening one, are skipped as
                                        // one run.
                                        spanTagLen++;

                                        char tempChar = helpOnWordHtmlTemp[j + spanTagLen];
                                        if (tempChar == '>')
                                        {
                                            char temptempChar = helpOnWordHtmlTemp[j + spanTagLen + 1];
                                            if (temptempChar != '<')
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    //add 1 so the index will point to the next char
                                    spanTagLen++;
                                }
                            }
                        }

                        // Inserts the opening span at the shifted begin and the closing span after
                        // EndIndex - BeginIndex + 1 characters, keeping the rest of the html
                        // unchanged.
                        helpOnWordHtmlTemp = helpOnWordHtmlTemp.Substring(0, highlighting.BeginIndex + spanTagLen) + spanStart + helpOnWordHtmlTemp.Substring(highlighting.BeginIndex + spanTagLen, highlighting.EndIndex - highlighting.BeginIndex + 1) + spanEnd + helpOnWordHtmlTemp.Substring(highlighting.EndIndex + spanTagLen + 1, helpOnWordHtmlTemp.Length - (highlighting.EndIndex + spanTagLen + 1));
                    }
                }
            }

            return helpOnWordHtmlTemp;
        }

        /// <summary>
        /// Lists the correction's closest answer sentences separated by tabs, with the trailing tab
        /// trimmed. A mistake that is not a sentence-level written-production mistake, or one with
        /// no closest sentences, gives an empty string. With isCorrect set, each sentence is
        /// rendered as highlighted HTML instead of plain text.
        /// </summary>
        private string GenerateClosestSentences(Mistake mistake, bool isCorrect, string translationLanguage)
        {
            MistakeWrittenProductionSentence mistakeProductionSentence = mistake as MistakeWrittenProductionSentence;
            if (mistakeProductionSentence == null || mistakeProductionSentence.ClosestAnswerSentences.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder answerSentences = new StringBuilder();
            foreach (SentenceWithEndOfLine correctAnswer in mistakeProductionSentence.ClosestAnswerSentences)
            {
                //while isCorrect is true, it's supposed to show highlighted text, so get it from the helpOnWord collection
                answerSentences.Append((isCorrect ? this.GetHelpOnWordHtml(correctAnswer.Sentence, translationLanguage, true) : correctAnswer.Sentence.Transcriptions[TranscriptionType.Text]) + "\t");
            }

            return answerSentences.ToString().TrimEnd('\t');
        }

        #endregion

        #region Fields

        private const string JsonSolutionIsCorrectPropertyName = "isCorrect";
        private const string JsonContentPropertyName = "content";
        private const string JsonCloestSentencesPropertyName = "closestSentences";
        private const string JsonEssentialSolutionPropertyName = "essentialSolution";
        private const string JsonMarksPropertyName = "marks";
        private const string JsonUserMarksPropertyName = "userMarks";
        private const string JsonMistakePositionPropertyName = "firstErrorPosition";
        private const string JsonMistakeKeywordIndexsPropertyName = "keywordIndexs";
        private const string JsonSeparatorPropertyName = "separator";
        /// <summary>
        /// Sent to the client under the separator property, and also used to join the sentence
        /// index and character position of the first error.
        /// </summary>
        private const string JsonSeparatorPropertyValue = ",";

        #endregion

        #endregion
    }
}
