using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// this class handles callbacks for the search methods and keyvocabulary method
    /// </summary>
    [Serializable]
    public class GlossarySubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// the constant of the advanced search event
        /// </summary>
        public const string ADVANCED_SEARCH_EVENT_NAME = "AdvancedSearchEvent";
        /// <summary>
        /// the constant of the speed search event
        /// </summary>
        public const string SPEED_SEARCH_EVENT_NAME = "SpeedSearchEvent";
        /// <summary>
        /// the constant of the letter search event
        /// </summary>
        public const string LETTER_SEARCH_EVENT_NAME = "LetterSearchEvent";
        /// <summary>
        /// the constant of the all search event
        /// </summary>
        public const string ALL_SEARCH_EVENT_NAME = "AllSearchEvent";
        /// <summary>
        /// the constant of the key vocabulary search event
        /// </summary>
        public const string KEYVOCABULARY_SEARCH_EVENT_NAME = "KeyVocabularySearchEvent";
        /// <summary>
        /// the constant of the search state
        /// </summary>
        public const string KEYVOCABULARY_STATE_NAME = "KeyVocabularyState";
        /// <summary>
        /// the constant of the number of words in json
        /// </summary>
        private const string JsonTotalWordsPropertyName = "totalWords";
        /// <summary>
        /// the constant of the letter availability in json
        /// </summary>
        private const string JsonLetterAvailabilityPropertyName = "letterAvailability";
        /// <summary>
        /// the constant of the all search canDisplayAllWords in json
        /// </summary>
        private const string JsonCanDisplayAllWordsPropertyName = "canDisplayAllWords";
        /// <summary>
        /// the constant of the comments in json
        /// </summary>
        private const string JsonCommentsPropertyName = "comments";
        /// <summary>
        /// the constant of the neutralform in json
        /// </summary>
        private const string JsonNeutralFormPropertyName = "neutralForm";
        /// <summary>
        /// the constant of the sentence identifier in json
        /// </summary>
        private const string JsonSentenceIdPropertyName = "sentenceId";
        /// <summary>
        /// the constant of the sound in json
        /// </summary>
        private const string JsonSoundPropertyName = "sound";
        /// <summary>
        /// the constant of the translations in json
        /// </summary>
        private const string JsonTranslationsPropertyName = "translations";
        /// <summary>
        /// the constant of the true or false cases informing if the user may launch the saerch on a pattern rather the only 1 caracter 
        /// </summary>
        private const string JsonCanLaunchSearchOnPatternPropertyName = "canLaunchSearchOnPattern";

        /// <summary>
        /// launch the advanced search
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventArguments"> events arguments</param>
        private void AdvancedSearch(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {            
            // The first event argument is always the activity identifier; the remaining arguments
            // depend on the navigation mode.
            SelvivikId activityId = new SelvivikId(eventArguments[0]);
            bool canDisplayAllWords = false;
            Collection<LetterAvailability> letterAvailability = null;
            int wordsCountForFamilyFilter;
            // Free mode filters by family only, so no level argument is read; every other mode
            // expects the level as the second argument.
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                canDisplayAllWords = BpFreeModeGlossary.Instance.CanDisplayAllWords(this.TrackingId, activityId);

                letterAvailability = BpFreeModeGlossary.Instance.GetAlphabetAvailabilitiesForFilter(this.TrackingId, activityId);

                wordsCountForFamilyFilter = BpFreeModeGlossary.Instance.GetWordsCountForFamilyFilter(this.TrackingId, activityId);
            }
            else
            {
                // The level arrives as the integer value of LibraryLevel in text form; a
                // non-numeric argument makes int.Parse throw, and an out-of-range number is cast
                // without any check.
                LibraryLevel level = (LibraryLevel)int.Parse(eventArguments[1]);

                canDisplayAllWords = BpGlossary.Instance.CanDisplayAllWords(this.TrackingId, activityId, level);

                letterAvailability = BpGlossary.Instance.GetAlphabetAvailabilitiesForFilter(this.TrackingId, activityId, level);

                wordsCountForFamilyFilter = BpGlossary.Instance.GetWordsCountForFamilyAndLevelFilter(this.TrackingId, activityId, level);
            }

            // The client reads these three property names, so renaming a constant changes the JSON
            // contract.
            var jsonResult = new JsonInstanceDictionary();
            jsonResult.AddProperty(JsonTotalWordsPropertyName, wordsCountForFamilyFilter);
            jsonResult.AddProperty(JsonCanDisplayAllWordsPropertyName, canDisplayAllWords);
            jsonResult.AddProperty(JsonLetterAvailabilityPropertyName, letterAvailability);

            this.Response.Result = jsonResult;
        }

        /// <summary>
        /// launch the speed search
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventArguments">events arguments</param>
        private void SpeedSearch(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {            
            // The speed search takes the raw prefix from the client and applies no mode or level
            // filter, so it searches the same way in every mode.
            string searchValueStartingWith = eventArguments[0];

            var wordsId = BpGlossary.Instance.FindWordsStartingWith(this.TrackingId, searchValueStartingWith);

            this.Response.Result = GetWords(wordsId);
        }

        /// <summary>
        /// launch the letter search
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventArguments">events arguments</param>
        private void LetterSearch(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Argument positions differ by mode: free mode sends (activity, letter), other modes
            // send (activity, level, letter), so the letter sits at index 1 or 2.
            SelvivikId activityId = new SelvivikId(eventArguments[0]); 
            string letter;
            Collection<SelvivikId> wordsId = null;
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                letter = eventArguments[1];

                wordsId = BpFreeModeGlossary.Instance.FilterWordsByFamily(this.TrackingId, activityId, letter);
            }
            else
            {
                // In non-free modes the letter is shifted to index 2 because the level takes index
                // 1.
                LibraryLevel level = (LibraryLevel)int.Parse(eventArguments[1]);

                letter = eventArguments[2];

                wordsId = BpGlossary.Instance.FilterWordsByFamilyLevelAndLetter(this.TrackingId, activityId, level, letter);
            }
           
            this.Response.Result = GetWords(wordsId);
        }

        /// <summary>
        /// launch the all search
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventArguments">events arguments</param>
        private void AllSearch(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            SelvivikId activityId = new SelvivikId(eventArguments[0]);

            Collection<SelvivikId> wordsId = null;
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                wordsId = BpFreeModeGlossary.Instance.FilterWordsByFamily(this.TrackingId, activityId);
            }
            else
            {
                // Without a level argument in a non-free mode, reading index 1 throws
                // IndexOutOfRangeException.
                LibraryLevel level = (LibraryLevel)int.Parse(eventArguments[1]);

                wordsId = BpGlossary.Instance.FilterWordsByFamilyAndLevel(this.TrackingId, activityId, level);
            }

            this.Response.Result = GetWords(wordsId); 	         
        }

        /// <summary>
        /// launch a key vocabulary search
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventArguments">events arguments</param>
        private void KeyVocabularySearch(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            Collection<SelvivikId> wordsId = null;
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                // Free mode reads the word list from the business process, while the other modes
                // read the list that the activity control stored in processor state.
                wordsId = BpFreeModeGlossary.Instance.GetListOfWords(this.TrackingId); 
            }
            else
            {
                // The state is filled by KeyVocabularyActivityControl when its sub-activity loads;
                // if nothing was stored, an empty collection yields an empty JSON array.
                wordsId = this.GetStateData<Collection<SelvivikId>>(KEYVOCABULARY_STATE_NAME, new Collection<SelvivikId>());
            }
            this.Response.Result = GetKeyVocabularyWords(wordsId);
        }

        /// <summary>
        /// get a list of words in key vocabulary mode
        /// </summary>
        /// <param name="wordsId">wds identifier</param>
        /// <returns>a list of json result</returns>
        private Collection<JsonInstanceDictionary> GetKeyVocabularyWords(Collection<SelvivikId> wordsId)
        {
            // Each word is fetched and then marked consulted in the same pass, so merely listing
            // the words records them as consulted.
            Collection<JsonInstanceDictionary> wordsJson = new Collection<JsonInstanceDictionary>();
             SubActivityGlossary word = null;
            // The index starts at -1 and is incremented before use, so the first word maps to
            // sub-activity result 0, matching the word's position in wordsId.
            int subActivityIndexKV = -1;
            foreach (var v in wordsId)
            {
                subActivityIndexKV++;
                if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
                {
                    word = BpFreeModeGlossary.Instance.GetSubActivityDataById(this.TrackingId, v, this.TranslationLanguage);
                    BpFreeModeGlossary.Instance.ConsultSubActivity(this.TrackingId, v);
                }
                else
                {
                    word = BpKeyVocabulary.Instance.GetSubActivityDataById(this.TrackingId, v, this.TranslationLanguage);
                    BpKeyVocabulary.Instance.ConsultSubActivity(this.TrackingId, v);
                }
                //the item is consulted
                this.SetSubActivityResult(subActivityIndexKV, true);

                wordsJson.Add(GetJsonWord(word));  
            }
            return wordsJson;
        }

        /// <summary>
        /// get a list of words
        /// </summary>
        /// <param name="wordsId">wds identifier</param>
        /// <returns>a list of json result</returns>
        private Collection<JsonInstanceDictionary> GetWords(Collection<SelvivikId> wordsId)
        {
            Collection<JsonInstanceDictionary> wordsJson = new Collection<JsonInstanceDictionary>();
            // Free mode fetches and consults words one at a time; other modes do both in one
            // GetAndConsultWords call, and words come back in whatever order that call returns.
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                SubActivityGlossary word = null;
                foreach (var v in wordsId)
                {
                    word = BpFreeModeGlossary.Instance.GetSubActivityDataById(this.TrackingId, v, this.TranslationLanguage);
                    BpFreeModeGlossary.Instance.ConsultSubActivity(this.TrackingId, v);
                    wordsJson.Add(this.GetJsonWord(word));
                }
            }
            else
            {
                IList<SubActivityGlossary> words = null;
                words = BpGlossary.Instance.GetAndConsultWords(this.TrackingId, wordsId, this.TranslationLanguage);
                foreach (var v in words)
                {
                    wordsJson.Add(this.GetJsonWord(v)); 
                }
            }
            return wordsJson;
        }

        /// <summary>
        /// get a word
        /// </summary>
        /// <param name="word">word data</param>
        /// <returns>the json</returns>
        private JsonInstanceDictionary GetJsonWord(SubActivityGlossary word)
        {
            JsonInstanceDictionary wordJson = new JsonInstanceDictionary();
            Dictionary<string, string> comments = new Dictionary<string, string>();
            // Comment keys are converted to strings because JSON object keys must be strings; two
            // keys with the same string form make Dictionary.Add throw ArgumentException.
            foreach (var v in word.Comments)
            {
                comments.Add(v.Key.ToString(), v.Value);
            }
            wordJson.AddProperty(JsonCommentsPropertyName, comments);
            // A temporary Sentence carries the neutral form as its IPA teaching transcription, so
            // the word renders through the same HTML path as sentences.
            Sentence s = new Sentence();
            s.Id = word.SentenceId;
            s.Transcriptions.Add(TranscriptionType.IpaTeaching, word.NeutralForm);
            string neutralForm = LearningUtility.GetSentenceHtml(s, TranslationLanguage, Response.SetLinks);
            wordJson.AddProperty(JsonNeutralFormPropertyName, neutralForm);
            wordJson.AddProperty(JsonSoundPropertyName, MediumUtility.GetMediumUrlAddress(word.Sound));
            wordJson.AddProperty(JsonTranslationsPropertyName, word.Translations);
            return wordJson;
        }       

        /// <summary>
        /// process the callback event 
        /// </summary>
        /// <param name="environment"> the environment</param>
        /// <param name="eventName">event name</param>
        /// <param name="eventArguments">event arguments</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // The base handler runs first, and the toolbar is refreshed after every event,
            // including unknown event names, which the switch ignores.
            base.OnProcessCallback(environment, eventName, eventArguments); 

            switch (eventName)
            {
                case GlossarySubActivityProcessor.ADVANCED_SEARCH_EVENT_NAME:
                    this.AdvancedSearch(environment, eventArguments);
                    break;
                case GlossarySubActivityProcessor.SPEED_SEARCH_EVENT_NAME:
                    this.SpeedSearch(environment, eventArguments);
                    break; 
                case GlossarySubActivityProcessor.ALL_SEARCH_EVENT_NAME:
                    this.AllSearch(environment, eventArguments);
                    break;
                case GlossarySubActivityProcessor.LETTER_SEARCH_EVENT_NAME:
                    this.LetterSearch(environment, eventArguments);
                    break; 
                case GlossarySubActivityProcessor.KEYVOCABULARY_SEARCH_EVENT_NAME:
                    this.KeyVocabularySearch(environment, eventArguments);
                    break;               
                default:
                    break;
            }
            // Runs after Response.Result is set, so toolbar state reflects the search that was
            // just handled.
            this.SetToolBarProperties();
        }

        /// <summary>
        /// No operation: the glossary is consulted, not corrected
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// No operation: the glossary has no solution
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// heartbeat method
        /// </summary>
        public override void Heartbeat()
        {
            // Each glossary activity type pairs with its own business-process and activity types; a type
            // not listed here sends no heartbeat.
            if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.KeyVocabulary)
            {
                Heartbeat<BpKeyVocabulary, ActivityKeyVocabulary, SubActivityGlossary>();
            }
            else if(this.PublicPageData.NavigationContext.ActivityType == ActivityType.Glossary)
            {
                Heartbeat<BpGlossary, ActivityGlossary, SubActivityGlossary>();
            }
            else if (this.PublicPageData.NavigationContext.ActivityType == ActivityType.FreeModeGlossary)
            {
                Heartbeat<BpFreeModeGlossary, ActivityGlossaryWithFamilies, SubActivityGlossary>();
            }
        }
    }
}
