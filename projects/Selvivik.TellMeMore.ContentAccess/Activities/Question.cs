/*
 * Maps one video-question activity from the editorial content object into the business classes
 * used by the rest of the program. The constructor cuts the activity id to its first 20 characters
 * and loads the content object through GenerateContentObject. Every reader method afterwards works
 * on that object by casting it to AIVideoQuestions and reading only its first question.
 * GetActivity and GetSubActivity build the activity and its single sub-activity. The contextual
 * form methods and GetContentSentence pick one sentence of that question by the sentence id given
 * at construction. Failures inside the try blocks are rethrown as ContentMappingException, with
 * the cause kept as the inner exception.
 */
#define DSIS_EXECUTION_TECHNOLOGY_CSHARP_DESKTOP_LIBRARY
#define DSIS_SOLUTION_EDITION_BRONZE
#define DSIS_SOLUTION_EDITION_SILVER
#define DSIS_SOLUTION_EDITION_GOLD
#define DSIS_OUTPUT_ASSEMBLY_LIBRARY
#define DSIS_OUTPUT_ASSEMBLY_DYNAMICLINKLIBRARY
#define DSIS_DEBUGGING_ENABLED

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Reader class for Question activity
    /// </summary>
    internal sealed class Question : Core,
                                     IQuestion,
                                     IActivityReader,
                                     IContextualFormReader,
                                     ISentenceReader
    {
        /// <summary>
        /// Holds only the first 20 characters of the id passed in; GetActivity reads its first two
        /// characters for the language lookups.
        /// </summary>
        SelvivikId _activityId;
        /// <summary>
        /// Passed unchanged to every Core helper that builds business sentences or grammar links.
        /// </summary>
        Collection<string> _translationLanguages;
        /// <summary>
        /// Selects which sentence the contextual form and sentence reader methods work on;
        /// GetSentenceFromId reads its first letter (Q, G or B).
        /// </summary>
        SelvivikId _sentenceId;

        /// <summary>
        /// Initializes a new instance of the Question class
        /// </summary>
        /// <param name="activityId">Activity Id</param>
        /// <param name="translationLanguages">Translation languages</param>
        internal Question(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring(0, 20) throws when the id is shorter than 20 characters, so a short id
            // fails here in the constructor. Longer ids lose their tail, such as the ids
            // GetSubActivity builds by appending the type number.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Runs after _activityId is set because it takes the trimmed id; every reader method
            // below depends on the ContentObject it loads.
            GenerateContentObject(_activityId);
        }

        #region IQuestion Members

        /// <summary>
        /// Gets the content of the activity
        /// </summary>
        /// <returns>
        /// A Question.ActivityQuestion object with all the code
        /// </returns>
        Selvivik.TellMeMore.BusinessData.Content.Global.Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityQuestion content = new ActivityQuestion();

                // The first two characters of the 20-character id are passed to both
                // GetRecoLanguageId and GetCultureFromDisciplineId.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    content.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    content.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        // Thrown inside the try, so the general catch below wraps it again;
                        // callers get a ContentMappingException whose inner exception carries this
                        // message.
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }

                // Only one sub-activity exists, and GetSubActivity always returns it as index 0.
                content.NumberOfSubActivities = 1;
                content.NumberOfItems = ContentObject.NumberOfItems;

                // Grammar introduction links need the translation languages and go through
                // AddGrammarLink; every other link goes to AddActivityLinks with its type. The two
                // enumerations are separate types, so they are compared through their int values.
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if ((int)link.ActivityType == (int)Selvivik.TellMeMore.Types.ActivityType.GrammarIntroduction)
                    {
                        AddGrammarLink(content.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(content.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                return content;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// Gets the subactivity of the activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity</param>
        /// <returns>
        /// A Question.SubActivityQuestion object with the code
        /// </returns>
        Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // The numeric value of VideoQuestion is appended to the ids below as its decimal
            // digits.
            int subActivityTypeLetter = (int)Selvivik.TellMeMore.Types.ActivityType.VideoQuestion;

            try
            {
                SubActivityQuestion content = new SubActivityQuestion();
                // The sub-activity id is the 20-character activity id followed directly by the
                // type number, with no separator.
                content.ActivityId = new SelvivikId(_activityId.ToString() + subActivityTypeLetter);
                content.Index = 0;

                // Only the first question is read anywhere in this class, so an empty list is
                // reported here rather than as an indexer failure on the next line.
                if (((Selvivik.EditorialContent.Exploitation.AIVideoQuestions)ContentObject).Questions.Count == 0)
                {
                    throw new ContentMappingException("Can not map the VideoQuestion activity: not any question in the content.");
                }

                Selvivik.EditorialContent.Exploitation.VideoQuestion question = ((Selvivik.EditorialContent.Exploitation.AIVideoQuestions)ContentObject).Questions[0];

                // Sentence ids are built as activity id, underscore, type number, then _Q, _G<n>
                // or _B<n>; these Q, G and B letters are the same prefixes GetSentenceFromId
                // accepts.
                content.Question = GetBusinessSentence(_activityId, question.Question, _activityId + "_" + subActivityTypeLetter + "_Q", false, _translationLanguages);

                // More than one good answer enables multiple answers; one or zero good answers
                // keeps single-answer mode.
                if (question.GoodAnswers.Count > 1)
                {
                    content.EnableMultipleAnswers = true;
                }
                else
                {
                    content.EnableMultipleAnswers = false;
                }

                int iRep = 0;

                // Good answers are added first, so their positions in Answers equal their own
                // counter and can be recorded directly as correct indexes. Example: 2 good and 3
                // bad answers give Answers 5 entries, CorrectAnswerIndexes {0, 1}, and
                // EnableMultipleAnswers true.
                foreach (Selvivik.EditorialContent.Exploitation.Sentence sentence in question.GoodAnswers)
                {
                    content.Answers.Add(GetBusinessSentence(_activityId, sentence, _activityId + "_" + subActivityTypeLetter + "_G" + iRep, false, _translationLanguages));
                    content.CorrectAnswerIndexes.Add(iRep);
                    iRep++;
                }

                // The counter restarts so bad answer ids read _B0, _B1 and so on, while their
                // positions in Answers are shifted by the number of good answers (in the example
                // above, _B0 sits at index 2).
                iRep = 0;

                foreach (Selvivik.EditorialContent.Exploitation.Sentence sentence in question.BadAnswers)
                {
                    content.Answers.Add(GetBusinessSentence(_activityId, sentence, _activityId + "_" + subActivityTypeLetter + "_B" + iRep, false, _translationLanguages));
                    iRep++;
                }

                // Only the first VideoLink is used, and it is mapped as a Video activity link;
                // with no VideoLink, LinkToReferenceVideo is not set here.
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if ((int)link.ActivityType == (int)Selvivik.TellMeMore.Types.ActivityType.VideoLink)
                    {
                        content.LinkToReferenceVideo = GetActivityLink(link.ActivityId, link.SubActivityItemId, Selvivik.TellMeMore.Types.ActivityType.Video);
                        break;
                    }
                }

                return content;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        #endregion

        #region Methods

        #region IContextualFormReader Members

        /// <summary>
        /// Gets the positions of each contextual forms
        /// </summary>
        /// <returns>
        /// List of contextual form positions
        /// </returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Selvivik.EditorialContent.Exploitation.Sentence question;

            try
            {
                Collection<ContextualFormPosition> contextualForms = new Collection<ContextualFormPosition>();

                // The sentence id is checked here because GetSentenceFromId calls ToString on it
                // without a null check.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    question = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Form ids are the positions of the glossary links in the slice collection,
                // written with the invariant culture as "0", "1" and so on;
                // GetGlossarizedContextualForm and GetGlossaryLink parse them back into these
                // positions.
                int formIdRepere = 0;

                // A sentence without glossary slices yields an empty list rather than an error.
                if (question.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary))
                {
                    foreach (Selvivik.EditorialContent.Exploitation.GlossaryLink glossaryLink in ((Selvivik.EditorialContent.Exploitation.SliceCollection)question.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices)
                    {
                        ContextualFormPosition formPosition = new ContextualFormPosition();
                        formPosition.BeginIndex = glossaryLink.IndexStart;
                        formPosition.EndIndex = glossaryLink.IndexEnd;
                        formPosition.FormId = new SelvivikId(formIdRepere.ToString(CultureInfo.InvariantCulture));
                        contextualForms.Add(formPosition);
                        formIdRepere++;
                    }
                }

                return contextualForms;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// Gets the glossarized contextual form
        /// </summary>
        /// <param name="formId">
        /// Id of the form.
        /// </param>
        /// <returns>
        /// Contextual form with glossary definitions
        /// </returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Selvivik.EditorialContent.Exploitation.Sentence question;

                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    question = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int currentFormIndex = 0;

                // The form id must be an integer string like those produced by
                // GetPositionsOfContextualForms; it is parsed with the current culture.
                if (!Int32.TryParse(formId.ToString(), out currentFormIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                return GetGlossarizedForm(_activityId,
                                          _sentenceId,
                                          formId,
                                          question,
                                          currentFormIndex,
                                          _translationLanguages,
                                          Selvivik.TellMeMore.Types.ActivityType.VideoQuestion);
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// This method has no try block, so its ContentMappingExceptions and any cast failures
        /// reach the caller unwrapped.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Selvivik.EditorialContent.Exploitation.Sentence question;

            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                question = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int currentFormIndex = 0;

            if (!Int32.TryParse(formId.ToString(), out currentFormIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The index must fall inside the glossary slice list. Example: form id "1" with two
            // glossary links returns the second link, while with one link it throws.
            if (question.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary) &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)question.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices != null &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)question.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices.Count > currentFormIndex)
            {
                return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)question.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices[currentFormIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
	
        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Requires a non-null _sentenceId, because GetSentenceFromId calls ToString on it
        /// directly.
        /// </summary>
        public Selvivik.EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            return GetSentenceFromId(_sentenceId);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves a sentence id against the first question by its case-insensitive first letter:
        /// Q gives the question text, G&lt;n&gt; the good answer at n and B&lt;n&gt; the bad answer
        /// at n. Example: "g2" has its letter removed, leaving "2", and returns GoodAnswers[2].
        /// </summary>
        Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // Only the first letter is checked for Q, so anything after it is not read.
            if (sentenceId.ToString().StartsWith("Q", StringComparison.OrdinalIgnoreCase))
            {
                return ((Selvivik.EditorialContent.Exploitation.AIVideoQuestions)ContentObject).Questions[0].Question;
            }
            else if (sentenceId.ToString().StartsWith("G", StringComparison.OrdinalIgnoreCase))
            {
                string sentence = sentenceId.ToString().Remove(0, 1);
                int iSentence = 0;

                // The number is parsed with the current culture and is not range-checked here; an
                // index outside the list is left to the list's indexer.
                if (int.TryParse(sentence, out iSentence))
                {
                    return ((Selvivik.EditorialContent.Exploitation.AIVideoQuestions)ContentObject).Questions[0].GoodAnswers[iSentence];
                }
                else
                {
                    throw new ContentMappingException("Error while mapping the VideoQuestion: invalid sentence ID");
                }
            }
            else if (sentenceId.ToString().StartsWith("B", StringComparison.OrdinalIgnoreCase))
            {
                string sentence = sentenceId.ToString().Remove(0, 1);
                int iSentence = 0;

                if (int.TryParse(sentence, out iSentence))
                {
                    return ((Selvivik.EditorialContent.Exploitation.AIVideoQuestions)ContentObject).Questions[0].BadAnswers[iSentence];
                }
                else
                {
                    throw new ContentMappingException("Error while mapping the VideoQuestion: invalid sentence ID");
                }
            }
            else
            {
                throw new ContentMappingException("Error while mapping the VideoQuestion: invalid sentence ID");
            }
        }
        #endregion

        #endregion
    }
}
