using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Types;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Activity user control of "Conjugated verbs" component
    /// </summary>
    public partial class ConjugatedVerbsActivityControl
        : ActivityControl<BpConjugatedVerbs, ActivityConjugatedVerbs, SubActivityConjugatedVerb>
    {
        #region constantes definition//Attention:In the Matching sequence if no user control is associated with corresponds template
        #region Virtual path des activitys
        /// <summary>
        /// virtual path Matching scene of CR
        /// </summary>
        private const string CONTROL_VPATH_CONJUGATED_VERBS = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsActivityControl.ascx";
        /// <summary>
        /// Path of the subactivity control created inside pnlSubActivity. Note the plural "Verbs",
        /// unlike the single-verb activity.
        /// </summary>
        private const string CONTROL_VPATH_SUB_CONJUGATED_VERBS = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsSubActivityControl.ascx";
        #endregion virtual path des activitys

        /// <summary>
        /// CSS class given to the help icon next to the instructions.
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";
        #endregion constantes definition

        #region state attributes
        /// <summary>
        /// ̓ Gets the discipline ID.
        /// </summary>
        /// <returns></returns>
        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            // The discipline comes from the current discipline session value. The userId argument
            // does not take part in the lookup.
            SelvivikId disciplineId =
                new SelvivikId(UserSession.GetSession(SessionType.CurrentDisciplineSession));
            return disciplineId;
        }

        /// <summary>
        /// ̓ Gets the track id.
        /// </summary>
        /// <param name="userId">̓ The user id.</param>
        /// <param name="disciplineId">̓ The discipline id.</param>
        /// <returns></returns>
        private SelvivikId GetTrackId(SelvivikId userId, SelvivikId disciplineId)
        {
            // Library-mode navigation for conjugated verbs is started first. The activity is then
            // started on that navigation context to obtain the track id.
            NavigationContextLibrary navigationContext = BpLibraryMode.Instance.StartConjugatedVerbs(
                    userId, disciplineId);
            SelvivikId trackId = BpConjugatedVerbs.Instance.StartActivity(
                UserId, navigationContext);
            return trackId;
        }

        /// <summary>
        /// Gets the activity data.
        /// </summary>
        /// <param name="trackId">̓ The track Id.</param>
        /// <returns></returns>
        private ActivityPresentation<ActivityConjugatedVerbs> GetActivityData(SelvivikId trackId)
        {
            ActivityPresentation<ActivityConjugatedVerbs> activityData = BpConjugatedVerbs.Instance.GetActivityData(trackId,
                TranslationLanguage);

            return activityData;
        }

        /// <summary>
        /// Gets the verbs.
        /// </summary>
        /// <returns></returns>
        private Collection<Verb> GetVerbs()
        {
            // Only level 1 verbs are loaded when the page opens.
            Collection<Verb> verbs = BpConjugatedVerbs.
                Instance.GetVerbsFilteredByLevel(TrackId, LibraryLevel.Level1); ;
            return verbs;
        }
        /// <summary>
        /// Returns the Conjugated verb for a given ID
        /// </summary>
        /// <returns>Conjugated verb set</returns>
        private ConjugatedVerb GetConjugatedVerb()
        {
            ConjugatedVerb conjugatedVerb;
            // The first verb of the list is the one shown first. Verbs must be loaded and
            // non-empty, because indexing an empty collection throws ArgumentOutOfRangeException.
            SubActivityConjugatedVerb subActivity = BpConjugatedVerbs.Instance.GetSubActivityDataById(
                TrackingId, Verbs[0].Id, TranslationLanguage);
            conjugatedVerb = subActivity.ConjugatedVerb;
            return conjugatedVerb;
        }

        /// <summary>
        /// Get translations
        /// </summary>
        /// <returns>A collection of translations</returns>
        private Collection<string> GetTranslations()
        {
            // Translations of every verb are flattened into one list in verb order. A null Verbs
            // gives an empty list. There is one service call per verb, for example three calls for
            // three verbs.
            Collection<string> collection = new Collection<string>();
            if (Verbs != null)
            {
                foreach (Verb verb in Verbs)
                {
                    
                    SubActivityConjugatedVerb subActivity = BpConjugatedVerbs.Instance.GetSubActivityDataById(
                        TrackingId, verb.Id,
                        TranslationLanguage);
                    ConjugatedVerb conjugatedVerb = subActivity.ConjugatedVerb;
                    Collection<string> translations = conjugatedVerb.Translations;
                    foreach (string text in translations)
                    {
                        collection.Add(text);
                    }
                }
            }
            return collection;
        }
        #endregion state attributes

        #region properties

        #region public
        /// <summary>
        /// Gets the discipline id.
        /// </summary>
        public SelvivikId DisciplineId { get; set; }

        /// <summary>
        /// Gets the User Id.
        /// </summary>
        public SelvivikId UserId { get; set; }

        /// <summary>
        /// ̓ Gets the track id.
        /// </summary>
        /// <value>The track id.</value>
        public SelvivikId TrackId { get; set; }

        /// <summary>
        /// Moods (set of).
        /// </summary>
        public Collection<ConjugationMood> Moods
        {
            get { return GetStateValue<Collection<ConjugationMood>>("Moods", null); }
            set { SetStateValue("Moods", value); }
        }

        /// <summary>
        /// Conjugated Verb (conjugation).
        /// </summary>
        public ConjugatedVerb ConjugatedVerb
        {
            get { return GetStateValue<ConjugatedVerb>("ConjugatedVerb", null); }
            set { SetStateValue("ConjugatedVerb", value); }
        }

        /// <summary>
        /// Verb list (infinitive).
        /// </summary>
        public Collection<Verb> Verbs
        {
            get { return GetStateValue<Collection<Verb>>("Verbs", null); }
            set { SetStateValue("Verbs", value); }
        }

        /// <summary>
        /// Translations.
        /// </summary>
        private Collection<string> Translations { get; set; }

        /// <summary>
        /// Get toolbar
        /// </summary>
        public Toolbar Toolbar
        {
            get { return tmmToolbar; }
        }
        #endregion public

        #endregion properties

        #region evenements de control

        /// <summary>
        /// Help information causes a message on screen.
        /// </summary>
        /// <param name="activity">Activity</param>
        private void SetHelpInfoOnScreen(ActivityConjugatedVerbs activity)
        {
            Instruction instruction;

            instruction = activity.Instruction;

            // The short instruction text goes in the label. Tip and detailed text go to the help
            // icon below.
            this.lblInstructions.Text = instruction.SyntheticText;

            // We display the ? icon near "Instructions"
            this.screenHelper.Text = LocalizationUtility.
                GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        #endregion évènements de control

        /// <summary>
        /// activity attribute control.
        /// </summary>
        protected override void InitControlProperties()
        {
            // initialize base attoritbute
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_CONJUGATION");
            ActivityTitle = LocalizationUtility.GetResourceString("STR_CONJUGATION");

			// subactivity virtual path control
            base.SubActivityVirtualPath = CONTROL_VPATH_SUB_CONJUGATED_VERBS;
            // subactivity index
            base.CurrentSubActivityIndex = 0;
            // The control number created in one time
            base.MaxSubActivityControlNumberPerPage = 1;
            base.MaxSubActivityDataNumberPerPage = SubActivityCount;
            base.SubActivityContainer = this.pnlSubActivity;            
            // activity extender
            base.ActivityExtender = new ActivityExtender();
            // ActivityExtender to be initialized after
            ActivityExtender.ID = this.UniqueID;

            // Activity Information
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Activité données chargement finished event
        /// </summary>
        /// <param name="activityControl">Reference activity control transfer</param>
        /// <param name="e">OnActivityDataLoaded event critères</param>
        public override void OnActivityDataLoaded(
            object activityControl, 
            LoadActivityDataEventArgs<ActivityConjugatedVerbs> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            SetHelpInfoOnScreen(e.ActivityInstance);
            // The order matters: user, then discipline, then track, then moods and verbs read from
            // that track, then the first verb, which needs Verbs.
            UserId = new SelvivikId(UserContext.UserId);
            DisciplineId = GetDisciplineId(UserId);
            TrackId = GetTrackId(UserId, DisciplineId);
            Moods = GetActivityData(TrackId).Activity.Moods;   
            Verbs = GetVerbs();
            ConjugatedVerb = GetConjugatedVerb();
            Translations = GetTranslations();
        }

        /// <summary>
        /// Activity control loaded activity control (subactivity) event
        /// </summary>
        /// <param name="sender">Subactivity reference (control)</param>
        /// <param name="e">SubActivityLoaded event criteria</param>
        public override void OnSubActivityDataLoaded(object sender,
            SubActivityDataLoadedEventArgs<SubActivityConjugatedVerb> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            ConjugatedVerbsSubActivityControl subActivityControl =
                e.SubActivityControls[0] as ConjugatedVerbsSubActivityControl;

            // The single created control receives all the data gathered in OnActivityDataLoaded.
            subActivityControl.LoadData(ConjugatedVerb, Verbs, Moods, Translations);
        }
    }
}
