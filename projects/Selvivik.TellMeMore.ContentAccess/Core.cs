/*
 * Maps deserialized editorial content into the business objects the rest of the program works
 * with. Content is loaded through ActivityAccess, GrammarAccess and CommonAccess, and their
 * failures are rethrown as this module's exceptions or, in the grammar and category lookups,
 * swallowed so a default is used. Sentences and glossarized forms become business objects carrying
 * translations, transcriptions, audio references, grammatical categories and positioned links.
 * Most target ids are built by joining an activity id or its prefix with padded numbers, and
 * callers pass an ordered language list in which the first usable entry wins. An instance holds
 * one loaded content object: GenerateContentObject must run before ContentObject returns anything
 * but null; every other member is static.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Collections.ObjectModel;
using Selvivik.Log;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.Internationalization;
using static Selvivik.TellMeMore.Paths;
using AIBase = Selvivik.EditorialContent.Exploitation.AIBase;
using AIPhoneticPoint = Selvivik.EditorialContent.Exploitation.AIPhoneticPoint;
using ContentDeserializationException = Selvivik.EditorialContent.Exploitation.ContentDeserializationException;
using CommentType = Selvivik.EditorialContent.Exploitation.Enumerations.CommentType;
using GlossaryLink = Selvivik.EditorialContent.Exploitation.GlossaryLink;
using Link = Selvivik.EditorialContent.Exploitation.Link;
using MediumType = Selvivik.EditorialContent.Exploitation.Enumerations.MediumType;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using SliceCollection = Selvivik.EditorialContent.Exploitation.SliceCollection;
using SliceType = Selvivik.EditorialContent.Exploitation.Enumerations.SliceType;
using Transcription = Selvivik.EditorialContent.Exploitation.Transcription;
using TranslationCollection = Selvivik.EditorialContent.Exploitation.TranslationCollection;
using TranslationDictionary = Selvivik.EditorialContent.Exploitation.TranslationDictionary;
using __CommentType = Selvivik.TellMeMore.Types.CommentType;
using __GrammaticalCategory = Selvivik.TellMeMore.BusinessData.Content.Global.GrammaticalCategory;
using __GrammarLinkSubPoints = Selvivik.TellMeMore.BusinessData.Content.GrammarLink.GrammarLinkSubPoints;
using __Link = Selvivik.TellMeMore.BusinessData.Content.Global.Link;
using __LinkPosition = Selvivik.TellMeMore.BusinessData.Content.Global.LinkPosition;
using __GlossarizedContextualForm = Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm;
using __MediumType = Selvivik.TellMeMore.Types.MediumType;
using __Sentence = Selvivik.TellMeMore.BusinessData.Content.Global.Sentence;
using __TranscriptionType = Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using GrammarSection = Selvivik.TellMeMore.Types.GrammarSection;
using GrammarSectionType = Selvivik.EditorialContent.Exploitation.Enumerations.GrammarSectionType;

namespace Selvivik.TellMeMore.ContentAccess
{
    /// <summary>
    /// Derived classes load one activity with GenerateContentObject and then read it back through
    /// ContentObject; the static helpers need no instance.
    /// </summary>
    class Core
    {
        /// <summary>
        /// Stays null until GenerateContentObject succeeds; a failed load leaves any earlier value
        /// in place because the assignment only happens after GetActivityContent returns.
        /// </summary>
        private AIBase _contentObject;
        protected AIBase ContentObject { get { return _contentObject; } }

        /// <summary>
        /// Loads the activity content and stores it for ContentObject, so callers see at most four
        /// outcomes: success, an unchanged ContentNotFoundException, a ContentAccessException for
        /// cache errors, or a ContentReadingException for everything else. The specific catch
        /// clauses must stay above the general one, or they become unreachable.
        /// </summary>
        protected void GenerateContentObject(SelvivikId activityId)
        {
            try
            {
                _contentObject = ActivityAccess.GetActivityContent(activityId);
            }
            catch (ContentNotFoundException)
            {
                // rethrow the contentnotFoundException
                throw;
            }
            catch (CacheException ex)
            {
                // Cache failures are wrapped as an access problem, so callers can tell them apart
                // from unreadable content.
                throw new ContentAccessException("Error while accessing the activity cache.", ex);
            }
            catch (ContentDeserializationException ex)
            {
                // Deserialization failures and any other exception end up as the same
                // ContentReadingException with the original as inner exception.
                throw new ContentReadingException("Error during the deserialization of the binary file", ex);
            }
            catch (Exception ex)
            {
                throw new ContentReadingException("Error during the deserialization of the binary file", ex);
            }
        }

        #region chapter - basics

        /// <summary>
        /// Loads a phonetic point by its id through the same activity loader, without storing it on
        /// an instance. There is no separate CacheException clause here, unlike
        /// GenerateContentObject.
        /// </summary>
        public static Selvivik.EditorialContent.Exploitation.AIPhoneticPoint GetPhoneticPoint(string phoneticPointId)
        {
            try
            {
                // The cast is inside the try, so content of another type raises an
                // InvalidCastException that the general clause turns into a
                // ContentReadingException.
                return (AIPhoneticPoint) ActivityAccess.GetActivityContent(new SelvivikId(phoneticPointId));
            }
            catch (ContentNotFoundException)
            {
                // rethrow the contentnotFoundException
                throw;
            }
            catch (ContentDeserializationException ex)
            {
                throw new ContentReadingException("Error during the deserialization of the binary file", ex);
            }
            catch (Exception ex)
            {
                throw new ContentReadingException("Error during the deserialization of the binary file", ex);
            }
        }

        #endregion

        #region chapter - mapping

        /// <summary>
        /// get the table of translations that matches the given languages
        /// </summary>
        /// <param name="translationLanguages"></param>
        /// <param name="translations"></param>
        /// <returns></returns>
        public static Collection<string> GetTranslations(Collection<string> translationLanguages, Hashtable translations)
        {
            // Always a new collection, filled by copying, so callers may modify the result without
            // touching the content's TranslationCollection.
            Collection<string> myTranslations = new Collection<string>();

            // Languages are tried in the caller's order, and a language that is missing or has an
            // empty list falls through to the next. Example: for ["de-DE", "en-GB"] with an empty
            // German list and two English entries, both English strings are returned.
            foreach (string selectedLanguage in translationLanguages)
            {
                // test the guider language
                if (translations.ContainsKey(selectedLanguage))
                    if (((TranslationCollection)translations[selectedLanguage]).Translations.Count != 0)
                    {
                        foreach (string translation in ((TranslationCollection)translations[selectedLanguage]).Translations)
                        {
                            myTranslations.Add(translation);
                        }
                        // Returns as soon as one language has yielded its translations;
                        // translations from different languages are never mixed.
                        return myTranslations;
                    }
            }
            // Reached when no listed language has a non-empty list, including when the language
            // list is empty.
            return myTranslations;
        }

        /// <summary>
        /// get the table of translations that matches the given languages
        /// </summary>
        /// <param name="translationLanguages"></param>
        /// <param name="translations"></param>
        /// <returns></returns>
        public static string GetTranslationsForGrammar(Collection<string> translationLanguages, Hashtable translations)
        {
            // Returns the value of the first listed language present in the table, even when that
            // value is an empty string; later languages are not tried in that case.
            foreach (string selectedLanguage in translationLanguages)
            {
                if (translations.ContainsKey(selectedLanguage))
                    return (string)translations[selectedLanguage];
            }
            return string.Empty;
        }

		/// <summary>
        /// get the table of translations that matches the given languages
        /// </summary>
        /// <param name="translationLanguages"></param>
        /// <param name="translations"></param>
        /// <returns></returns>
		public static Collection<string> GetTranslationsForGlossary(Collection<string> translationLanguages, TranslationDictionary translations)
		{
			// Same first-match rule as GetTranslations, but the collection stored in the
			// dictionary is returned as is instead of being copied.
			foreach (string selectedLanguage in translationLanguages)
			{
				// A language whose collection has no entries is skipped, so the next listed
				// language can supply the translations.
				if (translations.Translations.ContainsKey(selectedLanguage) && ((Collection<string>)translations.Translations[selectedLanguage]).Count > 0)
					return (Collection<string>)translations.Translations[selectedLanguage];
			}

			// Fallback when no language matches, so callers never receive null.
			return new Collection<string>();
		}

        /// <summary>
        /// Fill in the collection of grammatical categories of the given business object
        /// </summary>
        /// <param name="businessGrammarCategories">the collection of grammatical categories to fill in</param>
        /// <param name="grammarCategoryId">id of the content grammatical categories</param>
        /// <param name="languageId">the language of the abbreviations</param>
        /// <param name="activityId">the activity Id</param>
        /// <param name="writing">the writing of the neutral form</param>
        /// <param name="comments">the comments of the neutral form</param>
        /// <returns>true if the neutral form can be conjugated</returns>
        public static bool FillInGrammaticalCategories(Collection<__GrammaticalCategory> businessGrammarCategories,
            Collection<int > grammarCategoryId, string languageId, SelvivikId activityId, string writing,Hashtable comments)
        {
            // Becomes true once any category id in the checked range passes the conjugation test;
            // the remaining ids never reset it.
            bool canBeConjugated=false;
            // One business category is added per id, in input order, whether or not its
            // abbreviation can be found.
            foreach (var i in grammarCategoryId)
            {
                var grammar = new Selvivik.TellMeMore.BusinessData.Content.Global.GrammaticalCategory();
				// Only ids from 50000 up to 59999 trigger the conjugation check; other ids only
				// receive an abbreviation.
				if (i >= 50000 && i < 60000)
				{
					// The comment text is appended to the writing in braces before the test.
					// Because writing is reassigned, every further id in the range appends it
					// again.
					if (comments.ContainsKey(CommentType.ForbiddenInThisSentenceOnly))
						writing += " {" + comments[CommentType.ForbiddenInThisSentenceOnly] + "}";
					// Exceptions from the conjugation lookup are not caught here and propagate to
					// the caller.
					if (ConjugationAccess.Instance.CanBeConjugated(ConjugationAccess.GetConjugationLanguage(activityId), writing))
					{
						canBeConjugated = true;
					}
				}

                try
                {
                    // Failures of the category lookup are all swallowed, so the category added
                    // below keeps whatever Abbreviation a new GrammaticalCategory starts with.
                    var grammarCategory = CommonAccess.GetGrammarCategory(i);
                    // An abbreviation is only set for the requested language; there is no fallback
                    // to another language.
                    if (grammarCategory.Abbreviations.ContainsKey(languageId))
                    {
                        grammar.Abbreviation = (string)grammarCategory.Abbreviations[languageId];    
                    }
                }
                catch (ContentDeserializationException)
                {
                }
                catch (CacheException)
                {
                }
                catch (Exception)
                {
                }
                // Added after the try, so a failed lookup still produces an entry and the output
                // count always equals the input count.
                businessGrammarCategories.Add(grammar);
            }
            // The result tells the caller whether any neutral form among the checked ids can be
            // conjugated; GetGlossarizedForm uses it to keep or clear the conjugation id.
            return canBeConjugated;
        }

        #endregion

        #region chapter - mapping complex objects

        /// <summary>
        /// Builds a business sentence from a content sentence: id, audio reference, first
        /// translation, transcriptions per slice type and positioned links. Reco transcriptions are
        /// included only when withReco is true. The activity id must be at least 12 characters long
        /// or Substring throws.
        /// </summary>
        protected static __Sentence GetBusinessSentence(SelvivikId activityId, Sentence sentence, string sentenceId, bool withReco, Collection<string> translationLanguages)
        {
            __Sentence myBusinessSentence = new __Sentence();

            myBusinessSentence.Id = new SelvivikId(sentenceId);
            int activityType = 0;
            // Characters 8 to 11 of the activity id are read as the activity type, matching the
            // four-digit field that GetMediumIdForPresentation writes after the first 8
            // characters. If they are not numeric, the audio is left unset.
            if (int.TryParse(activityId.ToString().Substring(8, 4), out activityType))
            {
                // GetMediumIdForPresentation returns an empty string when the medium id is 0 or
                // the activity id has 12 characters or fewer, so Reference can be empty even after
                // a successful parse.
                myBusinessSentence.Audio.Reference = GetMediumIdForPresentation(activityId, sentence.Medium.Id,
                    (Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType)activityType, MediumType.Sound);
                myBusinessSentence.Audio.MediumType = __MediumType.Sound;
            }

            // translations
            Collection<string> translations = GetTranslations(translationLanguages, sentence.Translations);
            // Only the first translation of the chosen language is kept; with none, an empty
            // string is stored rather than null.
            if (translations.Count >= 1) myBusinessSentence.Translation = translations[0];
            else myBusinessSentence.Translation = string.Empty;
            
            // slices
            myBusinessSentence.Transcriptions.Add(__TranscriptionType.Readable, sentence.Text);

            // Reco slices are copied only on request; the other slice types below are always
            // copied when present.
            if (withReco)
            {
                if (sentence.Slices.ContainsKey(SliceType.Reconnaissance))
                {
                    foreach (Transcription sliceReconnaissance in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.Reconnaissance])).Slices)
                    {
                        myBusinessSentence.Transcriptions.Add(__TranscriptionType.Reco, sliceReconnaissance.Text);
                    }
                }
            }

            // Each slice type maps to one transcription type, and every slice of that type is
            // added in its stored order.
            if (sentence.Slices.ContainsKey(SliceType.Romanisation))
            {
                foreach (Transcription sliceRomanisation in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.Romanisation])).Slices)
                {
                    myBusinessSentence.Transcriptions.Add(__TranscriptionType.Romanisation, sliceRomanisation.Text);
                }
            }
            if (sentence.Slices.ContainsKey(SliceType.MothersConversationPhonetic))
            {
                foreach (Transcription sliceMothersConversationPhonetic in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.MothersConversationPhonetic])).Slices)
                {
                    myBusinessSentence.Transcriptions.Add(__TranscriptionType.SpontaneousTranscription, sliceMothersConversationPhonetic.Text);
                }
            }
            if (sentence.Slices.ContainsKey(SliceType.AbbreviatedPhonetic))
            {
                foreach (Transcription sliceAbbreviatedPhonetic in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.AbbreviatedPhonetic])).Slices)
                {
                    myBusinessSentence.Transcriptions.Add(__TranscriptionType.CasualTranscription, sliceAbbreviatedPhonetic.Text);
                }
            }
            if (sentence.Slices.ContainsKey(SliceType.Abbreviation))
            {
                foreach (Transcription sliceAbbreviation in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.Abbreviation])).Slices)
                {
                    myBusinessSentence.Transcriptions.Add(__TranscriptionType.Abbreviations, sliceAbbreviation.Text);
                }
            }
            if (sentence.Slices.ContainsKey(SliceType.ToneLanguages))
            {
			    foreach (Transcription sliceToneLanguages in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.ToneLanguages])).Slices)
			    {
				    myBusinessSentence.Transcriptions.Add(__TranscriptionType.ToneLanguages, sliceToneLanguages.Text);
			    }
            }

            // links
            #region slice link

            if (sentence.Slices.ContainsKey(SliceType.Link))
            {
                // Every slice under the Link key is cast to Link; each one yields one grammar link
                // or zero or more activity links, all spanning the same character range.
                foreach (Link link in ((Selvivik.EditorialContent.Exploitation.SliceCollection)(sentence.Slices[SliceType.Link])).Slices)
                {
                    // Grammar links are built inline here, without the LevelOfLink that
                    // AddGrammarLink sets.
                    if (link.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarInformative)
                    {
                        // grammar link
                        var grammarLinkPosition = new __LinkPosition();
                        var grammarLink = new __Link();
                        grammarLink.ActivityType = ActivityType.GrammarLink;
                        // The grammar target id is the link's activity id with the numeric
                        // GrammarLink value appended (the grammar-link activity it opens). The section and title are looked up
                        // with the bare id.
                        grammarLink.ActivityId = new SelvivikId(link.ActivityId + (int)ActivityType.GrammarLink);

                        // A negative sub-item id means no sub-point, and AdditionalLinkData is
                        // then left unset.
                        if (link.SubActivityItemId >= 0)
                        {
                            grammarLink.AdditionalLinkData = new __GrammarLinkSubPoints();
                            ((__GrammarLinkSubPoints)grammarLink.AdditionalLinkData).SubPointList.Add(link.SubActivityItemId);
                        }

                        // Section and title come from the grammar point under the bare id, so a
                        // missing point gives Vocabulary and an empty title rather than an
                        // exception.
                        grammarLink.ExtraData = GetGrammarLinkSection(new SelvivikId(link.ActivityId));

                        grammarLink.Title = GetGrammarLinkTitle(translationLanguages, new SelvivikId(link.ActivityId));
                        grammarLinkPosition.Link = grammarLink;
                        grammarLinkPosition.BeginIndex = link.IndexStart;
                        grammarLinkPosition.EndIndex = link.IndexEnd;
                        myBusinessSentence.Links.Add(grammarLinkPosition);
                    }
                    else
                    {
                        // Activity types that AddActivityLinks does not handle leave this list
                        // empty, so the link slice adds nothing to the sentence.
                        Collection<__Link> links = new Collection<__Link>();
                        AddActivityLinks(links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                        foreach (__Link linkAccess in links)
                        {
                            // Each derived link gets its own position object, with the same start
                            // and end indexes as the source link slice.
                            __LinkPosition linkPosition = new __LinkPosition();
                            linkPosition.Link = linkAccess;
                            linkPosition.BeginIndex = link.IndexStart;
                            linkPosition.EndIndex = link.IndexEnd;
                            myBusinessSentence.Links.Add(linkPosition);
                        }
                    }
                }
            }

            #endregion
            return myBusinessSentence;
        }

        /// <summary>
        /// Builds the business form for the glossary slice at glossaryIndex in the sentence,
        /// including audio, neutral form, conjugation id, pronunciation id, grammatical categories
        /// and comments. It throws ContentMappingException when the sentence has no glossary slices
        /// or the index is not below their count.
        /// </summary>
        protected static __GlossarizedContextualForm GetGlossarizedForm(SelvivikId activityId, SelvivikId sentenceId, SelvivikId formId, Sentence sentence, int glossaryIndex, Collection<string> translationLanguages, ActivityType activityType)
        {
            // The three checks are short-circuited in order, so the null test protects the Count
            // access and the Count test protects the indexer.
            if (sentence.Slices.ContainsKey(SliceType.Glossary) &&
                ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null
                && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > glossaryIndex)
            {
                // Every glossary slice is expected to be a GlossaryLink; any other type throws
                // InvalidCastException here.
                GlossaryLink sliceGlossary = (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[glossaryIndex];
               
                __GlossarizedContextualForm form = new __GlossarizedContextualForm();
                form.Transcriptions.Add(__TranscriptionType.Readable, sliceGlossary.WritingText);
                
                if (!string.IsNullOrEmpty(sliceGlossary.Transcription))
                {
                    form.Transcriptions.Add(__TranscriptionType.Reco, sliceGlossary.Transcription);
                }

                // A sound id of zero or below means the form has no audio, and Audio becomes null
                // rather than an empty reference.
                if (sliceGlossary.IdSound <= 0)
                {
                    form.Audio = null;
                }
                else
                {
                    form.Audio.MediumType = __MediumType.Sound;
                    // Glossary audio always uses the WordBuilderContent type for the medium id,
                    // whatever the activity's own type is.
                    form.Audio.Reference = GetMediumIdForPresentation(activityId, sliceGlossary.IdSound, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent, MediumType.Sound);
                }

                // fill in the associated neutral form
                form.NeutralForm.Translations = GetTranslations(translationLanguages, sliceGlossary.Translations);
                form.NeutralForm.Transcriptions.Add(__TranscriptionType.Readable, sliceGlossary.NFWritingText);
                // Joins the activity id's first 8 characters, "0000", the neutral-form id padded
                // to 8 digits and then the number 36 as text. Example: IdNF 123 gives prefix +
                // "0000" + "00000123" + "36", 22 characters in all.
                form.NeutralForm.ConjugationId = new SelvivikId(activityId.ToString().Substring(0, 8) + string.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", sliceGlossary.IdNF) + 36);

                // Holds the numeric value of the business activity type, which is written into the
                // pronunciation id.
                var at = Convert.ToInt32((int)activityType);

                // Without a sentence id the pronunciation id is activity id + "%" + form id;
                // otherwise the type number and sentence id sit between them, as in
                // activityId_7_sentenceId%formId when the type value is 7.
                if (sentenceId == null)
                    form.WordPronunciationId = new SelvivikId(activityId + "%" + formId);
                else
                    form.WordPronunciationId = new SelvivikId(activityId + "_" + at + "_" + sentenceId + "%" + formId);

                // Can this neutral form be conjugated in the sentence?
                // The language of the activity is used for the grammatical categories.
                form.NeutralForm.CanBeConjugated = FillInGrammaticalCategories(form.NeutralForm.GrammaticalCategories,
                    sliceGlossary.GrammarCategories,
                    GetCultureFromDisciplineId(activityId.ToString().Substring(0, 2)),
                activityId, sliceGlossary.NFWritingText, sliceGlossary.Comments);

                // Clean the conjugation id in case the Neutral Form cannot be conjugated in the sentence
                if (!form.NeutralForm.CanBeConjugated)
                    form.NeutralForm.ConjugationId = SelvivikId.Empty;

                // Only the six comment types named below are copied to the neutral form; other
                // keys are ignored.
                foreach (CommentType key in sliceGlossary.Comments.Keys)
                {
                    switch (key)
                    {
                        case CommentType.UsageConditions:
                            form.NeutralForm.Comments.Add(__CommentType.UsageConditions,
                                                          (string)sliceGlossary.Comments[key]);
                            break;
                        case CommentType.ForbiddenInThisSentenceOnly:
                            form.NeutralForm.Comments.Add(__CommentType.ForbiddenInThisSentenceOnly,
                                                          (string)sliceGlossary.Comments[key]);
                            break;
                        case CommentType.ExplanationNeutralPresentative:
                            form.NeutralForm.Comments.Add(__CommentType.ExplanationNeutralPresentative,
                                                          (string)sliceGlossary.Comments[key]);
                            break;
                        case CommentType.ExplanationNeutralVariation:
                            form.NeutralForm.Comments.Add(__CommentType.ExplanationNeutralVariation,
                                                          (string)sliceGlossary.Comments[key]);
                            break;
                        case CommentType.ExplanationNeutralGenericTerm:
                            form.NeutralForm.Comments.Add(__CommentType.ExplanationNeutralGenericTerm, (string)sliceGlossary.Comments[key]);
                            break;
                        case CommentType.AlwaysForbidden:
                            form.NeutralForm.Comments.Add(__CommentType.AlwaysForbidden,
                                                          (string)sliceGlossary.Comments[key]);
                            break;
                    }
                }
                return form;
            }
            // Reached only when the glossary slice at glossaryIndex does not exist.
            throw new ContentMappingException("Impossible to find corresponding form");
        }

        /// <summary>
        /// Conversion from a local id to a culture string.
        /// </summary>
        /// <param name="disciplineId">the local Id</param>
        /// <returns>the string culture</returns>
        public static string GetCultureFromDisciplineId(string disciplineId)
        {
            // The argument is the two-character prefix of an activity id. Null, empty and unlisted
            // codes all throw ContentMappingException instead of returning a default culture.
            if (!string.IsNullOrEmpty(disciplineId))
            {
                switch (disciplineId)
                {
                    case "01": return "en-GB";
                    case "02": return "fr-FR";
                    case "03": return "de-DE";
                    case "04": return "en-US";
                    case "05": return "it-IT";
                    case "06": return "es-ES";
                    case "07": return "nl-NL";
                    case "08": return "es-MX";
                    case "09": return "fr-CA";
                    case "10": return "en-CA";
                    case "11": return "fr-FR";
                    // Both "02" and "11" give fr-FR, so GetDisciplineIdFromCulture sends either
                    // one back as "02".
                    case "12": return "zh-Hans";
                    case "13": return "ar";
                    case "14": return "ja-JP";
                    default:
                        throw new ContentMappingException("Can not get the culture from the discipline ID: " + disciplineId);
                }
            }
            throw new ContentMappingException("Can not get the culture from the discipline ID because it is null or empty.");
        }

		/// <summary>
		/// Reverse of GetCultureFromDisciplineId for the listed cultures; the match is exact and
		/// case-sensitive, so "en-gb" throws.
		/// </summary>
		public static string GetDisciplineIdFromCulture(string culture)
		{
			if (!string.IsNullOrEmpty(culture))
			{
				switch (culture)
				{
					case "en-GB": return "01";
					case "fr-FR": return "02";
					case "de-DE": return "03";
					case "en-US": return "04";
					case "it-IT": return "05";
					case "es-ES": return "06";
					case "nl-NL": return "07";
					case "es-MX": return "08";
					case "fr-CA": return "09";
					case "en-CA": return "10";
					case "zh-Hans": return "12";
                    case "ar": return "13";
                    case "ja-JP": return "14";
                    default:
                        throw new ContentMappingException("Can not get the discipline ID from the culture.");
				}
			}
			throw new ContentMappingException("Can not get the discipline ID from the culture because it is null or empty.");
		}

        /// <summary>
        /// Parses the code as an integer, so "07" gives 7. Anything int.TryParse rejects, including
        /// null, throws ContentMappingException.
        /// </summary>
        public static int GetRecoLanguageId(string languageCode)
        {
            int recoLanguageId = 0;
            if (!int.TryParse(languageCode, out recoLanguageId))
            {
                throw new ContentMappingException("Can not get reco language ID.");
            }
            return recoLanguageId;
        }

        /// <summary>
        /// get the id of the medium file to load for presentation
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="mediumId"></param>
        /// <param name="activityType"></param>
        /// <param name="mediumType"></param>
        /// <returns></returns>
        public static string GetMediumIdForPresentation(SelvivikId activityId, int mediumId, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType activityType, MediumType mediumType)
        {
            string idMediumForPresentation = string.Empty;
            // Guard: with a null or short activity id, or a medium id of 0, the method returns an
            // empty string instead of throwing.
            if (activityId != null && !string.IsNullOrEmpty(activityId.ToString()) && activityId.ToString().Length > 12 && mediumId != 0)
            {
                // manage the exception for Wordbuilder
                if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilder)
                {
                    // Several activity types are replaced by the type whose media they share
                    // before the id is built, so the four-digit type field holds the replacement's
                    // value.
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent;
                }
                else if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.InternalStructure)
                {
                    // manage the exception for structure
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Glossarize;
                }
                else if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.InstructionsDiscovery)
                {
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent;
                }
                else if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.IlluHCEMMImageDiscovery)
                {
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent;
                }
                else if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PronuncationTixiMSL)
                {
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent;
                }
                else if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.DiscoveryActivity)
                {
                    activityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilderContent;
                }

                // The result is the activity id's first 8 characters, the type in 4 digits, the
                // medium type in 2 and the medium id in 8. Example: type value 7, medium type
                // value 1 and medium id 42 give prefix + "0007" + "01" + "00000042", 22 characters
                // in all.
                idMediumForPresentation = activityId.ToString().Substring(0, 8);
                idMediumForPresentation += string.Format(CultureInfo.InvariantCulture, "{0:0000}", (int)activityType);
                idMediumForPresentation += string.Format(CultureInfo.InvariantCulture, "{0:00}", (int)mediumType);
                idMediumForPresentation += string.Format(CultureInfo.InvariantCulture, "{0:00000000}", mediumId);

                // For grammar content, everything from character 20 of the activity id is
                // appended. This branch needs an id of at least 20 characters, which the guard
                // above, checking only for more than 12, does not ensure.
                if (activityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarInformative)
                {
                    idMediumForPresentation += activityId.ToString().Substring(20);
                }
            }
            return idMediumForPresentation;
        }

        #endregion

        #region chapter - link management

        /// <summary>
        /// Turns one content link into business links according to the content activity type; some
        /// types give two or four links, and each is appended in the order listed. Types in the
        /// final group, and any type not listed, add nothing.
        /// </summary>
        protected static void AddActivityLinks(Collection<__Link> links, string activityId, int subActivityItemId, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType activityType)
        {
            switch (activityType)
            {
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Glossarize:
                    // All four links share the same activity id prefix and sub-item and differ
                    // only in the business type appended by GetActivityLink.
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.GlossarizedTextInformativeOneNeutralFormEntry));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.GlossarizedTextInformativeWithTranslation));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.GlossarizedTextInformativeMultipleNeutralFormEntry));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.GlossarizedTextInformativeWithoutTranslation));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ExerciseSentencesWithImages:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseSelectWritingGraphicalContext));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ExerciseWithAnimation:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseWithAnimation));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ExerciseOralModel:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseListening));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Word:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.PhonemeAndGraphem));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.FlashlightExerciseWithImages:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseFlashcardsListening));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseFlashcardsWriting));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.SpotTheDifferencesExerciseWithImages:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.SpotTheDifferencesExerciseWithImages));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.SpotTheDifferencesExercise));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WordBuilder:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.BuildingListening));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.BuildingReading));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ExerciseWithImagesDiscovery:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.IlluDiscoveryListening));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.IlluDiscoveryReading));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ListInformative:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.InformativeList));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.InstructionsDiscovery:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.InstructionsDiscoveryReading));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Lesson:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.Dialog));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.SpokenApproach:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseConcentratedStoryReading));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GraphicalContextActivity:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.PointingToPicture));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.InteractiveGram:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseGrammaticalTransformation));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PhoneticGraphicalContext:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseSelectWritingPhoneticContext));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.CaseDifference:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.LetterCase));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PronuncationPhonetics:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.PronunciationDrill));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.IlluHCEMMImageDiscovery:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.OralProductionHCEMM));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.WeritneGraphicalContext:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ExerciseSelectedWording));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.ApproachDialog:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ChatBox));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PronuncationTixiMSL:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.TixiMSL));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PronucationTixiMSF:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.TixiMSF));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.DiscoveryActivityModule9:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.ModuleEnding));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Game:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.TMMGame));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Exercise:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.TMMExercise));
                    break;
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.DiscoveryActivity:
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.Matching));
                    links.Add(GetActivityLink(activityId, subActivityItemId, ActivityType.MatchingMultipleSentences));
                    break;
                // These types are accepted explicitly but produce no link; grammar links are built
                // by the caller or by AddGrammarLink instead.
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.TimelineCourseModuleStart:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.LinkBibliography:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarInformative:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Glossary:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GlossaryDeaf:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GlossaryDeafTopic:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.InformativeText:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.DemoActivity:
                case Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Reconnaissance:
                    break;
            }
        }

        /// <summary>
        /// Builds a single link whose target id is the activity id followed directly by the type's
        /// decimal value, with no padding. A negative sub-item id is not recorded.
        /// </summary>
        internal static __Link GetActivityLink(string activityId, int subActivityItemId, ActivityType activityType)
        {
            var link = new __Link();
            // Plain string concatenation: if the type value were 42, an id "A" would become "A42",
            // so the id length depends on how many digits the value has.
            link.ActivityId = new SelvivikId(activityId + ((int)activityType));
            if (subActivityItemId >= 0)
            {
                link.SubActivityIndexes.Add(subActivityItemId);
            }
            link.ActivityType = activityType;
            return link;
        }

        /// <summary>
        /// Appends a primary grammar link whose target is activityId followed by the GrammarLink
        /// value. Section and title are looked up under the first 20 characters of that target,
        /// which is the bare id when activityId itself has 20 characters; a shorter target makes
        /// Substring throw.
        /// </summary>
        protected static void AddGrammarLink(Collection<__Link> links, string activityId, int subActivityItemId, Collection<string> translationLanguages)
        {
            __Link grammarLink = new __Link();
            grammarLink.ActivityType = ActivityType.GrammarLink;
            grammarLink.LevelOfLink = Selvivik.TellMeMore.BusinessData.Content.Global.LinkLevel.PrimaryLink;
            grammarLink.ActivityId = new SelvivikId(activityId + ((int)ActivityType.GrammarLink));
            if (subActivityItemId >= 0)
            {
                grammarLink.AdditionalLinkData = new __GrammarLinkSubPoints();
                ((__GrammarLinkSubPoints)grammarLink.AdditionalLinkData).SubPointList.Add(subActivityItemId);
            }
            grammarLink.ExtraData = GetGrammarLinkSection(new SelvivikId(grammarLink.ActivityId.ToString().Substring(0, 20)));
            grammarLink.Title = GetGrammarLinkTitle(translationLanguages, new SelvivikId(grammarLink.ActivityId.ToString().Substring(0, 20)));
            links.Add(grammarLink);
        }

        /// <summary>
        /// Returns the grammar point's title in the first listed language that has one, or an empty
        /// string. Any failure, including the exceptions wrapped by the inner block, is caught by
        /// the outer clauses, so this method never throws.
        /// </summary>
        public static string GetGrammarLinkTitle(Collection<string> translationLanguages, SelvivikId grammarPointId)
        {
            try
            {
                // get the grammar title
                Hashtable titles;
                // The inner block converts loader errors into module exceptions, but the outer
                // catch-all catches these as well, so they only leave the method as an empty
                // title.
                try
                {
                    var content = GrammarAccess.GetGrammarPoint(grammarPointId);
                    titles = content.Titles;
                }
                catch (CacheException ex)
                {
                    throw new ContentAccessException("Error while accessing the grammar cache.", ex);
                }
                catch (ContentDeserializationException ex)
                {
                    throw new ContentReadingException("Error during the deserialization of the binary file", ex);
                }
                catch (Exception ex)
                {
                    throw new ContentReadingException("Error while accessing the grammar", ex);
                }
                // messy, but that's the way it is...
                foreach (string language in translationLanguages)
                {
                    // First match in the caller's language order wins; a null titles table throws
                    // here and also ends as an empty string.
                    if (titles.ContainsKey(language)) return (string)titles[language];
                }
            }
            catch (ContentNotFoundException)
            {
            }
            catch (ContentDeserializationException)
            {
            }
            catch (Exception)
            {
            }
            // Reached when no language matches, when the language list is empty, or after any
            // swallowed exception.
            return string.Empty;
        }

        /// <summary>
        /// Returns the grammar point's section as the int value of GrammarSection. Every lookup
        /// failure is swallowed, so the section then stays Vocabulary.
        /// </summary>
        protected static int GetGrammarLinkSection(SelvivikId grammarPointId)
        {
            GrammarSection grammarSection = GrammarSection.Vocabulary;
            GrammarSectionType grammarSectionType = GrammarSectionType.Vocabulary;

            try
            {
                // messy, but that's the way it is...
                try
                {
                    var grammarPoint = GrammarAccess.GetGrammarPoint(grammarPointId);
                    grammarSectionType = grammarPoint.Section;
                }
                catch (CacheException ex)
                {
                    throw new ContentAccessException("Error while accessing the grammar cache.", ex);
                }
                catch (ContentDeserializationException ex)
                {
                    throw new ContentReadingException("Error during the deserialization of the binary file", ex);
                }
                catch (Exception ex)
                {
                    throw new ContentReadingException("Error while accessing the grammar", ex);
                }
            }
            catch (ContentNotFoundException)
            {
            }
            catch (ContentDeserializationException)
            {
            }
            catch (Exception)
            {
            }

            // Each content section type maps to the GrammarSection of the same name; the mapping
            // is by case, not by numeric value, so the two enums may number their members
            // differently.
            switch (grammarSectionType)
            {
                case GrammarSectionType.WordGrammar:
                    grammarSection = GrammarSection.WordGrammar;
                    break;
                case GrammarSectionType.FamilyGrammar:
                    grammarSection = GrammarSection.FamilyGrammar;
                    break;
                case GrammarSectionType.PhraseGrammar:
                    grammarSection = GrammarSection.PhraseGrammar;
                    break;
                case GrammarSectionType.Vocabulary:
                    grammarSection = GrammarSection.Vocabulary;
                    break;
                case GrammarSectionType.MultimediaAndsSource:
                    grammarSection = GrammarSection.MultimediaAndsSource;
                    break;
                case GrammarSectionType.StudyMaterialandOverview:
                    grammarSection = GrammarSection.StudyMaterialandOverview;
                    break;
                case GrammarSectionType.SentenceGrammar:
                    grammarSection = GrammarSection.SentenceGrammar;
                    break;
                case GrammarSectionType.Discourse:
                    grammarSection = GrammarSection.Discourse;
                    break;
                case GrammarSectionType.Writing:
                    grammarSection = GrammarSection.Writing;
                    break;
                case GrammarSectionType.Culture:
                    grammarSection = GrammarSection.Culture;
                    break;
                // Any section type without a case falls back to Vocabulary, the same value used
                // when the lookup fails.
                default :  grammarSection = GrammarSection.Vocabulary;
                    break;
            }

            return (int)grammarSection;
        }

        #endregion

        #region chapter - utilities

        /// <summary>
        /// remove every accent in the given string
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string RemoveAccents(string s)
        {
            // For correct writing, decompose this text
            string decomposedText = s.Normalize(NormalizationForm.FormD);

            // FormD splits a precomposed letter into its base letter plus combining marks, so "é"
            // becomes "e" followed by a combining acute accent, which the loop then drops. A null
            // input throws at Normalize.
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < decomposedText.Length; i++)
            {
                char decomposedChar = decomposedText[i];

                // Only non-spacing marks are removed; letters with no canonical decomposition,
                // such as "ø", pass through unchanged, and the result is not recomposed.
                if (CharUnicodeInfo.GetUnicodeCategory(decomposedChar) != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(decomposedChar);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// get the string corresponding to the lan id in the given language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string GetLanString(string lanId, string lang)
        {
            // An empty or null id short-circuits to an empty string without calling the string
            // table.
            if (string.IsNullOrEmpty(lanId)) return string.Empty;
            return Strings.Instance.GetString(lanId, lang);
        }

        /// <summary>
        /// get the string corresponding to the lan id in the given language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="translationLanguages"></param>
        /// <returns></returns>
        public static string GetLanString(string lanId, Collection<string> translationLanguages)
        {
            if (string.IsNullOrEmpty(lanId)) return string.Empty;
            // Only the first language in the list is used; there is no fallback to the next one,
            // and an empty list gives an empty string.
            if (translationLanguages.Count > 0)
                return Strings.Instance.GetString(lanId, translationLanguages[0]);
            return string.Empty;
        }

        /// <summary>
        /// get the string corresponding to the lan id in the given language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string GetLanString(int lanId, string lang)
        {
            // Unlike the string-id overload, there is no guard here; the id and language go
            // straight to the string table.
            return Strings.Instance.GetString(lanId, lang);
        }

        /// <summary>
        /// get the string corresponding to the lan id in the given language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="translationLanguages"></param>
        /// <returns></returns>
        public static string GetLanString(int lanId, Collection<string> translationLanguages)
        {
            // Same first-language-only rule as the string-id overload, but with no check on the
            // id.
            if (translationLanguages.Count > 0)
                return Strings.Instance.GetString(lanId, translationLanguages[0]);
            return string.Empty;
        }

        #endregion
    }
}
