using System.Collections.ObjectModel;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// User control conjugated verbs subactivity
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.ConjugatedVerbsSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.ConjugatedVerbsSubActivity",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.ConjugatedVerbs.ConjugatedVerbsSubActivity.js")]
    public partial class ConjugatedVerbsSubActivityControl : SubActivityControlBase<SubActivityConjugatedVerb>
    {
        #region constants

        /// <summary>
        /// Event name on level change
        /// </summary>
        private const string LEVEL_CHANGED_EVENT_NAME = "LevelChangedEvent";

        /// <summary>
        /// Event name on verb change
        /// </summary>
        private const string VERB_CHANGED_EVENT_NAME = "VerbChangedEvent";

        /// <summary>
        /// Event name on search button click
        /// </summary>
        private const string SEARCH_BUTTON_CLICK_EVENT_NAME = "SearchButtonClickEvent";
        #endregion constants

        #region Methods
        /// <summary>
        /// Get levels
        /// </summary>
        /// <returns>A collection of levels</returns>
        private Collection<string> GetLevels()
        {
            // Five localized level names in fixed order. Position i+1 corresponds to level i+1.
            return new Collection<string>() { LocalizationUtility.GetResourceString("STR_LEVEL_1"), LocalizationUtility.GetResourceString("STR_LEVEL_2"), LocalizationUtility.GetResourceString("STR_LEVEL_3"), LocalizationUtility.GetResourceString("STR_LEVEL_4"), LocalizationUtility.GetResourceString("STR_LEVEL_5") };
        }


        #endregion Methods

        #region public properties

        /// <summary>
        /// ConjugatedVerb
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// List of verbs
        /// </summary>
        public Collection<Verb> Verbs { get; set; }

        /// <summary>
        /// List of moods 
        /// </summary>
        public Collection<ConjugationMood> Moods { get; set; }

        /// <summary>
        /// Translations.
        /// </summary>
        private Collection<string> Translations { get; set; }

        /// <summary>
        /// Id of the correction button
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("conjugatedVerbsControlId")]
        public string CorrectionButtonId
        {
            get
            {
                // Exposes the client id of the verbs control to the client script under
                // conjugatedVerbsControlId.
                return this.tmmConjugatedVerbsControls.ClientID;
            }

        }

        /// <summary>
        /// Name of the event to notify level change
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("levelChangedEventName")]
        public string LevelChangedEventName
        {
            get
            {
                // These event names are sent to the client script. The server and client sides
                // must use the same strings.
                return LEVEL_CHANGED_EVENT_NAME;
            }
        }

        /// <summary>
        /// Name of the event to notify verb change
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("verbChangedEventName")]
        public string VerbChangedEventName
        {
            get
            {
                return VERB_CHANGED_EVENT_NAME;
            }
        }

        /// <summary>
        /// Name of the event thrown by the search button
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("searchButtonClickEventName")]
        public string SearchButtonClickEventName
        {
            get
            {
                return SEARCH_BUTTON_CLICK_EVENT_NAME;
            }
        }
        #endregion public properties

        #region public methods

        /// <summary>
        /// Data loading
        /// </summary>
        /// <param name="conjugatedVerb">ConjugatedVerb to be loaded</param>
        /// <param name="verbs">List of verbs to load</param>
        /// <param name="moods">List of moods to load</param>
        /// <param name="translations">List of translations to load</param>
        public void LoadData(ConjugatedVerb conjugatedVerb, 
            Collection<Verb> verbs, Collection<ConjugationMood> moods, Collection<string> translations)
        {
            // Active Verbs set
            ConjugatedVerb = conjugatedVerb;
            Verbs = verbs;
            Moods = moods;
            Translations = translations;
            // The activity base loads the controls (LoadControls, still without data) before it hands
            // the data over: the first verb, the moods and the verbs go to the conjugated verbs control here.
            tmmConjugatedVerbsControls.ConjugatedVerb = conjugatedVerb;
            foreach (var item in moods ?? new Collection<ConjugationMood>()) tmmConjugatedVerbsControls.Moods.Add(item);
            foreach (var item in verbs ?? new Collection<Verb>()) tmmConjugatedVerbsControls.Verbs.Add(item);
        }

        #endregion public methods

        #region protected methods

        /// <summary>
        /// Set properties
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Requires the owning activity to be a ConjugatedVerbsActivityControl. Otherwise the
            // cast yields null and reading Toolbar throws NullReferenceException.
            this.ToolBarControlId = (this.ActivityControl as ConjugatedVerbsActivityControl).Toolbar.ID;
        }

        /// <summary>
        /// Data loading
        /// </summary>
        public override void LoadControls()
        {
            // (sub)activity data subactivity load linked with the control conjugatedVerb
            tmmConjugatedVerbsControls.ConjugatedVerb = ConjugatedVerb;

            // Items are appended to the control's lists. A null collection leaves the
            // corresponding list unchanged.
            if (Moods != null)
            {
                foreach (var item in Moods)
                {
                    tmmConjugatedVerbsControls.Moods.Add(item);
                }
            }

            if (Verbs != null)
            {
                foreach (var item in Verbs)
                {
                    tmmConjugatedVerbsControls.Verbs.Add(item);
                }
            }

            // All visible labels come from localized resources, keyed by resource name.
            tmmConjugatedVerbsControls.DefaultInputValue = 
                LocalizationUtility.GetResourceString("STR_SEARCHED_VERB_DEFAULT_TEXT");
            tmmConjugatedVerbsControls.SearchButtonText = 
                LocalizationUtility.GetResourceString("STR_SEARCH");
            tmmConjugatedVerbsControls.LevelText = 
                LocalizationUtility.GetResourceString("STR_SELECTED_LEVEL_DEFAULT_TEXT");
            tmmConjugatedVerbsControls.SearchResultText = 
                LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER");

            tmmConjugatedVerbsControls.DefaultMoodAndTenseText =
                LocalizationUtility.GetResourceString("STR_ALL_MOODS_AND_TENSES");
            tmmConjugatedVerbsControls.DefaultTenseText =
                LocalizationUtility.GetResourceString("STR_ALL_TENSES");
            tmmConjugatedVerbsControls.DefaultLevelText =
                LocalizationUtility.GetResourceString("STR_SELECTED_LEVEL_DEFAULT_TEXT");
            
            tmmConjugatedVerbsControls.ColonText =
                LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

            // The level list is always built here, independent of the loaded data.
            Collection<string> levels = GetLevels();
            if (levels != null)
            {
                foreach (var item in levels)
                {
                    tmmConjugatedVerbsControls.Levels.Add(item);
                }
            }

            if (Translations != null)
            {
                foreach (string item in Translations)
                {
                }
            }
        }
        #endregion
    }
}
