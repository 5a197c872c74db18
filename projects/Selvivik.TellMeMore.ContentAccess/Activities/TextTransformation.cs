/*
 * Turns a text-transformation exercise, held as an editorial content object, into business
 * classes. It builds the activity header, one sub-activity of source and solution sentences with
 * their highlighting, and the contextual-form positions and glossary links of one sentence. The
 * constructor cuts the activity id to 20 characters and calls GenerateContentObject with it. The
 * readers below then read ContentObject and cast it to AITextTransformation. Sentence ids given to
 * the glossary readers are parsed as "S<n>|Q" or "S<n>|A<m>". Most failures are wrapped in
 * ContentMappingException.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.Types;
    using AITextTransformation = Selvivik.EditorialContent.Exploitation.AITextTransformation;
    using SliceCollection = Selvivik.EditorialContent.Exploitation.SliceCollection;

    /// <summary>
    /// Defines methods to access the Content DataAccess for the Text Transformation
    /// </summary>
    internal sealed class TextTransformation : Core, ITextTransformation, IActivityReader, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// Activity Id
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Translation languages
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Sentence Id
        /// </summary>
        private SelvivikId _sentenceId;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextTransformation" /> class
        /// </summary>
        /// <param name="activityId">The Activity Id</param>
        /// <param name="translationLanguages">The translation languages (ex : fr_FR, en_US, de_DE, it_IT,...)</param>
        /// <param name="sentenceId">The sentence Id</param>
        internal TextTransformation(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Keeps only the first 20 characters, so a 22-character id loses its last two. A
            // string shorter than 20 makes Substring throw. The constructor has no try block, so
            // that exception reaches the caller unwrapped.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            // Loads ContentObject from the truncated id. Every reader method below depends on this
            // having run.
            GenerateContentObject(_activityId);
        }

        /// <summary>  
        /// Gets the global content of the Activity  
        /// </summary>  
        /// <returns>The activity</returns>  
        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityTextTransformation activity = new ActivityTextTransformation();
                // Only a 20-character id is accepted. Its first two characters give both the
                // recognition language id and the course culture.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    // This and the exception below are caught by the general catch clause at the
                    // end and wrapped once more as its inner exception.
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Always one sub-activity, which matches GetSubActivity ignoring its index
                // argument.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = ContentObject.NumberOfItems;
                activity.KeyboardCharacters = new Keyboard();
                // The cast throws InvalidCastException when the content object is not an
                // AITextTransformation. That exception gets its own message below.
                foreach (char character in ((AITextTransformation)ContentObject).Letters)
                {
                    activity.KeyboardCharacters.Chars.Add(character);
                }

                // Links
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    // Grammar links are resolved with the translation languages. Every other link
                    // type is resolved with its activity type instead.
                    if (link.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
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
                // Only casts land here. This clause comes first because the general clause below
                // would otherwise take them.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                // Catches everything else, including the ContentMappingExceptions thrown above,
                // and wraps it with a generic message.
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>  
        /// Gets the subactivity data of the Activity  
        /// </summary>  
        /// <param name="subActivityIndex">The subactivity index</param>  
        /// <returns>The subactivity</returns>  
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                SubActivityTextTransformation subActivity = new SubActivityTextTransformation();
                // This number is appended to the activity id to form the sub-activity id (20 + 2 =
                // 22 characters). It is also embedded in every sentence id built below.
                int type = 34;
                subActivity.ActivityId = new SelvivikId(
                    _activityId.ToString() + type.ToString());
                // The index is fixed at 0, and subActivityIndex is never read.
                subActivity.Index = 0;
                // The instruction type is padded to three digits, so 7 gives
                // "STR_EXO_15_CONSIGNE_007". That key is then resolved in the translation
                // languages by GetLanString.
                string ins = "STR_EXO_15_CONSIGNE_" +
                            string.Format(CultureInfo.InvariantCulture, "{0:000}", ((AITextTransformation)ContentObject).Instructiontype);
                subActivity.Instruction.SyntheticText = GetLanString(ins, _translationLanguages);
                // This counter is the position of the practice sentence. It goes into sentence ids
                // and indexes NewLineSourceSentences in parallel.
                int indexParSentence = 0;

                foreach (Selvivik.EditorialContent.Exploitation.PracticeSentence sentence in ((AITextTransformation)ContentObject).Sentences)
                {
                    TextTransformationSentence textTransformationSentence = new TextTransformationSentence();

                    // For the first sentence the source id reads "<activityId>_34_S0|Q". Its
                    // solutions read "<activityId>_34_S0|A0", "|A1", and so on.
                    textTransformationSentence.SourceSentence = GetBusinessSentence(
                            _activityId,
                            sentence.Source,
                            _activityId + "_" + type + "_S" + indexParSentence + "|Q",
                            false,
                            _translationLanguages);

                    // SourceSentence highlighting
                    Hashtable slices = sentence.Source.Slices;
                    // Highlighting is optional. The slices table is keyed by SliceType, and its
                    // value is cast to SliceCollection, whose entries are read as zones.
                    if (slices.ContainsKey(SliceType.Highlighting))
                    {
                        foreach (Selvivik.EditorialContent.Exploitation.Zone zone in ((SliceCollection)slices[SliceType.Highlighting]).Slices)
                        {
                            Highlighting highlighting = new Highlighting();
                            // Zone bounds are copied unchanged, and every highlight is typed
                            // PartOfPhrase.
                            highlighting.BeginIndex = zone.IndexStart;
                            highlighting.EndIndex = zone.IndexEnd;
                            highlighting.TypeOfHighlighting = HighlightingType.PartOfPhrase;
                            textTransformationSentence.SourceSentence.Highlighting.Add(highlighting);
                        }
                    }

                    // SolutionSentences
                    int indexPerSolution = 0;
                    foreach (Selvivik.EditorialContent.Exploitation.Sentence solution in sentence.Solutions)
                    {
                        Sentence businessSentence = GetBusinessSentence(
                                _activityId,
                                solution,
                                _activityId + "_" + type + "_S" + indexParSentence + "|A" + indexPerSolution,
                                false,
                                _translationLanguages);

                        // SolutionSentence highlighting
                        slices = solution.Slices;
                        if (slices.ContainsKey(SliceType.Highlighting))
                        {
                            foreach (Selvivik.EditorialContent.Exploitation.Zone zone in ((SliceCollection)slices[SliceType.Highlighting]).Slices)
                            {
                                Highlighting highlighting = new Highlighting();
                                highlighting.BeginIndex = zone.IndexStart;
                                highlighting.EndIndex = zone.IndexEnd;
                                highlighting.TypeOfHighlighting = HighlightingType.PartOfPhrase;
                                businessSentence.Highlighting.Add(highlighting);
                            }
                        }

                        // Solutions keep the order of the content object's Solutions list.
                        textTransformationSentence.SolutionSentences.Add(businessSentence);
                        indexPerSolution++;
                    }

                    // If NewLineSourceSentences has fewer entries than Sentences, this indexing
                    // throws. The general catch then wraps that failure.
                    textTransformationSentence.FollowedByEndOfLine =
                        ((AITextTransformation)ContentObject).NewLineSourceSentences[indexParSentence];
                    subActivity.TextTransformationSentences.Add(textTransformationSentence);

                    indexParSentence++;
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

        /// <summary>
        /// Gets the contextual forms
        /// </summary>
        /// <returns>The list of the contextual form positions </returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                // The sentence is resolved from _sentenceId on every call, so an invalid id fails
                // here and is wrapped below.
                Selvivik.EditorialContent.Exploitation.Sentence contentObjectSentence = GetSentenceFromId(_sentenceId);
                Collection<ContextualFormPosition> ret = new Collection<ContextualFormPosition>();
                // Form ids are zero-based positions in the DisplayContextualForm list, so the
                // third link gets "2". GetGlossaryLink parses that string back into the same
                // index.
                int i = 0; // form ID is an integer which is incremented at each form
                // A sentence without contextual-form slices yields an empty collection rather than
                // an error.
                if (contentObjectSentence.Slices.ContainsKey(SliceType.DisplayContextualForm))
                {
                    foreach (Selvivik.EditorialContent.Exploitation.GlossaryLink glossaryLink in ((SliceCollection)contentObjectSentence.Slices[SliceType.DisplayContextualForm]).Slices)
                    {
                        ContextualFormPosition position = new ContextualFormPosition();
                        position.BeginIndex = glossaryLink.IndexStart;
                        position.EndIndex = glossaryLink.IndexEnd;
                        position.FormId = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));
                        ret.Add(position);
                        i++;
                    }
                }

                return ret;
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
        /// Gets the glossarized form of a text transformation sentence
        /// </summary>
        /// <param name="formId">The form id</param>
        /// <returns>The glossarized form</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Selvivik.EditorialContent.Exploitation.Sentence contentObjectSentence = GetSentenceFromId(_sentenceId);
                int formIdInt = 0;
                // The form id must parse as an integer, such as "2". A value like "x" throws here,
                // and the catch clauses below wrap it again.
                if (!Int32.TryParse(formId.ToString(), out formIdInt))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Passes both the id and its integer form, along with the activity type, to the
                // base helper that builds the glossarized form.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, contentObjectSentence, formIdInt, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.TextTransformation);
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
        /// Gets the glossary link
        /// </summary>
        /// <param name="formId">The form id</param>
        /// <returns>The glossary link</returns>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Unlike the other readers, this method has no try/catch, so its exceptions reach the
            // caller as thrown.
            Selvivik.EditorialContent.Exploitation.Sentence contentObjectSentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                contentObjectSentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int formIdInt = 0;
            if (!Int32.TryParse(formId.ToString(), out formIdInt))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The link is returned only when the slice list exists and holds more entries than the
            // index. With 3 links, "2" succeeds and "3" throws below.
            if (contentObjectSentence.Slices.ContainsKey(SliceType.DisplayContextualForm)
                && ((SliceCollection)contentObjectSentence.Slices[SliceType.DisplayContextualForm]).Slices != null
                && ((SliceCollection)contentObjectSentence.Slices[SliceType.DisplayContextualForm]).Slices.Count > formIdInt)
            {
                // Each entry of this slice list is cast to GlossaryLink.
                return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((SliceCollection)contentObjectSentence.Slices[SliceType.DisplayContextualForm]).Slices[formIdInt];
            }

            throw new ContentMappingException("Can not find glossary link.");
        }

        /// <summary>
        /// Gets the sentence from content object
        /// </summary>
        /// <returns>The sentence</returns>
        public Selvivik.EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            // Exposes the resolved sentence for _sentenceId, with the same failures as
            // GetSentenceFromId.
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Resolves ids split on '|'. "S2|Q" gives the source of Sentences[2], and "S2|A1" gives
        /// Solutions[1] of Sentences[2]. Parts after the second are ignored.
        /// </summary>
        private Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            if (sentenceId == null || sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            string idString = sentenceId.ToString();

            // get column
            string[] columnTab = idString.Split('|');
            int columnInt = 0;
            int lineInt = 0;
            // Requires at least two parts, and the first must start with "S". Anything else is
            // rejected in the final else branch.
            if (columnTab.Length > 1 && columnTab[0].StartsWith("S", StringComparison.Ordinal))
            {
                // Drops the leading "S", so "S12" leaves "12" to be parsed with invariant culture.
                string columString = columnTab[0].Remove(0, 1);
                if (!int.TryParse(columString, NumberStyles.Integer, CultureInfo.InvariantCulture, out columnInt))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

                // Only the first character of the second part is checked, so "Q" alone selects the
                // source sentence.
                if (columnTab[1].StartsWith("Q", StringComparison.Ordinal))
                {
                    return ((AITextTransformation)ContentObject).Sentences[columnInt].Source;
                }
                else if (columnTab[1].StartsWith("A", StringComparison.Ordinal))
                {
                    // After "A" comes the solution number, so "A1" gives 1.
                    string lineString = columnTab[1].Remove(0, 1);
                    if (!int.TryParse(lineString, NumberStyles.Integer, CultureInfo.InvariantCulture, out lineInt))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    return ((AITextTransformation)ContentObject).Sentences[columnInt].Solutions[lineInt];
                }

                // Reached when the second part starts with neither "Q" nor "A".
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
        }
    }
}
