/*
 * Maps one practice activity's editorial content into business objects: the activity with its
 * keyboard letters, links, worked example and instruction, each numbered sub-activity with its
 * source and solution sentences, and the glossary forms of one chosen sentence. The constructor
 * keeps the first 20 characters of the activity id and passes that id to GenerateContentObject
 * before any member reads ContentObject, which every later method casts to AIPractice. Sentence
 * text is tagged with ids built from the activity id, the activity type number and a part such as
 * E|Q or S2|A1, and GetSentenceFromId resolves ids of that E/S and Q/A shape back to content
 * sentences. Glossary form ids are the zero-based position of each glossary slice, which the form
 * readers parse back into an index. The mapping methods wrap any failure in a
 * ContentMappingException with the original error as inner exception, while GetGlossaryLink and
 * GetContentSentence let errors through unwrapped.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Enumerations=Selvivik.EditorialContent.Exploitation.Enumerations;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Base for the grammar and sentence practice readers, which supply the concrete business
    /// activity object and the type number used in sentence tags; the reader interfaces are
    /// implemented explicitly by forwarding to protected methods.
    /// </summary>
    internal class ActivityPractice : Core, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// Cut to 20 characters in the constructor; its first two characters pick the recognition
        /// language and course culture, and the whole id prefixes every sentence tag.
        /// </summary>
        private SelvivikId _activityId;
        private readonly Collection<string> _translationLanguages;
        /// <summary>
        /// Id of the sentence whose glossary forms and content are read, in the shape
        /// GetSentenceFromId parses, e.g. E|Q or S2|A1.
        /// </summary>
        private readonly SelvivikId _sentenceId;
        /// <summary>
        /// Only used when looking up a glossarized form.
        /// </summary>
        private readonly ActivityType _activityType;

        internal ActivityPractice(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId, ActivityType activityType)
        {
            // Substring(0, 20) throws ArgumentOutOfRangeException when the id is shorter than 20
            // characters; longer ids lose everything past the 20th character.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            _activityType = activityType;
            // Runs with the truncated id, before any member reads ContentObject.
            GenerateContentObject(_activityId);
        }

        /// <summary>
        /// Fills the given business activity from the content and returns that same object;
        /// activityTypeId only enters the sentence tags. Every exception raised inside, including
        /// the ContentMappingExceptions thrown for a bad id, is rewrapped by the catches below.
        /// </summary>
        protected Activity GetActivity(BusinessData.Content.Practice.ActivityPractice activity, int activityTypeId)
        {
            EditorialContent.Exploitation.PracticeSentence exampleSentence;
            int solutionCount;

            try
            {
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // The first two characters of the id select both the recognition language and
                    // the course culture.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // The null cases get their own message; any other id whose length is not 20
                    // reaches the second throw.
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    throw new ContentMappingException("Invalid activity ID: " + _activityId);
                }
                
                // The count is the number of practice sentences, so GetSubActivity accepts
                // subActivityIndex values from 0 to this count minus one.
                activity.NumberOfSubActivities = ((EditorialContent.Exploitation.AIPractice)ContentObject).Sentences.Count;
                activity.NumberOfItems = ContentObject.NumberOfItems;
                
                //  Adding Keyboard
                activity.KeyboardCharacters = new Keyboard();
                // Each letter of the content becomes one keyboard character, in content order.
                foreach (char character in ((EditorialContent.Exploitation.AIPractice)ContentObject).Letters)
                {
                    activity.KeyboardCharacters.Chars.Add(character);
                }
                
                // Grammar links are resolved with the translation languages; every other link
                // keeps its own activity type.
                foreach (EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if (link.ActivityType == Enumerations.ActivityType.GrammarLink)
                    {
                        AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                activity.Sample = new SubActivityPractice();
                exampleSentence = ((EditorialContent.Exploitation.AIPractice)ContentObject).Example;
                // The example question is tagged <activityId>_<type>_E|Q; with type 7 its
                // solutions below become <activityId>_7_E|A0, <activityId>_7_E|A1 and so on.
                activity.Sample.SourceSentence = GetBusinessSentence(_activityId, exampleSentence.Source, _activityId + "_" + activityTypeId + "_E|Q", false, _translationLanguages);

                // Counts solutions so each answer tag carries its zero-based position.
                solutionCount = 0;
                foreach (EditorialContent.Exploitation.Sentence solution in exampleSentence.Solutions)
                {
                    activity.Sample.SolutionSentences.Add(GetBusinessSentence(_activityId, solution, _activityId + "_" + activityTypeId + "_E|A" + solutionCount, false, _translationLanguages));
                    solutionCount++;
                }
                
                // The instruction key ends with the instruction type padded to two digits, so type
                // 3 gives STR_EXOS_12_13_CONSIGNE_03 and type 12 gives STR_EXOS_12_13_CONSIGNE_12.
                activity.Instruction.SyntheticText = GetLanString("STR_EXOS_12_13_CONSIGNE_" + string.Format(CultureInfo.InvariantCulture, "{0:00}", ((EditorialContent.Exploitation.AIPractice)ContentObject).Instructiontype), _translationLanguages);
            }
            catch (InvalidCastException invalidCastException)
            {
                // Cast failures, such as ContentObject not being an AIPractice, get their own
                // message.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCastException);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }

            return activity;
        }

        /// <summary>
        /// Fills the caller's sub-activity with practice sentence subActivityIndex and its
        /// solutions; nothing is returned because the caller keeps the object. Index is always set
        /// to 0, and ActivityId is the 20-character activity id with the type number appended
        /// directly, with no separator.
        /// </summary>
        protected void GetSubActivity(int subActivityIndex, int activityTypeId, SubActivityPractice subActivity)
        {
            try
            {
                subActivity.ActivityId = new SelvivikId(_activityId + activityTypeId.ToString());
                subActivity.Index = 0;

                EditorialContent.Exploitation.PracticeSentence practiceSentence = ((EditorialContent.Exploitation.AIPractice)ContentObject).Sentences[subActivityIndex];
                // Tags follow <activityId>_<type>_S<index>|Q for the question and |A0, |A1 for
                // answers, so sub-activity 2 of type 7 gives <activityId>_7_S2|Q and
                // <activityId>_7_S2|A1 for its second solution.
                subActivity.SourceSentence = GetBusinessSentence(_activityId, practiceSentence.Source, _activityId + "_" + activityTypeId + "_S" + subActivityIndex + "|Q", false, _translationLanguages);
                // A new collection replaces any solutions already on the object, so filling the
                // same instance twice does not duplicate them.
                subActivity.SolutionSentences = new Collection<Sentence>();
                int solutionCount = 0;
                foreach (EditorialContent.Exploitation.Sentence solution in practiceSentence.Solutions)
                {
                    subActivity.SolutionSentences.Add(GetBusinessSentence(_activityId, solution, _activityId + "_" + activityTypeId + "_S" + subActivityIndex + "|A" + solutionCount, false, _translationLanguages));
                    solutionCount++;
                }
            }
            catch (InvalidCastException invalidCastException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCastException);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }


        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            return GetPositionsOfContextualForms();
        }

        /// <summary>
        /// Lists the glossary slices of the current sentence as positions whose FormId is the
        /// slice's zero-based order as text, "0", "1" and so on; these ids are what GetGlossaryLink
        /// and GetGlossarizedContextualForm parse back. A sentence with no glossary slice yields an
        /// empty collection.
        /// </summary>
        protected Collection<ContextualFormPosition> GetPositionsOfContextualForms()
        {
            try
            {
                EditorialContent.Exploitation.Sentence sentence = GetSentenceFromId(_sentenceId);
                Collection<ContextualFormPosition> positions = new Collection<ContextualFormPosition>();
                int i = 0;
                if (sentence.Slices.ContainsKey(Enumerations.SliceType.Glossary))
                {
                    // The foreach casts each slice to GlossaryLink; a slice of another type raises
                    // the cast error handled below.
                    foreach (EditorialContent.Exploitation.GlossaryLink slice in ((EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.Glossary]).Slices)
                    {
                        ContextualFormPosition thisPosition = new ContextualFormPosition();
                        thisPosition.BeginIndex = slice.IndexStart;
                        thisPosition.EndIndex = slice.IndexEnd;
                        thisPosition.FormId = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));
                        positions.Add(thisPosition);
                        i++;
                    }
                }
                
                return positions;
            }
            catch (InvalidCastException invalidCastException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCastException);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            return GetGlossarizedContextualForm(formId);
        }

        /// <summary>
        /// Parses the form id back into a slice index and passes it to GetGlossarizedForm with the
        /// stored activity id, sentence id, languages and type. A non-numeric form id throws, and
        /// that exception is rewrapped by the general catch.
        /// </summary>
        protected GlossarizedContextualForm GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                EditorialContent.Exploitation.Sentence sentence = GetSentenceFromId(_sentenceId);
                int formIndex = 0;
                if (!int.TryParse(formId.ToString(), out formIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formIndex, _translationLanguages, _activityType);
            }
            catch (InvalidCastException invalidCastException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCastException);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            return GetGlossaryLink(formId);
        }

        /// <summary>
        /// Returns the glossary slice at the index given by formId, so "2" yields the third slice.
        /// It throws when the sentence has no glossary slices or the index is past the end, e.g.
        /// "3" with three slices; having no try/catch, it does not rewrap failures.
        /// </summary>
        protected EditorialContent.Exploitation.GlossaryLink GetGlossaryLink(SelvivikId formId)
        {
            EditorialContent.Exploitation.Sentence sentence = GetSentenceFromId(_sentenceId);
            int formIndex = 0;
            if (!int.TryParse(formId.ToString(), out formIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            if((sentence.Slices.ContainsKey(Enumerations.SliceType.Glossary))&&
               (((EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.Glossary]).Slices != null && ((EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.Glossary]).Slices.Count > formIndex))
            {
                return (EditorialContent.Exploitation.GlossaryLink)((EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.Glossary]).Slices[formIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }

        /// <summary>
        /// Resolves the stored sentence id against the content; lookup errors are not wrapped.
        /// </summary>
        public EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Resolves ids of the form E|Q (example question), E|An (example answer n), Sk|Q (source
        /// of practice sentence k) or Sk|An. Only the first two '|'-separated parts are read and
        /// each is matched by its leading letter, so S2|A1 returns the second solution of the third
        /// practice sentence. Any other shape or a non-numeric index throws
        /// ContentMappingException.
        /// </summary>
        private EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            if (sentenceId == null || sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            string fullId = sentenceId.ToString();
            string[] splittedSentence = fullId.Split( '|' );

            int answerIndex = 0, subActivityIndex = 0;

            // An id without '|' has only one part and falls through to the final throw.
            if ((splittedSentence.Length > 1)&&
                (splittedSentence[0].StartsWith("E", StringComparison.Ordinal)))
            {
                if (splittedSentence[1].StartsWith("Q", StringComparison.Ordinal))
                {
                    return ((EditorialContent.Exploitation.AIPractice)ContentObject).Example.Source;
                }
                else if (splittedSentence[1].StartsWith("A", StringComparison.Ordinal))
                {
                    string answerString = splittedSentence[1].Remove(0, 1);    // Remove had to be used since Trim would modify the plurals (A0)
                    if (!int.TryParse(answerString, NumberStyles.Integer, CultureInfo.InvariantCulture, out answerIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                    }
                    return ((EditorialContent.Exploitation.AIPractice)ContentObject).Example.Solutions[answerIndex];
                }
                else
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                }
            }
            else if ((splittedSentence.Length > 1)&&
                (splittedSentence[0].StartsWith("S", StringComparison.Ordinal)))
            {
                string subActivityString = splittedSentence[0].Remove(0, 1);   // Remove had to be used since Trim would modify the plurals (S0)
                // The digits after S choose the practice sentence, parsed with the invariant
                // culture.
                if (!int.TryParse(subActivityString, NumberStyles.Integer, CultureInfo.InvariantCulture, out subActivityIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                }

                if (splittedSentence[1].StartsWith("Q", StringComparison.Ordinal))
                {
                    return ((EditorialContent.Exploitation.AIPractice)ContentObject).Sentences[subActivityIndex].Source;
                }
                else if (splittedSentence[1].StartsWith("A", StringComparison.Ordinal))
                {
                    string answerString = splittedSentence[1].Remove(0, 1);    // Remove had to be used since Trim would modify the plurals (A0)

                    if (!int.TryParse(answerString, NumberStyles.Integer, CultureInfo.InvariantCulture, out answerIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                    }
                    return ((EditorialContent.Exploitation.AIPractice)ContentObject).Sentences[subActivityIndex].Solutions[answerIndex];
                }
                else
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                }
            }
            throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
        }
    }
}
