/*
 * Maps one AI dialogue content object into the business objects of a dialogue comprehension
 * activity with speech recognition: the activity summary with its links, one subactivity per
 * dialogue question, and the glossary form positions of a single sentence. The constructor stores
 * the ids and asks the base class to load the content, and the readers then cast ContentObject to
 * AIDialogue. The activity and subactivity readers work from the activity id alone. The contextual
 * form and sentence readers instead need the sentence id given at construction, which
 * GetSentenceFromId decodes into a question, an answer and a locution. Most readers wrap failures
 * in ContentMappingException.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    #region Using

    using System;

    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.Types;

    #endregion

    /// <summary>
    /// This class allow you to get the DialogueComprehensionWithReco business objects
    /// </summary>
    internal sealed class DialogueComprehensionWithReco : Core, IDialogueComprehensionWithReco, BusinessData.Content.ContentAccess.IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region Private variables
        /// <summary>
        /// the activity Id
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// the translation language
        /// </summary>
        private System.Collections.ObjectModel.Collection<string> _translationLanguages;

        /// <summary>
        /// the Id of the sentence
        /// </summary>
        private SelvivikId _sentenceId;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the DialogueComprehensionWithReco class.
        /// </summary>
        /// <param name="activityId">the activityId</param>
        /// <param name="translationLanguages">the translation language</param>
        /// <param name="sentenceId">the Id of the sentence</param>
        internal DialogueComprehensionWithReco(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Only the first 20 characters of the activity id are kept, and an id shorter than
            // that makes Substring throw here. GenerateContentObject receives this trimmed id, not
            // the one passed in. The sentence id is not dereferenced here, so null is accepted and
            // is only checked later by the sentence readers.
            this._activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            this._translationLanguages = translationLanguages;
            this._sentenceId = sentenceId;
            this.GenerateContentObject(this._activityId);
        }
        #endregion

        #region IActivityReader implementation

        /// <summary>
        /// Get the activity definition
        /// </summary>
        /// <returns>returns an object of class Activity (inherited)</returns>
        BusinessData.Content.Global.Activity BusinessData.Content.ContentAccess.IActivityReader.GetActivity()
        {
            // Exceptions raised in this block reach one of the catch clauses and come back to the
            // caller wrapped in a new ContentMappingException, with the original as its inner
            // exception. This includes the ContentMappingException thrown below for a bad id or
            // for a dialogue that cannot be used in comprehension mode.
            try
            {
                BusinessData.Content.DialogueComprehensionWithReco.ActivityDialogueComprehensionWithReco activity = new BusinessData.Content.DialogueComprehensionWithReco.ActivityDialogueComprehensionWithReco();

                if (this._activityId != null && this._activityId.ToString() != null && this._activityId.ToString().Length == 20)
                {
                    // The first two characters of the 20-character id select both the recognition
                    // language and the course culture.
                    activity.RecoLanguageId = GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else if (this._activityId != null && this._activityId.ToString() != null)
                {
                    // A non-null id of any length other than 20 is refused before the content is
                    // read.
                    throw new ContentMappingException("Invalid activity ID: " + this._activityId.ToString());
                }
                else
                {
                    throw new ContentMappingException("Activity Id is null");
                }

                // A dialogue not flagged for comprehension mode is refused here, after the
                // language fields are filled but before any count or link is read.
                if (!((EditorialContent.Exploitation.AIDialogue)this.ContentObject).CanBeUsedInComprehensionMode)
                {
                    throw new ContentMappingException("This activity can not be used in comprehension mode");
                }

                // There is one subactivity per dialogue question, so the index accepted by
                // GetSubActivity ranges from 0 to this count minus one.
                activity.NumberOfSubActivities = ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions.Count;
                activity.NumberOfItems = this.ContentObject.NumberOfItems;

                // Grammar building block links are added with the translation languages; every
                // other link is added with its own activity type instead.
                foreach (EditorialContent.Exploitation.Link link in this.ContentObject.Links)
                {
                    if (link.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.GrammarBuildingBlock)
                    {
                        Core.AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {            
                        Core.AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                return activity;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Get the subactivity definition
        /// </summary>
        /// <param name="subActivityIndex">index of the subactivity</param>
        /// <returns>returns an object of class SubActivity (inherited)</returns>
        BusinessData.Content.Global.SubActivity BusinessData.Content.ContentAccess.IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Suffix appended to the ids built below. With an activity id ending in "T", the
                // subactivity id ends in "T4", and the question of subactivity 2 gets the sentence
                // id "<activity id>_4_S2". Answers extend it with "|G1" or "|B0", and locutions
                // with a further "|0", the same S, G and B layout that GetSentenceFromId parses.
                const int suffixe = 4;
                // Only the upper bound is tested here. A negative index fails in the Questions
                // indexer below and is reported through the generic catch.
                if (((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions.Count <= subActivityIndex)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }

                BusinessData.Content.DialogueComprehensionWithReco.SubActivityDialogueComprehensionWithReco subActivity = new BusinessData.Content.DialogueComprehensionWithReco.SubActivityDialogueComprehensionWithReco();

                EditorialContent.Exploitation.DialogueQuestion question = ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[subActivityIndex];
                // goodAnswerIndex counts answer positions in the content, not the answers kept,
                // and computerLocutionIndex counts locutions within the current answer.
                int goodAnswerIndex = 0;
                int computerLocutionIndex = 0;

                // set the subactivity id and index
                subActivity.ActivityId = new SelvivikId(this._activityId.ToString() + suffixe);
                subActivity.Index = subActivityIndex;

                // The Image member is filled in place. The Video member below is created only when
                // the question has a video and is set to null otherwise.
                if (question.Media.ContainsKey(EditorialContent.Exploitation.Enumerations.MediumType.Image))
                {
                    // setting the image
                    subActivity.Image.MediumType = TellMeMore.Types.MediumType.Image;

                    // get the image ID
                    subActivity.Image.Reference = Core.GetMediumIdForPresentation(
                        this._activityId,
                        ((EditorialContent.Exploitation.Medium)question.Media[EditorialContent.Exploitation.Enumerations.MediumType.Image]).Id,
                        EditorialContent.Exploitation.Enumerations.ActivityType.AIDialogue,
                        EditorialContent.Exploitation.Enumerations.MediumType.Image);
                }

                if (question.Media.ContainsKey(EditorialContent.Exploitation.Enumerations.MediumType.Video))
                {
                    // new Medium for the business class
                    subActivity.Video = new Selvivik.TellMeMore.Types.Medium();
                    subActivity.Video.MediumType = TellMeMore.Types.MediumType.Video;

                    // get the video ID
                    subActivity.Video.Reference = Core.GetMediumIdForPresentation(
                        this._activityId,
                        ((EditorialContent.Exploitation.Medium)question.Media[EditorialContent.Exploitation.Enumerations.MediumType.Video]).Id,
                        EditorialContent.Exploitation.Enumerations.ActivityType.AIDialogue,
                        EditorialContent.Exploitation.Enumerations.MediumType.Video);
                }
                else
                {
                    subActivity.Video = null;
                }

                subActivity.ComputerQuestion = Core.GetBusinessSentence(
                    this._activityId,
                    question.ComputerQuestion,
                    this._activityId + "_" + suffixe + "_S" + subActivityIndex,
                    true,
                    this._translationLanguages);

                // Good answers that cannot be used in comprehension mode are skipped, but the
                // counter still advances for them. A "|G" index in these ids therefore equals the
                // answer's position in GoodAnswers, which is the position GetSentenceFromId
                // indexes by.
                foreach (EditorialContent.Exploitation.DialogueAnswer answer in question.GoodAnswers)
                {
                    if (answer.CanBeUsedInComprehensionMode)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer businessAnswer = new Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer();
                        businessAnswer.NextQuestionIndex = answer.NextQuestion;

                        // An empty or null computer answer text gives a null ComputerAnswer, and
                        // no sentence id is built for it.
                        if (!string.IsNullOrEmpty(answer.ComputerAnswer.Text))
                        {
                            businessAnswer.ComputerAnswer = Core.GetBusinessSentence(
                                this._activityId,
                                answer.ComputerAnswer,
                                this._activityId + "_" + suffixe + "_S" + subActivityIndex + "|G" + goodAnswerIndex,
                                true,
                                this._translationLanguages);
                        }
                        else
                        {
                            businessAnswer.ComputerAnswer = null;
                        }

                        foreach (EditorialContent.Exploitation.Sentence computerSentence in answer.Locutions)
                        {
                            EditorialContent.Exploitation.Sentence contentSentence = computerSentence;

                            Selvivik.TellMeMore.BusinessData.Content.Global.Sentence businessSentence = Core.GetBusinessSentence(
                                this._activityId,
                                contentSentence,
                                this._activityId + "_" + suffixe + "_S" + subActivityIndex + "|G" + goodAnswerIndex + "|" + computerLocutionIndex,
                                true,
                                this._translationLanguages);

                            businessAnswer.Locutions.Add(businessSentence);

                            computerLocutionIndex++;
                        }

                        // Reset so that each answer numbers its locutions from 0.
                        computerLocutionIndex = 0;

                        // The index recorded is the answer's position in Answers just before it is
                        // added. Because good answers are added first, the kept good answers take
                        // 0, 1, 2 and so on. Example: good answers A (skipped), B and C give
                        // Answers [B, C] and CorrectAnswerIndexes [0, 1], while their sentence ids
                        // use G1 and G2.
                        subActivity.CorrectAnswerIndexes.Add(subActivity.Answers.Count);
                        subActivity.Answers.Add(businessAnswer);
                    }

                    goodAnswerIndex++;
                }

                // The same counters are reused for the bad answers, so they restart at 0 and the
                // "|B" ids number bad answers by their position in BadAnswers.
                goodAnswerIndex = 0;
                computerLocutionIndex = 0;

                // Bad answers are kept whatever their comprehension-mode flag. They are appended
                // after the good ones and are not listed in CorrectAnswerIndexes. Example: two
                // kept good answers and three bad ones put the bad answers at positions 2, 3 and
                // 4.
                foreach (EditorialContent.Exploitation.DialogueAnswer answer in question.BadAnswers)
                {
                    Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer businessAnswer = new Selvivik.TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer();
                    businessAnswer.NextQuestionIndex = answer.NextQuestion;

                    if (!string.IsNullOrEmpty(answer.ComputerAnswer.Text))
                    {
                        businessAnswer.ComputerAnswer = Core.GetBusinessSentence(
                            this._activityId,
                            answer.ComputerAnswer,
                            this._activityId + "_" + suffixe + "_S" + subActivityIndex + "|B" + goodAnswerIndex,
                            true,
                            this._translationLanguages);
                    }
                    else
                    {
                        businessAnswer.ComputerAnswer = null;
                    }

                    foreach (EditorialContent.Exploitation.Sentence computerSentence in answer.Locutions)
                    {
                        EditorialContent.Exploitation.Sentence contentSentence = computerSentence;

                        Selvivik.TellMeMore.BusinessData.Content.Global.Sentence businessSentence = Core.GetBusinessSentence(
                            this._activityId,
                            contentSentence,
                            this._activityId + "_" + suffixe + "_S" + subActivityIndex + "|B" + goodAnswerIndex + "|" + computerLocutionIndex,
                            true,
                            this._translationLanguages);

                        businessAnswer.Locutions.Add(businessSentence);

                        computerLocutionIndex++;
                    }

                    computerLocutionIndex = 0;

                    subActivity.Answers.Add(businessAnswer);

                    goodAnswerIndex++;
                }

                return subActivity;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }
        #endregion

        #region IContextualFormReader
        /// <summary>
        /// Lists the glossary links of the current sentence and gives each one a FormId that is
        /// just its position as text: "0", "1" and so on. These are the ids that
        /// GetGlossarizedContextualForm and GetGlossaryLink parse back into an index. A sentence
        /// with no glossary slice yields an empty collection.
        /// </summary>
        System.Collections.ObjectModel.Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                EditorialContent.Exploitation.Sentence contentSentence;
                System.Collections.ObjectModel.Collection<ContextualFormPosition> businessFormPositions = new System.Collections.ObjectModel.Collection<ContextualFormPosition>();
                // A null sentence id is refused before decoding; this error and any decoding error
                // are wrapped by the catch clauses, as in the activity readers.
                if (this._sentenceId != null && this._sentenceId.ToString() != null)
                {
                    contentSentence = this.GetSentenceFromId(this._sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int glossaryReference = 0;
                if (contentSentence.Slices.ContainsKey(EditorialContent.Exploitation.Enumerations.SliceType.Glossary))
                {
                    foreach (EditorialContent.Exploitation.GlossaryLink glossaryLink in ((EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition formPosition = new TellMeMore.BusinessData.Content.Global.ContextualFormPosition();
                        formPosition.BeginIndex = glossaryLink.IndexStart;
                        formPosition.EndIndex = glossaryLink.IndexEnd;
                        // Invariant culture keeps the id a plain digit string that parses back
                        // into the same index.
                        formPosition.FormId = new SelvivikId(glossaryReference.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        businessFormPositions.Add(formPosition);

                        glossaryReference++;
                    }
                }

                return businessFormPositions;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Resolves a FormId produced by GetPositionsOfContextualForms. The id must parse as an
        /// integer, which becomes the glossary slice index passed to Core.GetGlossarizedForm
        /// together with the decoded sentence and the Presentation activity type.
        /// </summary>
        BusinessData.Content.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                EditorialContent.Exploitation.Sentence contentSentence;

                if (this._sentenceId != null && this._sentenceId.ToString() != null)
                {
                    contentSentence = this.GetSentenceFromId(this._sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int formIndex = 0;
                if (!System.Int32.TryParse(formId.ToString(), out formIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                return Core.GetGlossarizedForm(this._activityId, this._sentenceId, formId, contentSentence, formIndex, this._translationLanguages, TellMeMore.Types.ActivityType.Presentation);
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Returns the raw glossary link at the index encoded in formId, after checking that the
        /// sentence has a glossary slice list long enough to hold it. This reader has no catch
        /// clauses, so cast and lookup exceptions reach the caller unwrapped.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            EditorialContent.Exploitation.Sentence contentSentence;

            if (this._sentenceId != null && this._sentenceId.ToString() != null)
            {
                contentSentence = this.GetSentenceFromId(this._sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int formIndex = 0;
            if (!System.Int32.TryParse(formId.ToString(), out formIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // All three conditions must hold: a glossary slice exists, its list is not null, and
            // the list has more entries than formIndex. For example, formIndex 2 needs at least
            // three links.
            if (contentSentence.Slices.ContainsKey(EditorialContent.Exploitation.Enumerations.SliceType.Glossary) &&
                ((EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices != null &&
                ((EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices.Count > formIndex)
            {
                return (EditorialContent.Exploitation.GlossaryLink)((EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices[formIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
        #endregion

        #region ISentenceReader
        /// <summary>
        /// Decodes the stored sentence id directly, with no null check and no wrapping of
        /// exceptions.
        /// </summary>
        public EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            return this.GetSentenceFromId(this._sentenceId);
        }
        #endregion

        #region Private members
        /// <summary>
        /// Get the content sentence from Id
        /// </summary>
        /// <param name="sentenceId">sentence Id</param>
        /// <returns>returns Sentence object</returns>
        private Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // The id has one to three parts separated by '|': "S<question>", then optionally
            // "G<n>" or "B<n>" for a good or bad answer, then optionally a locution number.
            // Example: "S1|B0|2" resolves to question 1, bad answer 0, locution 2, and "S3"
            // resolves to the computer question of question 3.
            string[] idDecomposition = sentenceId.ToString().Split('|');
            int questionIndex = 0;
            int goodAnswerIndex = 0;
            int sentenceIndex = 0;

            // Any id whose first part is not "S" followed by an integer is refused.
            if (idDecomposition.Length > 0 && idDecomposition[0].StartsWith("S", StringComparison.Ordinal))
            {
                idDecomposition[0] = idDecomposition[0].Remove(0, 1);
                if (!Int32.TryParse(idDecomposition[0], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out questionIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }
            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }

            // A lone "S" part selects the question's computer question. Indexes are not
            // range-checked in this method, so an out-of-range number fails in the collection
            // indexer.
            if (idDecomposition.Length == 1)
            {
                return ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[questionIndex].ComputerQuestion;
            }
            else
            {
                // For "G", the number indexes GoodAnswers by content position, which includes
                // answers that GetSubActivity skipped in comprehension mode.
                if (idDecomposition[1].StartsWith("G", StringComparison.Ordinal))
                {
                    idDecomposition[1] = idDecomposition[1].Remove(0, 1);
                    if (!Int32.TryParse(idDecomposition[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out goodAnswerIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    // Two parts select the answer's computer answer sentence, three parts select
                    // one of its locutions, and more parts are refused.
                    if (idDecomposition.Length == 2)
                    {
                        return ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[questionIndex].GoodAnswers[goodAnswerIndex].ComputerAnswer;
                    }
                    else if (idDecomposition.Length == 3)
                    {
                        if (!Int32.TryParse(idDecomposition[2], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out sentenceIndex))
                        {
                            throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                        }

                        return ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[questionIndex].GoodAnswers[goodAnswerIndex].Locutions[sentenceIndex];
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }
                }
                else if (idDecomposition[1].StartsWith("B", StringComparison.Ordinal))
                {
                    idDecomposition[1] = idDecomposition[1].Remove(0, 1);
                    if (!Int32.TryParse(idDecomposition[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out goodAnswerIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    // "B" works like "G" but indexes BadAnswers.
                    if (idDecomposition.Length == 2)
                    {
                        return ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[questionIndex].BadAnswers[goodAnswerIndex].ComputerAnswer;
                    }
                    else if (idDecomposition.Length == 3)
                    {
                        if (!Int32.TryParse(idDecomposition[2], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out sentenceIndex))
                        {
                            throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                        }

                        return ((EditorialContent.Exploitation.AIDialogue)this.ContentObject).Questions[questionIndex].BadAnswers[goodAnswerIndex].Locutions[sentenceIndex];
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }
                }

                // A second part that starts with neither "G" nor "B" is refused.
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
        }
        #endregion
    }
}
