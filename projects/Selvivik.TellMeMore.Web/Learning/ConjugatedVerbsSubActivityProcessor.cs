using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Implements the development of the logic for the conjugated verb subactivity.
    /// </summary>
    [Serializable]
    public class ConjugatedVerbsSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Constants

         /// <summary>
        /// Name of the callback that changes the level
        /// </summary>
        private const String LEVEL_CHANGED_EVENT_NAME = "LevelChangedEvent";

        /// <summary>
        /// Name of the callback that changes the verb
        /// </summary>
        private const String VERB_CHANGED_EVENT_NAME = "VerbChangedEvent";

        /// <summary>
        /// Name of the callback raised by the search button
        /// </summary>
        private const String SEARCH_BUTTON_CLICK_EVENT_NAME = "SearchButtonClickEvent";

        private struct CssClassName
        {           
            #region ConjugationTextType Colors

            /// <summary>
            /// Style to be applied in conjugation when the Conjugation text type is ConjugatedVerb
            /// </summary>
            public const String ConjugatedVerb = "conjugatedVerb";
            
            /// <summary>
            /// Style to be applied in conjugation when the Conjugation text type is ConjugatedVerbOther
            /// </summary>
            public const String ConjugatedVerbOther = "conjugatedVerbOther";

            #endregion
        }

        /// <summary>
        /// Name of the json property for conjugations
        /// </summary>
        private const string JsonConjugationsPropertyName="conjugations";
        /// <summary>
        /// Name of the json property for verbs
        /// </summary>
        private const string JsonVerbsPropertyName="verbs";

        /// <summary>
        /// Name of the json property for verb ids
        /// </summary>
        private const string JsonVerbIdsPropertyName = "verbIds";
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the discipline identifier.
        /// </summary>
        public SelvivikId DisciplineId { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        public SelvivikId UserId { get; set; }

        /// <summary>
        ///  Gets or sets the library track identifier.
        /// </summary>
        public SelvivikId TrackId { get; set; }

        /// <summary>
        /// Gets or sets a collection of Conjugation moods
        /// </summary>
        public Collection<ConjugationMood> Moods { get; set; }

        /// <summary>
        /// Gets or sets a conjugated verb
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// Gets or sets a collection of verbs
        /// </summary>
        public Collection<Verb> Verbs { get; set; }

        /// <summary>
        /// Gets or sets the verbs number to be automatically displayed on the exam
        /// </summary>
        public int VerbsNum { get; set; }
        
        /// <summary>
        /// Gets or sets the current level
        /// </summary>
        public LibraryLevel CurrentLevel { get; set; }

        /// <summary>
        /// Gets or sets the current verb id
        /// </summary>
        public SelvivikId CurrentVerbId { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the discipline identifier of the system.
        /// </summary>
        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            // The userId argument is not used; the discipline comes only from the session's
            // Library entry.
            return new SelvivikId(UserSession.GetSession(SessionType.Library));
        }

        /// <summary>
        /// Gets the track identifier by the specific user and library.
        /// </summary>
        private SelvivikId GetTrackId(SelvivikId userId, SelvivikId disciplineId)
        {
            // Starts the conjugated-verbs navigation context first, because StartActivity needs it
            // to produce the track identifier.
            NavigationContextLibrary navigationContext = BpLibraryMode.Instance.StartConjugatedVerbs(userId, disciplineId);

            // Passes the UserId property rather than the userId argument; both hold the same value
            // when called from GetConjugatesVerbsData.
            return BpConjugatedVerbs.Instance.StartActivity(UserId, navigationContext);
        }

        /// <summary>
        /// Gets the verbs from the specific track and level.
        /// </summary>
        private Collection<Verb> GetVerbs(SelvivikId trackId)
        {
            // The returned activity data is discarded here; only the fetch itself happens.
            this.GetActivityData(trackId);

            // Always filters by Beginner, whatever CurrentLevel holds.
            return BpConjugatedVerbs.Instance.GetVerbsFilteredByLevel(trackId, LibraryLevel.Beginner);
        }

        /// <summary>
        /// Gets the activity data from the specific track id.
        /// </summary>
        /// <param name="trackId">The specific track id.</param>
        private Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content.ActivityPresentation<ActivityConjugatedVerbs> GetActivityData(SelvivikId trackId)
        {
            return BpConjugatedVerbs.Instance.GetActivityData(trackId, this.TranslationLanguage);
        }

        /// <summary>
        /// Gets the verbs filtered by the current level
        /// </summary>
        private Collection<Verb> GetVerbs()
        {
            // Uses TrackId and CurrentLevel, so both must be set before this call.
            return BpConjugatedVerbs.Instance.GetVerbsFilteredByLevel(TrackId, CurrentLevel);
        }

        private Collection<Verb> FindVerbs(String searchString)
        {
            // Searches within the current TrackId, so GetConjugatesVerbsData must run first.
            return BpConjugatedVerbs.Instance.FindVerbs(TrackId, searchString);
        }

        private ConjugatedVerb GetConjugatedVerb()
        {            
            ConjugatedVerb verb; 
            SelvivikId verbId;

            // When a verb list is loaded, the first verb is shown; Verbs[0] throws if the list is
            // empty, so callers check the count before calling.
            if (Verbs != null)
            {
                verbId = Verbs[0].Id;
            }
            else
            {
                // With no list loaded (verb-changed callback), the verb chosen on the client is
                // used.
                verbId = CurrentVerbId;
            }
            
            // Looked up through TrackingId, not TrackId.
            SubActivityConjugatedVerb subActivityData = BpConjugatedVerbs.Instance.GetSubActivityDataById(TrackingId, verbId, this.TranslationLanguage);

            verb = subActivityData.ConjugatedVerb;
           
            return verb;
        }

        private void GetConjugatesVerbsData()
        {
            // Order matters: the track identifier depends on both the user and the discipline
            // identifiers set just before it.
            UserId = new SelvivikId(UserContext.UserId);         
            DisciplineId = GetDisciplineId(UserId);
            TrackId = GetTrackId(UserId, DisciplineId);
        }

        private void GetConjugatesVerbsDataBySelectedLevel()
        {            
            GetConjugatesVerbsData();

            // Moods must be loaded before rendering, because GetConjugationMood looks titles up in
            // this collection.
            Moods = GetActivityData(TrackId).Activity.Moods;

            Verbs = GetVerbs();
        }

        private void GetConjugatesVerbsDataBySelectedVerb()
        {

            GetConjugatesVerbsData();

            // Verbs is not reloaded here, so GetConjugatedVerb falls back to CurrentVerbId only
            // while Verbs is still null.
            Moods = GetActivityData(TrackId).Activity.Moods;
        }

        private void GetConjugatesVerbsDataBySearchVerb(String searchString)
        {

            GetConjugatesVerbsData();

            Moods = GetActivityData(TrackId).Activity.Moods;

            Verbs = FindVerbs(searchString);
        }

        /// <summary>
        /// The argument must be an integer string matching a LibraryLevel value; Int32.Parse throws
        /// on null or non-numeric text, and an out-of-range number is cast without a check.
        /// </summary>
        private LibraryLevel GetLevel(String currentLevel) 
        {
            return (LibraryLevel)(Int32.Parse(currentLevel));            
        }        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// The system calls this method when a user's sub-activity
        /// answer is to be corrected.
        /// </summary>
        /// <param name="environment">
        /// Access to related user controls and objects.
        /// </param>
        /// <param name="eventArguments">
        /// The arguments related to the event that caused the call.
        /// </param>        
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, String[] eventArguments)
        {
           //Not implemented
        }

        /// <summary>
        /// The system calls this method when a sub-activity's solution is requested.
        /// </summary>
        /// <param name="environment">
        /// Access to related user controls and objects.
        /// </param>
        /// <param name="eventArguments">
        /// The arguments related to the event that caused the call.
        /// </param>        
        public override void GetSolution(SubActivityEnvironmentArgument environment, String[] eventArguments)
        {
            //Not implemented
        }

        /// <summary>
        /// Dispatches the client callback by exact, case-sensitive event name; each handler reads
        /// only eventArguments[0], so the array must not be empty. Unknown names produce no
        /// response result.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, String eventName, String[] eventArguments)
        {
            // Picks a new VerbsNum on every callback, before any handler runs.
            GetRandomNum();

            if (eventName.Equals(LEVEL_CHANGED_EVENT_NAME))
            {
                GetVerbsAndConjugationsBySelectedLevel(eventArguments[0]);
                return;
            }

            if (eventName.Equals(VERB_CHANGED_EVENT_NAME))
            {
                GetConjugationsBySelectedVerb(eventArguments[0]);
                return;
            }

            if (eventName.Equals(SEARCH_BUTTON_CLICK_EVENT_NAME))
            {
                GetConjugationsBySearchVerb(eventArguments[0]);
            }
        }

        private void GetVerbsAndConjugationsBySelectedLevel(string currentLevel)
        {
            // The level must be set before the data load, because GetVerbs filters on
            // CurrentLevel.
            CurrentLevel = GetLevel(currentLevel);

            GetConjugatesVerbsDataBySelectedLevel();

            Collection<Verb> verbs = Verbs;

            // A level with no verbs yields no conjugated verb, since GetConjugatedVerb reads Verbs[0].
            ConjugatedVerb = (verbs != null && verbs.Count != 0) ? GetConjugatedVerb() : null;

            String conjugationsHtmlCode = GetConjugationsHtmlString();

            String verbsString = GetVerbsString(verbs);
            String verbIdsString = GetVerbIdString(verbs);

            // Create a JSON response using the new Learning result type, which will create the Json String
            JsonInstanceDictionary json = new JsonInstanceDictionary();
            json.AddProperty(JsonVerbsPropertyName, verbsString);
            json.AddProperty(JsonVerbIdsPropertyName, verbIdsString);
            json.AddProperty(JsonConjugationsPropertyName, conjugationsHtmlCode);
            this.Response.Result = json;
        }
                
        private void GetConjugationsBySelectedVerb(string verbId)
        {
            CurrentVerbId = new SelvivikId(verbId);

            GetConjugatesVerbsDataBySelectedVerb();

            ConjugatedVerb = GetConjugatedVerb();

            String conjugationsHtmlCode = GetConjugationsHtmlString();

            // Create a JSON response using the new Learning result type, which will create the Json String
            JsonInstanceDictionary json = new JsonInstanceDictionary();
            json.AddProperty(JsonConjugationsPropertyName, conjugationsHtmlCode);
            this.Response.Result = json;
        }

        private void GetConjugationsBySearchVerb(string searchString)
        {            
            GetConjugatesVerbsDataBySearchVerb(searchString);
            // An empty search result keeps ConjugatedVerb unchanged, so the response still renders
            // the previously held verb, or null HTML if none.
            if ((Verbs != null) && (Verbs.Count != 0))
            {
                ConjugatedVerb = GetConjugatedVerb();
            }

             String conjugationsHtmlCode = GetConjugationsHtmlString();

             // An empty result yields null strings, not empty ones, for the verbs and verbIds
             // properties.
             String verbsString = GetVerbsString(Verbs);
             String verbIdsString = GetVerbIdString(Verbs);

             // Create a JSON response using the new Learning result type, which will create the Json String
             JsonInstanceDictionary json = new JsonInstanceDictionary();
             json.AddProperty(JsonVerbsPropertyName, verbsString);
             json.AddProperty(JsonVerbIdsPropertyName, verbIdsString);
             json.AddProperty(JsonConjugationsPropertyName, conjugationsHtmlCode);
             this.Response.Result = json;
        }

        /// <summary>
        /// Return the concatenated verbs
        /// </summary>
        private string GetVerbsString(Collection<Verb> verbs)
        {
            string conjugationHtmlCode = null;

            foreach (Verb verb in verbs)
            {
                conjugationHtmlCode = conjugationHtmlCode + verb.Text + ",";
            }

            if (!string.IsNullOrEmpty(conjugationHtmlCode))
            {
                // Drops the trailing comma added after the last item.
                conjugationHtmlCode = conjugationHtmlCode.Substring(0, conjugationHtmlCode.Length - 1);
            }

            return conjugationHtmlCode;
        }
        /// <summary>
        /// Return the concatenated verbIds
        /// </summary>
        private string GetVerbIdString(Collection<Verb> verbs)
        {
            string conjugationHtmlCode = null;

            foreach (Verb verb in verbs)
            {
                conjugationHtmlCode = conjugationHtmlCode + verb.Id.ToString() + ",";
            }

            if (!string.IsNullOrEmpty(conjugationHtmlCode))
            {
                conjugationHtmlCode = conjugationHtmlCode.Substring(0, conjugationHtmlCode.Length - 1);
            }

            return conjugationHtmlCode;
        }

        /// <summary>
        /// Returns the conjugated verb with html proper format
        /// </summary>
        private string GetConjugationsHtmlString()
        {
            // Returns null when no verb is loaded; otherwise each tense becomes a span with id
            // "moodId_tenseId", for example "2_5", holding a dt title and one dd per conjugation
            // line.
            string conjugationHtmlCode = null;


            if (ConjugatedVerb != null)
            {
                // Gets all the conjugations
                Collection<Conjugation> conjugations = ConjugatedVerb.Conjugations;

                foreach (Conjugation conjugationTense in conjugations)
                {                                    
                    // A mood missing from Moods yields an empty ConjugationMood, whose Title may
                    // be null.
                    ConjugationMood conjugationMood = GetConjugationMood(conjugationTense.Tense.MoodId);
                    ConjugationTense tense = conjugationTense.Tense;

                    string spanId = tense.MoodId.ToString(CultureInfo.InvariantCulture) + "_" + tense.TenseId.ToString(CultureInfo.InvariantCulture);
                    conjugationHtmlCode += String.Format(CultureInfo.CurrentUICulture, "<span id=\"{0}\">", spanId);
                    conjugationHtmlCode += String.Format(CultureInfo.CurrentUICulture, "<dt>{0}&gt;<span class=\"conjugatedVerb\" tenseID =\"{2}\">{1}</span></dt>", new object[] { conjugationMood.Title.Translation, tense.Title.Translation, tense.TenseId.ToString()});
                        
                    foreach (ConjugationLine conjugationLine in conjugationTense.ConjugationLines)
                    {
                        conjugationHtmlCode += "<dd>";
                        // Number of the form as counter
                        int numberForm =0;
                        foreach (ConjugationForm conjugationForm in conjugationLine.Forms)
                        {
                            // A separation between elements
                            if (numberForm >= 1)
                                conjugationHtmlCode += "/ ";

                            foreach (ConjugationElement conjugationElement in conjugationForm.Elements)
                            {
                                String cssClassToApply = GetConjugationElementStyle(conjugationElement);

                                // Regular elements get no class, so they render without a wrapping
                                // span.
                                if (!String.IsNullOrEmpty(cssClassToApply))
                                    conjugationHtmlCode += "<span class='" + cssClassToApply + "'>";

                                if (conjugationElement.IsSpaceAfter == true)
                                {
                                    // A non-breaking space keeps the space after the element when
                                    // the client renders the HTML.
                                    conjugationHtmlCode += (conjugationElement.Text + "&nbsp;");
                                }
                                else
                                {
                                    conjugationHtmlCode += conjugationElement.Text;
                                }

                                if (!String.IsNullOrEmpty(cssClassToApply))
                                    conjugationHtmlCode += "</span>";

                            }

                            // Increment the number of forms
                            numberForm++;
                        }                         
                        conjugationHtmlCode += "</dd>";
                    }
                    conjugationHtmlCode += "</span>";
                }
            }

            return conjugationHtmlCode;
        }

       /// <summary>
       /// Method GetConjugationElementStyle.
       /// This method Gets the css class that will be applied to the conjugation element.
       /// </summary>
       private String GetConjugationElementStyle(ConjugationElement element)
        {
            String className = null;

            switch (element.TextType)
            {
                case ConjugationTextType.ConjugatedVerbOther:
                    className = CssClassName.ConjugatedVerbOther;
                    break;

                case ConjugationTextType.ConjugatedVerbPronoun:
                    className = CssClassName.ConjugatedVerb;
                    break;

                case ConjugationTextType.Regular:
                default:
                    className = null;
                    break;
            }

            return className;
        }
                        
        private ConjugationMood GetConjugationMood(Int32 moodID)
        {
            // A new empty mood is returned when none matches, so callers never get null.
            ConjugationMood mood = new ConjugationMood();
            foreach (ConjugationMood m in Moods)
            {
                if (m.MoodId == moodID)
                {
                    mood = m;
                    break;
                }

            }
            return mood;
        }


        /// <summary>
        /// Gets a random number of sentences to be displayed on the exam
        /// </summary>
        private void GetRandomNum()
        {
            Random random = new Random();
            // The upper bound is exclusive, so the value ranges from 10 to 29.
            VerbsNum = random.Next(10, 30);
        }

        /// <summary>
        /// This method is called by the system periodically.
        /// Represents the control to the business layer.
        /// </summary>
        public override void Heartbeat()
        {
            // Review mode uses BpConjugatedVerbs; every other mode uses BpConjugatedVerb.
            if (PublicPageData.NavigationContext.Mode == NavigationMode.Review)
            {
                base.Heartbeat<BpConjugatedVerbs, ActivityConjugatedVerbs, SubActivityConjugatedVerb>();
            }
            else
            {
                base.Heartbeat<BpConjugatedVerb, ActivityConjugatedVerbs, SubActivityConjugatedVerb>();
            }
        }

        #endregion
    }
}
