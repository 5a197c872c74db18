/*
 * Turns glossary content into business objects for the Glossary activity. The constructor fixes
 * the activity id, the translation languages and a sentence id, and these fields are all the state
 * the methods share. Each working method takes the first two characters of the activity id as a
 * discipline id, gets the glossary activity id through ContentReaderFactory and Core, and then
 * reads neutral forms from GlossaryAccess, indexed by letter and sometimes by level. Lists
 * filtered by family and letter are cached under a key that the alphabet availability check also
 * reads. Most methods wrap any failure in a ContentMappingException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;

using Selvivik.Types;

using NeutralForm = Selvivik.EditorialContent.Exploitation.GlossaryClasses.NeutralForm;

namespace Selvivik.TellMeMore.ContentAccess.Activities {
    /// <summary>
    /// Class for the Glossary activity
    /// </summary>
    internal sealed class Glossary : IGlossary, IActivityReader, ISubActivityReaderById, IContextualFormReader {
        #region Fields
        /// <summary>
        /// Activity identifier
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Collection of languages
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Contextual form identifier
        /// </summary>
        private SelvivikId _sentenceId;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Glossary"/> class.
        /// </summary>
        /// <param name="activityId">Activity identifier</param>
        /// <param name="translationLanguages">List of the languages in which the neutral form must be translated</param>
        /// <param name="sentenceId">Contextual form identifier</param>
        internal Glossary(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId) {
            //Remove the last character for setting the general ActivityId
            //(for keeping the study or practice mode)
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            // The activity id above has been cut to its first 20 characters, and Substring throws
            // ArgumentOutOfRangeException when the incoming id is shorter than that. The languages
            // collection is stored by reference, so changes the caller makes later are seen by
            // GetActivity and by the translation mapping.
            _translationLanguages = translationLanguages;
            // The contextual form reader methods parse this value as the integer id of the neutral
            // form they load. The sub-activity and activity readers do not use it.
            _sentenceId = sentenceId;
        }

        #endregion Constructor

        #region Public Functions

        // ************ IActivityReader ************

        /// <summary>
        /// Provides access to the loaded Activity.
        /// </summary>
        Activity IActivityReader.GetActivity() {
            // Builds the activity summary in three steps: language data from the discipline
            // prefix, then the letter tabs and neutral form count from the by-letter index, then
            // the semantic families for the stored translation languages.
            try {
                //Create the result class
                ActivityGlossary data = new ActivityGlossary();

                //Set specific members
                if (!SelvivikId.IsNullOrEmpty(_activityId) && _activityId.ToString().Length == 20) {
                    // Characters 0 and 1 of the activity id are the discipline id, and both the
                    // recognition language and the course culture are looked up from it.
                    data.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    data.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                } else {
                    // Both branches throw inside the try block, so the general catch below wraps
                    // these exceptions again as the inner exception of a second
                    // ContentMappingException.
                    if (SelvivikId.IsNullOrEmpty(_activityId)) {
                        throw new ContentMappingException("Empty ActivityId");
                    }
                    else {
                        throw new ContentMappingException("Invalid ActivityId: " + _activityId.ToString());
                    }
                }

                //Get the glossary activity Id
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

                //Get Neutral forms sorted by letter
                SortedNFByLetter objNeutralFormSortedByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);

                //Loop over the letters of the alphabet and add each of them to the Alphabet list 
                //(to be displayed as tabs)
                ArrayList keys = new ArrayList(objNeutralFormSortedByLetter.SortedNeutralFormByLetter.Keys);
                //Sorts the letters according to the language of the discipline
                keys.Sort(new CaseInsensitiveComparer(new CultureInfo(data.CourseLanguage)));

                // Counts the neutral forms across every letter. For example, if 'A' holds 3 ids
                // and 'B' holds 2, the tabs become "A" and "B" and i ends at 5.
                int i = 0;
                // Each ArrayList element is unboxed to char here. A key of any other type raises
                // InvalidCastException, which the first catch reports as a cast error.
                foreach (char l in keys) {
                    data.Alphabet.Add(l.ToString());
                    i += ((Collection<int>)objNeutralFormSortedByLetter.SortedNeutralFormByLetter[l]).Count;
                }

                //SubActivities = Number of neutral forms
                data.NumberOfSubActivities = i;
                // Items and sub-activities are the same count for this activity: one per neutral
                // form.
                data.NumberOfItems = data.NumberOfSubActivities;

                //Get all the semantics families
                data.Families = CommonAccess.GetSemanticFamilies(_translationLanguages);

                // The reference to the stored translation languages was handed to the family
                // lookup above, so the families follow whatever languages the constructor
                // received.
                return data;
            }
            catch (InvalidCastException ex) {
                // This specific catch has to come before the general Exception catch. In the
                // reverse order the general clause would already cover it and the compiler rejects
                // the code.
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }


        /// <summary>
        ///  This method is not used here
        /// </summary>
        /// <param name="subActivityIndex">Index of the SubActivity</param>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex) {
            // Index-based access is not supported by this reader, so every call throws no matter
            // what index it receives. Single items are loaded by id through GetSubActivityById
            // instead.
            throw new NotImplementedException("This method should not be used.");
        }


        // ************ IGlossary ************

        /// <summary>
        /// Provieds list of words from given lexical fmaily and level
        /// </summary>
        /// <param name="familyId">Lexical fmaily id</param>
        /// <param name="level">level</param>
        /// <param name="letter">letter</param>
        /// <returns>List of words from given lexical fmaily and level</returns>
        Collection<SelvivikId> IGlossary.GetWordsFilteredByLexicalFamilyAndLevel(SelvivikId familyId, LibraryLevel level, string letter) {
            Collection<SelvivikId> filteredNFList;
            string idCacheFilteredList;
            // The cache key is the first 8 characters of the activity id, the family id, the level
            // name and the letter, joined with '|', for example "<8 chars>|12|All|b". The letter
            // goes into the key exactly as passed, before uppercasing, so "b" and "B" get separate
            // cache entries even though both filter on 'B'.
            try {
                // 1 : Construct a key
                idCacheFilteredList = _activityId.ToString().Substring(0, 8) + "|" + familyId.ToString() + "|" + level.ToString() + "|" + letter;
                // 2 :  Ask the cache
                filteredNFList = Cache.Manager.Content.Glossary.GetFilteredNFList(idCacheFilteredList);
                // Only null counts as a miss. A cached empty list is returned as it is, so a
                // letter with no matches is not computed again.
                if (filteredNFList != null) return filteredNFList;
                // 3 :  The queried content wasn't found in the cache
                filteredNFList = new Collection<SelvivikId>();

                //Access to the Glossary content needed
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

                SortedNFByLetter objNeutralFormSortedByLetter;
                // LibraryLevel.All uses the full by-letter index. Any other level picks an entry
                // from the by-level index using the enum's integer value. If that entry is not a
                // SortedNFByLetter, the cast raises InvalidCastException and the first catch
                // reports it.
                if (level == LibraryLevel.All) {
                    objNeutralFormSortedByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);
                }
                else {
                    objNeutralFormSortedByLetter = (SortedNFByLetter)GlossaryAccess.GetGlossaryNeutralFormSortedByLevel(glossaryActivityId).SortedNeutralFormByLevel[(int)level];
                }

                //Ensure we have gotten something before trying to fill the filteredNFList
                char[] uppercaseLetters = letter.ToUpperInvariant().ToCharArray();
                int intFamilyId = 0;
                // Only the first character of the letter counts, so "ab" filters on 'A'. A null
                // letter already fails at ToUpperInvariant with NullReferenceException, which the
                // general catch wraps.
                if (uppercaseLetters.Length == 0) throw new ContentMappingException("The asked letter is invalid: " + letter);
                // A family id that does not parse as an integer is passed on as -1. The meaning of
                // -1 is left to CommonAccess.IsMemberOfFamily.
                if (!Int32.TryParse(familyId.ToString(), out intFamilyId)) {
                    intFamilyId = -1;
                }
                // If the letter is missing from the index, the list stays empty but is still
                // stored in the cache below.
                if (objNeutralFormSortedByLetter.SortedNeutralFormByLetter.ContainsKey(uppercaseLetters[0])) {
                    //Get NF
                    foreach (Int32 nfId in (Collection<int>)objNeutralFormSortedByLetter.SortedNeutralFormByLetter[uppercaseLetters[0]]) {
                        NeutralForm nf = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, nfId);
                        // A neutral form belongs in the result if any one of its semantic families
                        // is a member of the requested family.
                        foreach (int semanticFamily in nf.IdSemanticFamilies) {
                            if (CommonAccess.IsMemberOfFamily(semanticFamily, intFamilyId)) {
                                filteredNFList.Add(new SelvivikId(nfId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                                // Stopping at the first matching family adds each neutral form at
                                // most once, even when several of its families match.
                                break;
                            }
                        }
                    }
                }

                // 4 :  Store the result in the cache
                Cache.Manager.Content.Glossary.AddFilteredNFList(idCacheFilteredList, filteredNFList);

                //Return the filtered Collection
                return filteredNFList;
            }
            catch (InvalidCastException ex) {
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>
        /// Gets words starting with a prefix
        /// </summary>
        /// <param name="searchPattern">prefix</param>
        /// <param name="prefixes">List of accepted prefixes</param>
        /// <returns>words starting with a prefix</returns>
        Collection<SelvivikId> IGlossary.FindWordsStartingWith(string searchPattern, Collection<string> prefixes) {
            try {
                // Works without the cache, so every call reads the index and the neutral forms
                // again.
                Collection<SelvivikId> filteredNFList = new Collection<SelvivikId>();

                //Access to the Glossary content needed
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

                //Get Neutral forms sorted by letter
                SortedNFByLetter objNeutralFormSortedByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);

                Collection<char> keys = new Collection<char>();
                // With an empty or null pattern, every letter of the index is searched in the
                // culture's sort order. Otherwise only the bucket of the pattern's first character
                // is searched, after that character is passed through Core.RemoveAccents and
                // uppercased.
                if (string.IsNullOrEmpty(searchPattern)) {
                    //Loop over the letters of the alphabet and add each of them to the Alphabet list 
                    //(to be displayed as tabs)
                    objNeutralFormSortedByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);

                    ArrayList array_keys = new ArrayList(objNeutralFormSortedByLetter.SortedNeutralFormByLetter.Keys);
                    //Sorts the letters according to the language of the discipline
                    array_keys.Sort(new CaseInsensitiveComparer(new CultureInfo(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)))));
                    foreach (char k in array_keys) {
                        keys.Add(k);
                    }
                }
                else {
                    // If RemoveAccents returns an empty string, ToCharArray(0, 1) throws
                    // ArgumentOutOfRangeException, which the general catch wraps.
                    keys.Add(Core.RemoveAccents(searchPattern.Substring(0, 1)).ToUpperInvariant().ToCharArray(0, 1)[0]);
                }

                // A letter key that is not in the index is skipped quietly, so a pattern whose
                // first character has no bucket returns an empty list.
                foreach (char letter in keys) {
                    if (objNeutralFormSortedByLetter.SortedNeutralFormByLetter.ContainsKey(letter)) {
                        foreach (Int32 nfId in (Collection<int>)objNeutralFormSortedByLetter.SortedNeutralFormByLetter[letter]) {
                            NeutralForm nf = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, nfId);
                            // Each prefix is tried on its own with no break after a match, so a
                            // form matched by two prefixes is added twice. An empty prefixes
                            // collection returns nothing.
                            foreach (string prefix in prefixes) {
                                // Both sides are stripped of accents, and the comparison is
                                // ordinal and ignores case. With an empty pattern and a prefix of
                                // "", StartsWith("") is true for every writing, so every neutral
                                // form is returned.
                                if (Core.RemoveAccents(nf.Writing).StartsWith(Core.RemoveAccents(prefix + searchPattern), StringComparison.OrdinalIgnoreCase)) {
                                    filteredNFList.Add(new SelvivikId(nfId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                                }
                            }
                        }
                    }
                }

                //Return the filtered Collection
                return filteredNFList;
            }
            catch (InvalidCastException ex) {
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }


        /// <summary>
        /// Gets alphabet aailability
        /// </summary>
        /// <param name="familyId">Lexical fmaily id</param>
        /// <param name="level">Level</param>
        /// <returns>Alphabet aailability</returns>
        Collection<LetterAvailability> IGlossary.GetAlphabetAvailability(SelvivikId familyId, LibraryLevel level) {
            try {
                // Returns one entry for each letter of the chosen level's index, in the culture's
                // sort order, flagged true when at least one neutral form under it belongs to the
                // family.
                Collection<LetterAvailability> alphabetAvailability = new Collection<LetterAvailability>();

                //Access to the Glossary content needed
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

                //Get Neutral forms sorted by letter
                SortedNFByLetter objNeutralFormSortedByLetter;
                if (level == LibraryLevel.All) {
                    objNeutralFormSortedByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);
                }
                else {
                    objNeutralFormSortedByLetter = (SortedNFByLetter)GlossaryAccess.GetGlossaryNeutralFormSortedByLevel(glossaryActivityId).SortedNeutralFormByLevel[(int)level];
                }

                //Loop over the letters of the alphabet and add each of them to the Alphabet list 
                //(to be displayed as tabs)
                ArrayList keys = new ArrayList(objNeutralFormSortedByLetter.SortedNeutralFormByLetter.Keys);
                //Sorts the letters according to the language of the discipline
                keys.Sort(new CaseInsensitiveComparer(new CultureInfo(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)))));

                // The key below has the same format as the one in
                // GetWordsFilteredByLexicalFamilyAndLevel, with the index's own char as the
                // letter. A list cached there for that exact letter therefore decides the result
                // here.
                foreach (char l in keys) {
                    bool isAvailable = false;

                    // 1 : Construct a key
                    string idCacheFilteredList = _activityId.ToString().Substring(0, 8) + "|" + familyId.ToString() + "|" + level.ToString() + "|" + l;

                    // 2 :  Ask the cache
                    Collection<SelvivikId> filteredNFList = Cache.Manager.Content.Glossary.GetFilteredNFList(idCacheFilteredList);

                    // A cached list counts as available when it is non-empty. A cached empty list
                    // makes the letter unavailable without reading any neutral form.
                    if (filteredNFList != null) {
                        if (filteredNFList.Count > 0) isAvailable = true;
                    }
                    else {
                        // On a cache miss the check is computed directly, and its result is not
                        // written back to the cache. A non-numeric family id becomes -1, just as
                        // in the filtered word list.
                        int intFamilyId = 0;
                        if (!Int32.TryParse(familyId.ToString(), out intFamilyId)) {
                            intFamilyId = -1;
                        }

                        // This is the same family membership test as the filtered word list, but
                        // it only looks for a first match.
                        if (objNeutralFormSortedByLetter.SortedNeutralFormByLetter.ContainsKey(l)) {
                            //Get NF
                            foreach (Int32 nfId in (Collection<int>)objNeutralFormSortedByLetter.SortedNeutralFormByLetter[l]) {
                                NeutralForm nf = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, nfId);
                                foreach (int semanticFamily in nf.IdSemanticFamilies) {
                                    if (CommonAccess.IsMemberOfFamily(semanticFamily, intFamilyId)) {
                                        // One matching family is enough to show the letter. The
                                        // inner break leaves the family loop, and the check below
                                        // then leaves the neutral form loop.
                                        isAvailable = true;
                                        break;
                                    }
                                }
                                if (isAvailable) {
                                    break;
                                }
                            }
                        }

                    }
                    // The letter is written with the invariant culture so that the tab text does
                    // not depend on the current thread culture.
                    alphabetAvailability.Add(new LetterAvailability(l.ToString(System.Globalization.CultureInfo.InvariantCulture), isAvailable));
                }

                return alphabetAvailability;
            }
            catch (InvalidCastException ex) {
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }

        // ************ ISubActivityReaderById ************

        /// <summary>
        /// Provides access to a loaded SubActivity according to its identifier.
        /// </summary>
        /// <param name="subActivityId">Identifier of the subActivity, from application level</param>
        SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId) {
            // Loads one neutral form by its integer id and maps its writing, sound, translations
            // and comments onto a glossary sub-activity.
            try {
                //Get neutral form id
                int neutralFormId = 0;
                // The sub-activity id must be the neutral form id written as an integer, because a
                // non-numeric id cannot be looked up. The ContentMappingException thrown here is
                // wrapped again by the general catch.
                if (!Int32.TryParse(subActivityId.ToString(), out neutralFormId)) {
                    throw new ContentMappingException("Invalid neutral form id in Glossary mapping.");
                }

                //Create result class
                SubActivityGlossary data = new SubActivityGlossary();

                //Access to the various element needed
                data.ActivityId = _activityId;
                //Create SentenceId
                int sentenceFileType = 33;
                // The sentence id has the form activity id, "_33_", neutral form id. For example,
                // id 57 gives "<activityId>_33_57".
                data.SentenceId = new SelvivikId(_activityId + "_" + sentenceFileType + "_" + neutralFormId);
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));
                NeutralForm objNeutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId);
                TranslationDictionary objTranslation = GlossaryAccess.GetGlossaryTranslation(glossaryActivityId, neutralFormId);

                // Forms loaded by id have no position in a list of sub-activities, so the index is
                // -1.
                data.Index = -1;

                // A sound id of 0 or less means no audio: Sound keeps its default values and
                // neither its type nor its reference is set.
                if (objNeutralForm.IdSound > 0) {
                    data.Sound.MediumType = Types.MediumType.StaticType;
                    data.Sound.Reference = Core.GetMediumIdForPresentation(_activityId, objNeutralForm.IdSound, EditorialContent.Exploitation.Enumerations.ActivityType.Glossary, EditorialContent.Exploitation.Enumerations.MediumType.Audio);
                }

                data.NeutralForm = objNeutralForm.Writing;
                
                // If no translation exists for this form, Translations keeps whatever value the
                // new SubActivityGlossary gave it.
                if (objTranslation != null) {
                    data.Translations = Core.GetTranslationsForGlossary(_translationLanguages, objTranslation);
                }

                //Iterate over comments
                foreach (EditorialContent.Exploitation.Enumerations.CommentType type in objNeutralForm.Comments.Keys) {
                    switch (type) {
                        case EditorialContent.Exploitation.Enumerations.CommentType.UserMessage:
                            data.Comments.Add(CommentType.UserMessage, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Comment:
                            data.Comments.Add(CommentType.Comment, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.QuizTip:
                            data.Comments.Add(CommentType.QuizTip, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Reference:
                            data.Comments.Add(CommentType.Reference, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Small:
                            data.Comments.Add(CommentType.Small, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Translation:
                            data.Comments.Add(CommentType.Translation, (string)objNeutralForm.Comments[type]);
                            break;
                    }
                }

                return data;
            }
            catch (InvalidCastException ex) {
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }

        // ************ IContextualFormReader ************

        /// <summary>
        /// Provides access to the positions of the Contextual Forms in the current SubActivity.
        /// </summary>
        /// <returns>List of contextual forms</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms() {
            // Returns exactly one position, covering the whole writing of the neutral form whose
            // id was given as the sentence id at construction.
            try {
                Collection<ContextualFormPosition> result = new Collection<ContextualFormPosition>();
                //Get neutral form id
                int neutralFormId = 0;
                // The neutral form id comes from the stored sentence id, not from any argument, so
                // a non-numeric sentence id makes every contextual form call fail.
                if (!Int32.TryParse(_sentenceId.ToString(), out neutralFormId)) {
                    throw new ContentMappingException("Invalid neutral form id in Glossary mapping.");
                }

                //Access to the various element needed
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));
                NeutralForm objNeutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId);

                ContextualFormPosition contextualFormPosition = new ContextualFormPosition();

                // The span is inclusive at both ends. The writing "house" gives BeginIndex 0 and
                // EndIndex 4, and an empty writing gives EndIndex -1.
                contextualFormPosition.BeginIndex = 0;
                contextualFormPosition.EndIndex = objNeutralForm.Writing.Length - 1;
                // The form id is always "0", since the single form stands for the whole neutral
                // form.
                contextualFormPosition.FormId = new SelvivikId("0");

                result.Add(contextualFormPosition);

                return result;
            }
            catch (InvalidCastException ex) {
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes", ex);
            }
        }


        /// <summary>
        /// Provides access to a specific glossarized Contextual Formaccording to its identifier.
        /// </summary>
        /// <param name="formId">Identifier of the glossarized Contextual Form</param>
        /// <returns>One glossarized contextual form</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId) {
            // Builds the glossarized form for the neutral form named by the stored sentence id.
            // The formId argument only appears in the word pronunciation id and in error messages.
            try {
                GlossarizedContextualForm data = new GlossarizedContextualForm();

                //Get neutral form id
                int neutralFormId = 0;
                // The check parses _sentenceId, but the message shows formId, so the id that
                // failed to parse may not be the one in the message.
                if (!Int32.TryParse(_sentenceId.ToString(), out neutralFormId)) {
                    throw new ContentMappingException("Invalid neutral form id (" + formId.ToString() + ") in Glossary mapping.");
                }

                //Access to the various element needed
                SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));
                NeutralForm objNeutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId);
                TranslationDictionary objTranslation = GlossaryAccess.GetGlossaryTranslation(glossaryActivityId, neutralFormId);

                data.Transcriptions.Add(TranscriptionType.Textual, objNeutralForm.Writing);
                // Unlike GetSubActivityById, the audio type is set to static even when there is no
                // sound. Only the reference depends on IdSound being greater than 0.
                data.Audio.MediumType = Types.MediumType.StaticType;
                if (objNeutralForm.IdSound > 0) {
                    data.Audio.Reference = Core.GetMediumIdForPresentation(_activityId, objNeutralForm.IdSound, EditorialContent.Exploitation.Enumerations.ActivityType.Glossary, EditorialContent.Exploitation.Enumerations.MediumType.Audio);
                }
                if (objTranslation != null) {
                    data.NeutralForm.Translations = Core.GetTranslationsForGlossary(_translationLanguages, objTranslation);
                }

                data.NeutralForm.Transcriptions.Add(TranscriptionType.Textual, objNeutralForm.Writing);
                // The conjugation id is the first 8 characters of the activity id, then "0000",
                // then the form id padded to 8 digits, then the integer 36 appended as text. Id 57
                // gives "<8 chars>" + "000000000057" + "36", that is "<8 chars>00000000005736".
                data.NeutralForm.ConjugationId = new SelvivikId(_activityId.ToString().Substring(0, 8) + string.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", neutralFormId) + 36);

                int wordPronunciationType = 33;
                // Gives the activity id, "_33_", the sentence id, "%" and the form id, for example
                // "<activityId>_33_57%0" for sentence 57 and form "0".
                data.WordPronunciationId = new SelvivikId(_activityId + "_" + wordPronunciationType + "_" + _sentenceId.ToString() + "%" + formId.ToString());

                string culture = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                //Get the conjugation criterias
                data.NeutralForm.CanBeConjugated = Core.FillInGrammaticalCategories(data.NeutralForm.GrammaticalCategories, objNeutralForm.IdGrammarCategories, culture, _activityId, objNeutralForm.Writing, objNeutralForm.Comments);

                // The id is built first and then cleared when the form cannot be conjugated, so
                // callers only see a non-empty ConjugationId for forms that can be conjugated.
                if (!data.NeutralForm.CanBeConjugated) {
                    data.NeutralForm.ConjugationId = SelvivikId.Empty;
                }

                //Iterate over comments
                foreach (EditorialContent.Exploitation.Enumerations.CommentType type in objNeutralForm.Comments.Keys) {
                    // The same six comment types as in GetSubActivityById are copied, this time
                    // onto the neutral form of the result. Other types are skipped.
                    switch (type) {
                        case EditorialContent.Exploitation.Enumerations.CommentType.UserMessage:
                            data.NeutralForm.Comments.Add(CommentType.UserMessage, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Comment:
                            data.NeutralForm.Comments.Add(CommentType.Comment, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.QuizTip:
                            data.NeutralForm.Comments.Add(CommentType.QuizTip, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Reference:
                            data.NeutralForm.Comments.Add(CommentType.Reference, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Small:
                            data.NeutralForm.Comments.Add(CommentType.Small, (string)objNeutralForm.Comments[type]);
                            break;
                        case EditorialContent.Exploitation.Enumerations.CommentType.Translation:
                            data.NeutralForm.Comments.Add(CommentType.Translation, (string)objNeutralForm.Comments[type]);
                            break;
                    }
                }

                return data;
            }
            catch (InvalidCastException ex) {
                // Both catches add the formId to the message, since this is the only reader method
                // that takes a form id.
                throw new ContentMappingException(@"Cast error while mapping the content to the business classes (formId=" + formId + ")", ex);
            }
            catch (Exception ex) {
                throw new ContentMappingException(@"Error while mapping the content to the business classes (formId=" + formId + ")", ex);
            }
        }


        /// <summary>
        /// Gets the glossary link for given form
        /// </summary>
        /// <param name="formId">Id for the form</param>
        /// <returns> glossary link for given form</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId) {
            // Copies only the sound id of the neutral form named by the stored sentence id. There
            // is no try block here, so a failed read reaches the caller as its own exception type.
            GlossaryLink glossaryLink = new GlossaryLink();

            int neutralFormId = 0;
            // A sentence id that does not parse as an integer throws a ContentMappingException
            // directly, without the wrapping that the other reader methods apply.
            if (!Int32.TryParse(_sentenceId.ToString(), out neutralFormId)) {
                throw new ContentMappingException("Invalid neutral form id in Glossary mapping.");
            }

            //Access to the various element needed
            SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));
            NeutralForm objNeutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId);

            // The sound id is copied as stored, including values of 0 or less. The other readers
            // treat those values as no sound.
            glossaryLink.IdSound = objNeutralForm.IdSound;

            return glossaryLink;
        }

        #endregion
    }
}
