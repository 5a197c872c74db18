using System.Collections.ObjectModel;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.Types;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Activity user control of "Conjugated verbs" component.
    /// </summary>
    public partial class ConjugatedVerbActivityControl
        : ActivityControl<BpConjugatedVerb, ActivityConjugatedVerbs, SubActivityConjugatedVerb>
    {
        #region constantes definition
        //Attention:In the Matching sequence if no user control is associated with corresponds template
        #region Virtual path des activitys

        /// <summary>
        /// virtual path Matching scene of CR
        /// </summary>
        private const string CONTROL_VPATH_CONJUGATED_VERBS = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsActivityControl.ascx";
        /// <summary>
        /// Path of the one subactivity control created inside pnlSubActivity. InitControlProperties
        /// passes it to the base class.
        /// </summary>
        private const string CONTROL_VPATH_SUB_CONJUGATED_VERBS = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbSubActivityControl.ascx";

        #endregion virtual path des activitys
        #endregion constantes definition

        #region properties

        #region public

        /// <summary>
        /// Conjugated Verb (conjugation). 
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// Moods (set of).
        /// </summary>
        public Collection<ConjugationMood> Moods { get; set; }

        /// <summary>
        /// Verb (infinitive).
        /// </summary>
        public Verb Verb { get; set; }

        /// <summary>
        /// Touch key.
        /// </summary>
        public SelvivikId CurrentVerbId { get; set; }

        /// <summary>
        /// Verb in infinitive: now playing.
        /// </summary>
        public string CurrentVerbText { get; set; }

        #endregion public

        #endregion properties

        #region methods

        #region public method
        /// <summary>
        /// Content subactivity data loading
        /// </summary>
        /// <param name="subActivityControl">Subactivity to be loaded</param>
        /// <param name="conjugatedVerb">Conjugated verb to load</param>
        public void LoadData(ConjugatedVerbSubActivity subActivityControl, ConjugatedVerb conjugatedVerb)
        {
            // The subactivity shows the infinitive held by this activity, so the text is copied
            // from here rather than read from the conjugated verb.
            subActivityControl.ConjugatedVerb = conjugatedVerb;
            subActivityControl.CurrentVerbText = this.CurrentVerbText;
        }

        #endregion public method

        #region Private Methodes
        /// <summary>
        /// Returns the Conjugated verb for a given ID
        /// </summary>
        /// <returns>Conjugated verb set</returns>
        private ConjugatedVerb GetConjugatedVerb()
        {
            ConjugatedVerb conjugatedVerb = null;
            
            // Loads the subactivity for CurrentVerbId under the current tracking id, with
            // translations in TranslationLanguage. CurrentVerbId must already be set, which
            // OnSubActivityDataLoaded does before calling this.
            SubActivityConjugatedVerb subActivity = BpConjugatedVerbs.Instance.GetSubActivityDataById(
                TrackingId, CurrentVerbId, TranslationLanguage);
            conjugatedVerb = subActivity.ConjugatedVerb;
            return conjugatedVerb;
        }
        #endregion Private Methodes

        #region Protected methods

        /// <summary>
        /// initialization control attribute
        /// </summary>
        protected override void InitControlProperties()
        {
            // initialize base attoritbute
            base.InitControlProperties();

            // One control per page, but all subactivity data per page. The single control
            // therefore receives every subactivity item at once.
            SubActivityVirtualPath = CONTROL_VPATH_SUB_CONJUGATED_VERBS;
            MaxSubActivityControlNumberPerPage = 1;
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            SubActivityContainer = this.pnlSubActivity;
            ActivityExtender = new ActivityExtender();
        }

        #endregion Protected methods

        #region evenements de

        /// <summary>
        /// Activité données chargement finished event
        /// </summary>
        /// <param name="activityControl">Reference activity control transfer</param>
        /// <param name="e">OnActivityDataLoaded event critères</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityConjugatedVerbs> e)
        {
            // The base handler runs first so that e.ActivityInstance is filled before its moods
            // are kept for the subactivity.
            base.OnActivityDataLoaded(activityControl, e);
            // mood
            this.Moods = e.ActivityInstance.Moods;
        }

        /// <summary>
        /// Activity control loaded activity control (subactivity) event
        /// </summary>
        /// <param name="sender">Subactivity reference (control)</param>
        /// <param name="e">SubActivityLoaded event criteria</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityConjugatedVerb> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first control is read. This matches MaxSubActivityControlNumberPerPage = 1.
            ConjugatedVerbSubActivity subActivityControl = e.SubActivityControls[0] as ConjugatedVerbSubActivity;

            if (subActivityControl != null)
            {
                // When the activity was opened from a link, the link owner id names the verb to
                // show. Otherwise CurrentVerbId keeps whatever value it already had.
                StartLinkActivityParameter startLinkActivityParam = this.StartActivityParameter as StartLinkActivityParameter;
                if ( startLinkActivityParam != null )
                {
                    CurrentVerbId = startLinkActivityParam.LinkOwnerId;
                }
                
                // Runs after CurrentVerbId is set above, because the lookup is keyed on it.
                ConjugatedVerb conjugatedVerb = GetConjugatedVerb();
                LoadData(subActivityControl, conjugatedVerb);
                subActivityControl.Moods = this.Moods;
            }
            // the sub-activity's controls need its verb and moods (ConjugatedVerbSubActivity.LoadControls): loaded once they are set
            base.LoadControls();
        }

        #endregion activite user control experts
        /// <summary>
        /// Set of controls for conjugatedverb
        /// </summary>
        public override void LoadControls()
        {
            // the sub-activity's controls are loaded with its data (OnSubActivityDataLoaded), which comes after this
        }

        #endregion methods
    }
}
