/*
 * Turns one grammar-sorting activity from the editorial exploitation content into the business
 * objects the TellMeMore player reads. The constructor keeps the first 20 characters of the
 * activity id and loads the content through GenerateContentObject, and every reader method then
 * reads the inherited ContentObject. GetActivity builds the activity header, its links and its
 * grammatical type. GetSubActivity cuts the activity text into uncategorized and categorized
 * fragments and adds one category box per distinct category. The glossary readers take a sentence
 * id of the form "lower|upper", keep the glossary slices inside that range and number them by
 * position.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.EditorialContent.Exploitation.Indexing;
using BusinessActivity = Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;
using ExploitationActivity = Selvivik.EditorialContent.Exploitation.AIGrammaticalNature;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using FormReader = Selvivik.TellMeMore.BusinessData.Content.ContentAccess;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using BusinessData = Selvivik.TellMeMore.BusinessData.Content;

    /// <summary>
    /// Each instance is bound to one activity, one set of translation languages and, for the
    /// glossary readers, one sentence range, all fixed by the constructor.
    /// </summary>
    internal sealed class WordAndFunctions : Core, IWordAndFunctions, FormReader.IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region Fields
        /// <summary>
        /// Holds only the first 20 characters of the id passed in; GetActivity reads its first two
        /// characters as the discipline code.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Passed on unchanged to the link builders, the label lookups and the glossary form
        /// builder.
        /// </summary>
        Collection<string> _translationLanguages;
        /// <summary>
        /// Expected to read "lower|upper", with both parts integers, wherever the glossary readers
        /// parse it.
        /// </summary>
        private SelvivikId _sentenceId;
        #endregion

        #region Constructor
        internal WordAndFunctions(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring throws ArgumentOutOfRangeException if the id text is shorter than 20
            // characters. A longer id is cut, so a 24-character id keeps its first 20 characters.
            this._activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            this._translationLanguages = translationLanguages;
            this._sentenceId = sentenceId;

            // Must run before any reader method, since all of them read ContentObject through
            // casts to ExploitationActivity.
            GenerateContentObject(this._activityId);
        }
        #endregion

        #region IActivityReader Members
        BusinessData.Global.Activity FormReader.IActivityReader.GetActivity()
        {
            try
            {
                BusinessActivity.ActivityWordAndFunctions activityWordAndFunctions = new BusinessActivity.ActivityWordAndFunctions();

                // Both the recognition language and the course culture come from the same
                // two-character discipline prefix.
                if (this._activityId != null && this._activityId.ToString() != null && this._activityId.ToString().Length == 20)
                {
                    activityWordAndFunctions.RecoLanguageId = GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    activityWordAndFunctions.CourseLanguage = GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // Reports a null id apart from a malformed one, though the catch below wraps
                    // either exception in a new ContentMappingException that carries it as the
                    // inner exception.
                    if (this._activityId == null || this._activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    throw new ContentMappingException("Invalid activity ID: " + this._activityId.ToString());
                }

                // The activity always reports exactly one sub-activity, which matches the single
                // GetSubActivity mapping.
                activityWordAndFunctions.NumberOfSubActivities = 1;

                activityWordAndFunctions.NumberOfItems = ContentObject.NumberOfItems;

                // Links to Word activities are built with the translation languages; every other
                // link type is added with its own activity type.
                foreach (Link link in ContentObject.Links)
                {
                    if (link.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Word)
                    {
                        AddGrammarLink(activityWordAndFunctions.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activityWordAndFunctions.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                // If the content is not an AIGrammaticalNature, the cast throws
                // InvalidCastException and is reported as a cast error. A grammatical type outside
                // the three cases leaves the business property at its default value.
                switch (((ExploitationActivity)ContentObject).GrammaticalType)
                {
                    case GrammaticalNatureType.Functions:
                        activityWordAndFunctions.GrammaticalNatureType = BusinessActivity.GrammaticalNatureType.Function;
                        break;
                    case GrammaticalNatureType.Natures:
                        activityWordAndFunctions.GrammaticalNatureType = BusinessActivity.GrammaticalNatureType.Nature;
                        break;
                    case GrammaticalNatureType.Tenses:
                        activityWordAndFunctions.GrammaticalNatureType = BusinessActivity.GrammaticalNatureType.Tense;
                        break;
                }
                return activityWordAndFunctions;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        BusinessData.Global.SubActivity FormReader.IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // The enum's numeric value is appended to the activity id, so the sub-activity id
                // is the 20-character activity id followed by that number.
                int subActivityId = (int)SubActivityType.WordAndFunctions;
                BusinessActivity.SubActivityWordAndFunctions subActivityWordAndFunctions = new BusinessActivity.SubActivityWordAndFunctions();
                subActivityWordAndFunctions.ActivityId = new SelvivikId(_activityId.ToString() + subActivityId);
                subActivityWordAndFunctions.Index = subActivityIndex;

                // ItemsToPlaceCount counts every categorized zone, including repeated categories,
                // not the distinct categories.
                SliceCollection grammaticalPropertySlices = (SliceCollection)((ExploitationActivity)ContentObject).Text.Slices[SliceType.GrammaticalProperty];
                subActivityWordAndFunctions.ItemsToPlaceCount = grammaticalPropertySlices.Slices.Count;
                // Starting at -1 means a first zone that begins at index 0 produces no leading
                // uncategorized fragment.
                int endOfPreviousGrammaticalSlice = -1;
                Collection<int> categoryIndexes = new Collection<int>();

                foreach (Zone zone in grammaticalPropertySlices.Slices)
                {
                    // A gap between the previous zone's end and this zone's start becomes an
                    // uncategorized fragment. For example, in "The cat sleeps" with one zone 4..6,
                    // the gap 0..3 gives "The " through Substring(0, 4 - (-1) - 1 = 4).
                    if (zone.IndexStart != (endOfPreviousGrammaticalSlice + 1))
                    {
                        BusinessActivity.WordFunctionSentence wordFunctionSentenceBefore = new BusinessActivity.WordFunctionSentence();
                        wordFunctionSentenceBefore.Transcriptions.Add(BusinessData.Global.TranscriptionType.NoTranscription, ((ExploitationActivity)ContentObject).Text.Text.Substring(endOfPreviousGrammaticalSlice + 1, zone.IndexStart - endOfPreviousGrammaticalSlice - 1));
                        // Fragment ids take the form activityId_subId_start|end with an inclusive
                        // end, here the gap's own bounds.
                        wordFunctionSentenceBefore.Id = new SelvivikId(_activityId.ToString() + "_" + subActivityId.ToString() + "_" + (endOfPreviousGrammaticalSlice + 1).ToString() + "|" + (zone.IndexStart - 1).ToString());
                        wordFunctionSentenceBefore.HasCategory = false;
                        subActivityWordAndFunctions.SourceSentences.Add(wordFunctionSentenceBefore);
                    }

                    BusinessActivity.WordFunctionSentence wordFunctionSentence = new BusinessActivity.WordFunctionSentence();
                    // Zone ends are inclusive, so the length is end - start + 1; zone 4..6 gives
                    // the three characters "cat".
                    wordFunctionSentence.Transcriptions.Add(BusinessData.Global.TranscriptionType.NoTranscription, ((ExploitationActivity)ContentObject).Text.Text.Substring(zone.IndexStart, zone.IndexEnd - zone.IndexStart + 1));
                    wordFunctionSentence.Id = new SelvivikId(_activityId.ToString() + "_" + subActivityId.ToString() + "_" + (zone.IndexStart).ToString() + "|" + (zone.IndexEnd).ToString());
                    // The first zone value is the category number. Its invariant-culture text is
                    // the fragment's category id, and the same text later becomes the matching
                    // category box id.
                    SelvivikId categoryId = new SelvivikId(zone.Values[0].ToString(CultureInfo.InvariantCulture));
                    wordFunctionSentence.CategoryId = categoryId;
                    wordFunctionSentence.HasCategory = true;
                    subActivityWordAndFunctions.SourceSentences.Add(wordFunctionSentence);

                    // Keeps each category once, in the order of its first occurrence, so boxes
                    // appear in text order without duplicates.
                    if (!categoryIndexes.Contains(zone.Values[0]))
                    {
                        categoryIndexes.Add(zone.Values[0]);
                    }

                    endOfPreviousGrammaticalSlice = zone.IndexEnd;
                }

                // Text after the last zone becomes a trailing uncategorized fragment, " sleeps"
                // for 7..13 in the example. With no zones at all, the whole non-empty text becomes
                // a single uncategorized fragment.
                if (endOfPreviousGrammaticalSlice < (((ExploitationActivity)ContentObject).Text.Text.Length - 1))
                {
                    BusinessActivity.WordFunctionSentence wordFunctionSentenceAfter = new BusinessActivity.WordFunctionSentence();
                    wordFunctionSentenceAfter.Transcriptions.Add(BusinessData.Global.TranscriptionType.NoTranscription, ((ExploitationActivity)ContentObject).Text.Text.Substring(endOfPreviousGrammaticalSlice + 1, ((ExploitationActivity)ContentObject).Text.Text.Length - endOfPreviousGrammaticalSlice - 1));
                    wordFunctionSentenceAfter.Id = new SelvivikId(_activityId.ToString() + "_" + subActivityId.ToString() + "_" + (endOfPreviousGrammaticalSlice + 1).ToString() + "|" + (((ExploitationActivity)ContentObject).Text.Text.Length - 1).ToString());
                    wordFunctionSentenceAfter.HasCategory = false;
                    subActivityWordAndFunctions.SourceSentences.Add(wordFunctionSentenceAfter);
                }

                // Each lookup table is fetched at most once per call, and only for the grammatical
                // type actually in use.
                Functions functions = null;
                Natures natures = null;
                Tenses tenses = null;

                foreach (int categoryId in categoryIndexes)
                {
                    BusinessActivity.CategoryBox categoryBox = new BusinessActivity.CategoryBox();
                    categoryBox.Id = new SelvivikId(categoryId.ToString(CultureInfo.InvariantCulture));
                    int uid = 0;
                    // The grammatical type is the same for every category, so only one of the
                    // three tables is ever loaded. An unknown type throws, and the outer catch
                    // wraps the exception again.
                    switch (((ExploitationActivity)ContentObject).GrammaticalType)
                    {
                        case (GrammaticalNatureType.Functions):
                            if (functions == null)
                            {
                                functions = CommonAccess.GetFunctions();
                            }
                            // The table maps the category number to the uid that GetLanString
                            // turns into the box title.
                            uid = (int)functions.Table[categoryId];
                            break;
                        case (GrammaticalNatureType.Natures):
                            if (natures == null)
                            {
                                natures = CommonAccess.GetNatures();
                            }
                            uid = (int)natures.Table[categoryId];
                            break;
                        case (GrammaticalNatureType.Tenses):
                            if (tenses == null)
                            {
                                tenses = CommonAccess.GetTenses();
                            }
                            uid = (int)tenses.Table[categoryId];
                            break;
                        default:
                            throw new ContentMappingException("Unknown GrammaticalType for this Word and Functions activity " + _activityId);
                    }

                    // The title is the localized label for the uid in the requested translation
                    // languages.
                    categoryBox.Title.Transcriptions.Add(BusinessData.Global.TranscriptionType.NoTranscription, GetLanString(uid, this._translationLanguages));
                    subActivityWordAndFunctions.CategoryBoxes.Add(categoryBox);
                }

                return subActivityWordAndFunctions;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        #endregion

        #region IContextualFormReader Members

        /// <summary>
        /// Returns one position per glossary entry of the sentence. The offsets are relative to the
        /// sentence's lower bound, and the form ids are ordinals starting at 0.
        /// </summary>
        Collection<BusinessData.Global.ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                Sentence sentence;
                Collection<BusinessData.Global.ContextualFormPosition> contextualPositions = new Collection<BusinessData.Global.ContextualFormPosition>();

                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    // GetSentenceFromId parses the same id, so a malformed id fails there before
                    // the check below runs.
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // The upper bound is parsed only to validate the id; only the lower bound shifts
                // the offsets.
                String[] splited = _sentenceId.ToString().Split('|');
                int referenceLowerIndex = 0;
                int referenceUpperIndex = 0;
                if (splited.Length != 2 || !(int.TryParse(splited[0], out referenceLowerIndex)) || !(int.TryParse(splited[1], out referenceUpperIndex)))
                {
                    throw new ContentMappingException("Invalid sentence ID in WordAndFunctions: " + _sentenceId);
                }

                // The ordinal i becomes the form id, which GetGlossaryLink later uses as an index
                // into the same slice list.
                int i = 0;
                // A sentence with no glossary entry yields an empty collection rather than an
                // error.
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    foreach (GlossaryLink glossaryLink in ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        BusinessData.Global.ContextualFormPosition position = new BusinessData.Global.ContextualFormPosition();
                        // Converts absolute text offsets to sentence-relative ones. With the id
                        // "10|30", a link at 14..17 becomes 4..7.
                        position.BeginIndex = glossaryLink.IndexStart - referenceLowerIndex;
                        position.EndIndex = glossaryLink.IndexEnd - referenceLowerIndex;
                        position.FormId = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));

                        contextualPositions.Add(position);
                        i++;
                    }
                }

                return contextualPositions;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        BusinessData.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence sentence;

                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int referenceIndex = 0;
                // Form ids are the text of the ordinals issued by GetPositionsOfContextualForms,
                // so they must parse as integers.
                if (!(int.TryParse(formId.ToString(), out referenceIndex)))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Building the form is delegated with this activity's ids, languages and the
                // WordAndFunctions activity type, together with the parsed ordinal.
                return GetGlossarizedForm(this._activityId, this._sentenceId, formId, sentence, referenceIndex, this._translationLanguages, TellMeMore.Types.ActivityType.WordAndFunctions);
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>
        /// Unlike the other readers, this method has no try/catch, so any exception reaches the
        /// caller as it was thrown, without a mapping wrapper.
        /// </summary>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Sentence sentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            Int32 referenceIndex = 0;
            if (!(Int32.TryParse(formId.ToString(), out referenceIndex)))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The ordinal must fall within the sentence's glossary slice count; otherwise "Can not
            // find glossary link." is thrown.
            if (sentence.Slices.ContainsKey(SliceType.Glossary) && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > referenceIndex)
            {
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[referenceIndex];
            }
            throw new ContentMappingException("Can not find glossary link.");
        }

        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Builds a new Sentence on every call from the stored sentence id.
        /// </summary>
        public Sentence GetContentSentence()
        {
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Collects the activity's glossary slices that lie entirely within the inclusive
        /// lower|upper range. For "10|25", a slice at 12..20 is kept, while 24..27 is dropped
        /// because it ends past 25. Both parts of the id must parse as integers.
        /// </summary>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            String[] splited = sentenceId.ToString().Split('|');
            if (splited.Length == 2)
            {
                int referenceLowerIndex = 0;
                int referenceUpperIndex = 0;
                if ((int.TryParse(splited[0], out referenceLowerIndex)) && (int.TryParse(splited[1], out referenceUpperIndex)))
                {
                    Sentence sentence = new Sentence();
                    // Slices keep their original absolute indexes; the callers subtract the lower
                    // bound where they need relative offsets.
                    foreach (Slice slice in ((SliceCollection)((ExploitationActivity)ContentObject).Text.Slices[SliceType.Glossary]).Slices)
                    {
                        if (slice.IndexStart >= referenceLowerIndex && slice.IndexEnd <= referenceUpperIndex)
                        {
                            sentence.AddSlice(slice, SliceType.Glossary);
                        }
                    }
                    return sentence;
                }
                else
                {
                    throw new ContentMappingException("Error while mapping the WordAndFunctions: invalid sentence ID");
                }
            }
            else
            {
                throw new ContentMappingException("Error while mapping the WordAndFunctions: invalid sentence ID");
            }
        }
        #endregion
    }
}
