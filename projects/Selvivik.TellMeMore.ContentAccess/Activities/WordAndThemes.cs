/*
 * Maps a word-and-themes editorial content object into the business classes used by the activity,
 * sub-activity, contextual-form and sentence readers. The constructor trims the activity ID to its
 * first 20 characters and loads ContentObject through the base class, and the readers below read
 * that loaded object. GetSubActivity turns outsider words into source-box sentences and each
 * family into a category box, writing set and word positions into the sentence IDs. The
 * contextual-form readers rebuild a one-word sentence from the stored sentence ID through
 * GetSentenceFromId. GetPositionsOfContextualForms numbers its forms by slice position so that
 * GetGlossaryLink and GetGlossarizedContextualForm can parse those numbers back into slice
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.WordAndThemes;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.DataAccess.Export;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using EditorialContent = Selvivik.EditorialContent.Exploitation;

    /// <summary>
    /// Holds only the trimmed activity ID, the translation languages and the sentence ID given to
    /// the constructor; nothing is cached between calls, so each reader call rebuilds its result
    /// from ContentObject.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sentence")]
    internal sealed class WordAndThemes : Core, IWordAndThemes
    {
        #region Fields - Private

        /// <summary>
        /// Always the first 20 characters of the ID passed in; a shorter ID makes the constructor's
        /// Substring throw ArgumentOutOfRangeException before any content is loaded.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Passed to the grammar-link and label lookups so that translated text is resolved in
        /// these languages.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Read by the contextual-form and sentence readers through GetSentenceFromId, which
        /// expects the form '&lt;letter&gt;&lt;number&gt;|&lt;number&gt;'; when it is null the
        /// contextual-form readers throw.
        /// </summary>
        private SelvivikId _sentenceId;

        #endregion

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the WordAndThemes class.
        /// </summary>
        internal WordAndThemes(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // 'Cut' the ID if this is a subactivity.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Must run after _activityId is trimmed, because it loads ContentObject from that
            // trimmed ID and every reader below depends on it.
            GenerateContentObject(_activityId);
        }

        #endregion

        #region IActivityReader Members

        Activity IActivityReader.GetActivity()
        {
            // Any failure, including the ContentMappingExceptions thrown inside this block, is
            // rewrapped by the catch clauses below, so callers see the original message only as
            // the inner exception.
            try
            {
                ActivityWordAndThemes activity = new ActivityWordAndThemes();

                // Set Activity ID, Activity Type, Language
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both lookups take the same two-character prefix of the 20-character ID.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Set the total number of Sub Activities of this Activity
                activity.NumberOfSubActivities = 1;

                //Set the maximum number of items of this activity.
                activity.NumberOfItems = ContentObject.NumberOfItems;

                // Map the Links
                foreach (EditorialContent.Link link in ContentObject.Links)
                {
                    // Grammar links are resolved with the translation languages; every other link
                    // type is added with its editorial activity type instead.
                    if (link.ActivityType == EditorialContent.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                return activity;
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

        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Fixed sub-activity number, appended straight onto the activity ID with no
                // separator and also embedded in every sentence ID below.
                int subActivityId = 41;

                SubActivityWordAndThemes subActivity = new SubActivityWordAndThemes();

                //Activity Id details.
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + subActivityId);

                //Sub Activity index
                subActivity.Index = subActivityIndex;

                //Outsiders
                int wordIndex = 0;
                // Every word of every outsider set goes into the one source box, and none of them
                // count toward ItemsToPlaceCount. The cast throws InvalidCastException when the
                // content is not an AILexicalField, which the first catch clause maps.
                foreach (EditorialContent.LexicalFieldItem outsider in ((EditorialContent.AILexicalField)ContentObject).Outsiders)
                {
                    //Add each word in this set
                    int positionIndex = 0;
                    foreach (EditorialContent.GlossaryLink glink in outsider.Words)
                    {
                        Sentence sentence = new Sentence();

                        sentence.Transcriptions.Add(TranscriptionType.JED, glink.WritingText);

                        // ID pattern: activity ID, '_41_O', set index, '|', word position; for
                        // example the third word of the second set ends in '_41_O1|2'.
                        sentence.Id = new SelvivikId(_activityId + "_" + subActivityId + "_O" + wordIndex + "|" + positionIndex);

                        subActivity.SourceBox.CategorySentences.Add(sentence);
                        positionIndex++;
                    }

                    wordIndex++;
                }

                //Families
                int categoryBoxId = 0;
                // Each family becomes one category box whose sentences are its words; unlike
                // outsiders, every family word is counted as an item to place.
                foreach (EditorialContent.LexicalFieldItem wordFamily in ((EditorialContent.AILexicalField)ContentObject).Families)
                {
                    CategoryBox boxFamily = new CategoryBox();

                    int familyWordIndex = 0;
                    foreach (EditorialContent.GlossaryLink glink in wordFamily.Words)
                    {
                        Sentence sentence = new Sentence();

                        sentence.Transcriptions.Add(TranscriptionType.JED, glink.WritingText);

                        // Same pattern with 'F' and the box index, so the first word of the first
                        // family ends in '_41_F0|0'.
                        sentence.Id = new SelvivikId(_activityId + "_" + subActivityId + "_F" + categoryBoxId + "|" + familyWordIndex);

                        boxFamily.CategorySentences.Add(sentence);
                        // After both loops this equals the total number of family words, e.g.
                        // families of 3 and 4 words give 7.
                        subActivity.ItemsToPlaceCount++;

                        familyWordIndex++;
                    }

                    // The box title is the label looked up from the family's IdLan in the
                    // translation languages.
                    boxFamily.Title.Transcriptions.Add(TranscriptionType.JED, GetLanString(wordFamily.SemanticFamily.IdLan, _translationLanguages));
                    // Box ID is the family's own numeric ID formatted with the invariant culture,
                    // not the positional categoryBoxId used in the sentence IDs.
                    boxFamily.Id = new SelvivikId(wordFamily.SemanticFamily.Id.ToString(CultureInfo.InvariantCulture));

                    subActivity.CategoryBoxes.Add(boxFamily);

                    categoryBoxId++;
                }

                return subActivity;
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
        /// Return the positions of the contextual forms in the sentence.
        /// </summary>
        /// <returns>Furigana positions collection.</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            EditorialContent.Sentence sentence;

            try
            {
                Collection<ContextualFormPosition> positions = new Collection<ContextualFormPosition>();

                // Only a null ID, or one whose ToString is null, is rejected here; a malformed one
                // fails inside GetSentenceFromId.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int slice1Count = 0;

                // A sentence with no glossary slices yields an empty collection rather than an
                // error.
                if (sentence.Slices.ContainsKey(EditorialContent.Enumerations.SliceType.GlossaryItem))
                {
                    foreach (EditorialContent.GlossaryLink glossaryLink in ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices)
                    {
                        ContextualFormPosition pos = new ContextualFormPosition();

                        pos.BeginIndex = glossaryLink.IndexStart;

                        pos.EndIndex = glossaryLink.IndexEnd;

                        // Form IDs are the zero-based positions in the glossary slice list as
                        // invariant strings ('0', '1', ...), which GetGlossaryLink and
                        // GetGlossarizedContextualForm parse back into slice indexes.
                        pos.FormId = new SelvivikId(slice1Count.ToString(CultureInfo.InvariantCulture));

                        slice1Count++;

                        positions.Add(pos);
                    }
                }

                return positions;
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
        /// Get the contextual form.
        /// </summary>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                EditorialContent.Sentence sentence;

                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int sliceIndex = 0;

                // The form ID must be the decimal slice position produced by
                // GetPositionsOfContextualForms; any other text is rejected.
                if (!Int32.TryParse(formId.ToString(), out sliceIndex))
                    throw new ContentMappingException("FormId is not valid");

                // The parsed index and the rebuilt sentence are handed to the base-class builder
                // together with both IDs and this activity's type.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, sliceIndex, _translationLanguages, ActivityType.WordAndThemes);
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
        /// Returns the glossary link that matches the supplied Formid
        /// </summary>
        /// <param name="formId">SelvivikId of the glossary link searched.</param>
        /// <returns>The glossary link</returns>
        EditorialContent.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Unlike the other readers this method has no try block, so exceptions raised here
            // reach the caller without being rewrapped.
            EditorialContent.Sentence sentence;

            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int sliceIndex = 0;

            if (!Int32.TryParse(formId.ToString(), out sliceIndex))
                throw new ContentMappingException("FormId is not valid");

            // The index is checked against the glossary slice count; a sentence rebuilt by
            // GetSentenceFromId gets one slice added, so form ID '0' finds it.
            if (sentence.Slices.ContainsKey(EditorialContent.Enumerations.SliceType.GlossaryItem) &&
                ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices != null &&
                ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices.Count > sliceIndex)
            {
                return (EditorialContent.GlossaryLink)((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices[sliceIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }

        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Rebuilds the sentence from _sentenceId on every call.
        /// </summary>
        public EditorialContent.Sentence GetContentSentence()
        {
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Rebuilds a one-word editorial sentence from an ID of the form
        /// '&lt;prefix&gt;&lt;index&gt;|&lt;position&gt;': a prefix starting with 'O' (any case)
        /// reads Outsiders, any other prefix reads Families. For example 'F1|3' gives the fourth
        /// word of the second family.
        /// </summary>
        private EditorialContent.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            string id = sentenceId.ToString();
            string[] part = id.Split(new char[] { '|' });
            // Any ID without exactly one '|' is rejected.
            if (part.Length == 2)
            {
                if (part[0].StartsWith("O", StringComparison.OrdinalIgnoreCase))
                {
                    int wordIndex = 0;
                    int position = 0;
                    if (Int32.TryParse(part[0].Remove(0, 1), out wordIndex) && Int32.TryParse(part[1], out position))
                    {
                        EditorialContent.Sentence sentence = new EditorialContent.Sentence();
                        sentence.Text = ((EditorialContent.AILexicalField)ContentObject).Outsiders[wordIndex].Words[position].WritingText;

                        // The whole word becomes the sentence's glossary slice; IndexEnd is
                        // inclusive, so a 4-character word spans 0 to 3.
                        sentence.AddSlice(((EditorialContent.AILexicalField)ContentObject).Outsiders[wordIndex].Words[position], EditorialContent.Enumerations.SliceType.GlossaryItem);
                        ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices[0].IndexStart = 0;
                        ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices[0].IndexEnd = (((EditorialContent.AILexicalField)ContentObject).Outsiders[wordIndex].Words[position].WritingText).Length - 1;

                        return sentence;
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the WordAndThemes: invalid sentence ID");
                    }
                }
                else
                {
                    int wordFamilyIndex = 0;
                    int position = 0;
                    // The first character of the prefix is dropped without being checked, so any
                    // letter other than O selects a family.
                    if (Int32.TryParse(part[0].Remove(0, 1), out wordFamilyIndex) && Int32.TryParse(part[1], out position))
                    {
                        EditorialContent.Sentence sentence = new EditorialContent.Sentence();
                        sentence.Text = ((EditorialContent.AILexicalField)ContentObject).Families[wordFamilyIndex].Words[position].WritingText;

                        sentence.AddSlice(((EditorialContent.AILexicalField)ContentObject).Families[wordFamilyIndex].Words[position], EditorialContent.Enumerations.SliceType.GlossaryItem);
                        ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices[0].IndexStart = 0;
                        ((EditorialContent.SliceCollection)sentence.Slices[EditorialContent.Enumerations.SliceType.GlossaryItem]).Slices[0].IndexEnd = (((EditorialContent.AILexicalField)ContentObject).Families[wordFamilyIndex].Words[position].WritingText).Length - 1;

                        return sentence;
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the WordAndThemes: invalid sentence ID");
                    }
                }
            }
            else
            {
                throw new ContentMappingException("Error while mapping the WordAndThemes: invalid sentence ID");
            }
        }
        #endregion
    }
}
