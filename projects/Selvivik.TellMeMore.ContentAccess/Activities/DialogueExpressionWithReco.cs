/*
 * Maps one editorial Dialogue Expression with Reco activity onto business objects. The constructor
 * keeps the first 20 characters of the activity id and loads the content object that later calls
 * cast to AIDialogue. GetActivity builds the activity summary: the reco language and culture taken
 * from the id's first two characters, the question count and the links. GetSubActivity turns one
 * dialogue question into a sub-activity with its media, computer question and good answers. The
 * contextual-form methods resolve the sentence named by the sentence id through GetSentenceFromId,
 * then work on that sentence's glossary slices, numbering forms by their position among them.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Link = Selvivik.EditorialContent.Exploitation.Link;
using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
using MediumType = Selvivik.EditorialContent.Exploitation.Enumerations.MediumType;
using Medium = Selvivik.EditorialContent.Exploitation.Medium;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using DialogueAnswer = Selvivik.EditorialContent.Exploitation.DialogueAnswer;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Object to read the full Dialogue Expression with Reco activity from the editorial content.
    /// </summary>
    /// <remarks>
    /// This class derives from Core abstract class.<br/>
    /// That class does all the initializaiton and some data validations (activity id, sentence id,...).<br/>
    /// Then call one of its methods to get the data you need.
    /// </remarks>
    internal sealed class DialogueExpressionWithReco : Core, IDialogueExpressionWithReco
    {
        #region Private members

        /// <summary>
        /// Only the first 20 characters of the id given to the constructor. Its first two
        /// characters select the reco language and course culture, and the sub-activity id and
        /// sentence keys are built on it.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Passed to the sentence, grammar-link and glossarized-form lookups so that translations
        /// are read for these languages.
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Sentence id in the S&lt;question&gt;|G&lt;answer&gt;|&lt;locution&gt; layout parsed by
        /// GetSentenceFromId. It may be null; the contextual-form methods reject a null id with a
        /// ContentMappingException.
        /// </summary>
        private SelvivikId _sentenceId;

        #endregion Private members


        #region Constructor

        /// <summary>
        /// Constructor for the DialogueExpressionWithReco class. 
        /// </summary>
        /// <param name="activityId">The activity search path</param>
        /// <param name="translationLanguages">List of languages that should be available when reading translations</param>
        /// <param name="sentenceId">the sentenceId of the contextualform we want to read</param>
        internal DialogueExpressionWithReco(
            SelvivikId activityId, 
            Collection<string> translationLanguages,
            SelvivikId sentenceId)
        {
            // Substring throws if the id string is shorter than 20 characters. Anything past 20 is
            // dropped, so a longer id such as a sub-activity id (activity id plus type number)
            // maps back to the same activity.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            // Called last, with the truncated id. The methods below read ContentObject and cast it
            // to AIDialogue, so they depend on the state this call leaves.
            GenerateContentObject(_activityId);
        }

        #endregion Constructor

        #region IActivityReader members

        /// <summary>
        /// Returns the activity structure.
        /// </summary>
        /// <returns>Activity object</returns>
        /// <remarks>Prefer to use ActivityReaderFactory.GetActivity and ActivityReaderFactory.GetSubActivity</remarks>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityDialogueExpressionWithReco activity = new ActivityDialogueExpressionWithReco();


                // A 20-character id is required because its first two characters are taken as the
                // discipline id. A null or wrong-length id throws instead, and the catch below
                // wraps that exception again.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }

                // There is one sub-activity per dialogue question, so valid GetSubActivity indexes
                // run from 0 to this count minus one.
                activity.NumberOfSubActivities = ((AIDialogue)ContentObject).Questions.Count;
                activity.NumberOfItems = ContentObject.NumberOfItems;

                // Grammar links are the only ones that receive the translation languages; every
                // other link is added with its own activity type.
                foreach (Link link in ContentObject.Links)
                {
                    if (link.ActivityType == ActivityType.Grammar)
                    {
                        AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }
 

                return activity;
            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

                /// <summary>
        /// Returns the subactivity structure for Dialogue Expression with Reco activity.
        /// </summary>
        /// <remarks>Prefer to use ActivityReaderFactory.GetActivity and ActivityReaderFactory.GetSubActivity</remarks>
        /// <param name="subActivityIndex">Index of the subactivity</param>
        /// <returns>The SubActivity object</returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            int activityTypeId = (int)Selvivik.TellMeMore.Types.ActivityType.DialogueExpressionWithReco;
            try
            {
                // With 3 questions, index 3 or more throws here. A negative index fails at the
                // indexer below, and that exception is wrapped by the catch.
                if (((AIDialogue)ContentObject).Questions.Count <= subActivityIndex)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }

                SubActivityDialogueExpressionWithReco subActivity = new SubActivityDialogueExpressionWithReco();
                DialogueQuestion am = ((AIDialogue)ContentObject).Questions[subActivityIndex];
                
                // Positions of the current good answer and locution, used in the sentence keys in
                // the same S/G/locution layout that GetSentenceFromId parses.
                int answerIndex = 0;
                int locutionIndex = 0;

                // The numeric value of this activity type (as the sentence and form reader factories map it) is appended directly to the
                // 20-character activity id, with no separator.
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + activityTypeId);
                subActivity.Index = subActivityIndex;
                // Image is filled in on the existing object, while Video is created only when the
                // question has one and is set to null otherwise.
                if (am.Media.ContainsKey(MediumType.Image))
                {
                    subActivity.Image.MediumType = (Selvivik.TellMeMore.Types.MediumType)MediumType.Image;
                    subActivity.Image.Reference = GetMediumIdForPresentation(_activityId, ((Medium)am.Media[MediumType.Image]).Id, ActivityType.Dialogue, MediumType.Image);
                }
                if (am.Media.ContainsKey(MediumType.Video))
                {
                    subActivity.Video = new Selvivik.TellMeMore.Types.Medium();

                    subActivity.Video.MediumType = (Selvivik.TellMeMore.Types.MediumType)MediumType.Video;
                    subActivity.Video.Reference = GetMediumIdForPresentation(_activityId, ((Medium)am.Media[MediumType.Video]).Id, ActivityType.Dialogue, MediumType.Video);
                }
                else
                {
                    subActivity.Video = null;
                }
                // Key example: for activity id A, type number T and index 2, the question key is
                // A_T_S2. Good answer 1 becomes A_T_S2|G1, and its locution 0 becomes A_T_S2|G1|0.
                subActivity.ComputerQuestion = GetBusinessSentence(_activityId,
                    am.ComputerQuestion,
                    _activityId + "_" + activityTypeId + "_S" + subActivityIndex,
                    true, _translationLanguages);

                foreach (DialogueAnswer goodAnswer in am.GoodAnswers)
                {
                    Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer da = new Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer();

                    da.NextQuestionIndex = goodAnswer.NextQuestion;

                    // An answer with empty computer text gets a null ComputerAnswer. answerIndex
                    // still advances below, so later keys keep each answer's position in
                    // GoodAnswers.
                    if (!string.IsNullOrEmpty(goodAnswer.ComputerAnswer.Text))
                    {
                        da.ComputerAnswer = GetBusinessSentence(
                            _activityId,
                            goodAnswer.ComputerAnswer,
                            _activityId + "_" + activityTypeId + "_S" + subActivityIndex + "|G" + answerIndex,
                            true, _translationLanguages);
                    }
                    else
                    {
                        da.ComputerAnswer = null;
                    }
                    foreach (Sentence localSentence in goodAnswer.Locutions)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Global.Sentence locution = GetBusinessSentence(
                            _activityId,
                            localSentence,
                            _activityId + "_" + activityTypeId + "_S" + subActivityIndex + "|G" + answerIndex + "|" + locutionIndex,
                            true, _translationLanguages);

                        da.Locutions.Add(locution);
                        locutionIndex++;
                    }
                    // Locution numbering restarts for each good answer, so keys such as |G0|0 and
                    // |G1|0 both occur.
                    locutionIndex = 0;
                    
                    subActivity.Answers.Add(da);
                    answerIndex++;
                }
                

                return subActivity;
            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }
        #endregion IActivityReader members

        #region Contextual Form Members

        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Sentence originalSentence;
            Collection<ContextualFormPosition> positions = new Collection<ContextualFormPosition>();
            ContextualFormPosition position;
            
            try
            {
                // A null sentence id is rejected here, and GetSentenceFromId throws on ids it
                // cannot parse. Both exceptions end up wrapped by the catch below.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    originalSentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Form ids are the 0-based positions of the glossary links in slice order. With
                // three links the forms are 0, 1 and 2, the same index GetGlossaryLink uses to
                // fetch a link.
                int formId = 0;

                // A sentence without a glossary slice produces an empty collection rather than an
                // error.
                if (originalSentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    
                    foreach (Selvivik.EditorialContent.Exploitation.GlossaryLink glossLink in ((SliceCollection)originalSentence.Slices[SliceType.Glossary]).Slices)
                    {
                        position = new ContextualFormPosition();

                        position.BeginIndex = glossLink.IndexStart;
                        position.EndIndex = glossLink.IndexEnd;
                        // Invariant culture keeps the id a plain digit string, which the
                        // int.TryParse calls in the other form methods read back.
                        position.FormId = new SelvivikId(formId.ToString(CultureInfo.InvariantCulture));
                        

                        positions.Add(position);

                        formId++;
                    }
                }

                return positions;
            }
            catch(InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence originalSentence;
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    originalSentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }
                int tempFormId = 0;
                // The form id must be an integer string, as produced by
                // GetPositionsOfContextualForms. Both the original id and the parsed number are
                // passed on.
                if( !int.TryParse(formId.ToString(), out tempFormId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // The glossary work is delegated to Core with the Dialogue activity type, the same
                // type used for the media lookups in GetSubActivity.
                return Core.GetGlossarizedForm(_activityId, _sentenceId, formId, originalSentence, tempFormId, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.Dialogue);

            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

        }

        /// <summary>
        /// Unlike the other reader methods, this one has no catch, so exceptions from
        /// GetSentenceFromId or the collection indexers reach the caller unwrapped.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {

            Sentence originalSentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                originalSentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }
            
            int tempFormId = 0;
            
            if (!int.TryParse(formId.ToString(), out tempFormId))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The link is fetched by the same 0-based position that GetPositionsOfContextualForms
            // assigned. A form id at or past the link count, or a sentence with no glossary slice,
            // throws instead.
            if (originalSentence.Slices.ContainsKey(SliceType.Glossary) && ((SliceCollection)originalSentence.Slices[SliceType.Glossary]).Slices != null 
                && ((SliceCollection)originalSentence.Slices[SliceType.Glossary]).Slices.Count > tempFormId)
            {
                return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((SliceCollection)originalSentence.Slices[SliceType.Glossary]).Slices[tempFormId];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }

        #endregion Contextual Form Members

        #region UtilityMethodsForTesting

        /// <summary>
        /// Returns the Editorial Content Sentence (method used for testing purposes only)
        /// </summary>
        /// <returns>Sentence object from Editorial Content</returns>
        /// <remarks>Method used for testing purposes only</remarks>
        public Sentence GetContentSentence()
        {
            // Resolves the stored sentence id directly, with no null check and no exception
            // wrapping.
            return GetSentenceFromId(this._sentenceId);
        }

        #endregion UtilityMethodsForTesting

        #region Private methods

        #region ConversationSentence parsing
        
        /// <summary>
        /// Parses ids of the forms S&lt;q&gt;, S&lt;q&gt;|G&lt;a&gt; and
        /// S&lt;q&gt;|G&lt;a&gt;|&lt;l&gt;. For S3|G0|2 it returns locution 2 of good answer 0 of
        /// question 3, while S3 alone returns that question's computer question.
        /// </summary>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            string sentStrId = sentenceId.ToString();

            string[] sentIdParts = sentStrId.Split('|');
            int questionIndex = 0;
            int goodAnswerIndex = 0;
            int locutionIndex = 0;

            // Split always returns at least one part, so the S prefix check is what rejects other
            // ids, including an empty one.
            if (sentIdParts.Length > 0 && sentIdParts[0].StartsWith("S", StringComparison.Ordinal))
            {
                sentIdParts[0] = sentIdParts[0].Remove(0, 1);

                // The parsed indexes are not range-checked here; an out-of-range value fails at
                // the collection indexers below.
                if (!Int32.TryParse(sentIdParts[0], NumberStyles.Integer,
                      CultureInfo.InvariantCulture, out questionIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }

            //question only sentenceid
            if (sentIdParts.Length == 1)
            {
                return ((AIDialogue)ContentObject).Questions[questionIndex].ComputerQuestion;
            }


            // Any second part that does not start with G is rejected, including the empty part
            // left by a trailing separator as in S3|.
            if (sentIdParts[1].StartsWith("G", StringComparison.Ordinal))
            {
                sentIdParts[1] = sentIdParts[1].Remove(0, 1);
                if (!Int32.TryParse(sentIdParts[1], NumberStyles.Integer,
                      CultureInfo.InvariantCulture, out goodAnswerIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

                //Good answer
                if (sentIdParts.Length == 2)
                {
                    // Two parts name the good answer's computer answer. That sentence can be one
                    // whose empty text made GetSubActivity leave ComputerAnswer null.
                    return ((AIDialogue)ContentObject).Questions[questionIndex].GoodAnswers[goodAnswerIndex].ComputerAnswer;
                }
                //Good answer locution sentenceid
                else if (sentIdParts.Length == 3)
                {
                    if (!Int32.TryParse(sentIdParts[2], NumberStyles.Integer,
                          CultureInfo.InvariantCulture, out locutionIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    // The third part has no letter prefix and is parsed as the locution index
                    // directly.
                    return ((AIDialogue)ContentObject).Questions[questionIndex].GoodAnswers[goodAnswerIndex].Locutions[locutionIndex];
                }
                else
                {
                    // Reached for four or more parts, for example S1|G0|2|5.
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                } 
            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }


        }



        #endregion ConversationSentence parsing

        #endregion Private methods


    }
}
