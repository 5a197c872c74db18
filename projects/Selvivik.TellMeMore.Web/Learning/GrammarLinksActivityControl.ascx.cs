using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Entry;

using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Linq.Common;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Ajax;

using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.Configuration;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class representing the grammar links activity control
    /// </summary>
    [ScreenInformation(ScreenId = "SID_UC_GRAMMAR_LINKS")]
    public partial class GrammarLinksActivityControl :
        ActivityControl<BpGrammarLink, ActivityGrammarLink, SubActivityGrammarLink>
    {

        /// <summary>
        /// The sub activity control path points to the grammar links control, despite the constant
        /// name.
        /// </summary>
        private const String CONTROL_VPATH_SUB_GRAMMAREXPLANATION =
            "~/Objects/UserControls/Learning/Training/GrammarLinks/GrammarLinksSubActivityControl.ascx";

        /// <summary>
        /// Current activity data, kept in the state for a later load
        /// </summary>
        public ActivityGrammarLink ActivityData
        {
            get { return GetStateValue<ActivityGrammarLink>("ActivityGrammarLinkData", null); }
            set { SetStateValue<ActivityGrammarLink>("ActivityGrammarLinkData", value); }
        }

        /// <summary>
        /// Current sub activity data
        /// </summary>
        public SubActivityGrammarLink SubActivityData
        {
            get;
            set;
        }



        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        /// <remarks>Workaround for regression problems.</remarks>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // A postback of the link window loads the activity again: its sub activity gets its data again.
            this.LoadsSubActivitiesOnEachLoad = true;

            // The title is left empty for this screen.
            this.ActivityTitle = string.Empty;
            this.SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;
            // Only one sub activity control is shown per page.
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = pnlSubActivity;
            this.ActivityExtender = new ActivityExtender();

        }


        /// <summary>
        /// Called when the activity data loaded.
        /// </summary>
        /// <param name="activityControl">The activity control of the activity.</param>
        /// <param name="e">The event arguments containing the oresentation data of 
        /// the activity control.</param>
        public override void OnActivityDataLoaded(object activityControl,
             LoadActivityDataEventArgs<ActivityGrammarLink> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            ActivityData = e.ActivityInstance;
        }


        /// <summary>
        /// Called when the sub activity data loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The subactivity data information of the sub activity control.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGrammarLink> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // SubActivityData is null when no sub activity data was loaded.
            SubActivityData = e.SubActivityDataCollection.Count > 0 ? e.SubActivityDataCollection[0] : null;

            // A control of another type gives null here, and the data load below is then skipped.
            GrammarLinksSubActivityControl subActControl = e.SubActivityControls[0] as GrammarLinksSubActivityControl;

            // LoadData runs only when both the control and at least one data item exist, and only
            // the first item is used.
            if ((subActControl != null) && (e.SubActivityDataCollection.Count > 0))
            {
                subActControl.LoadData(e.SubActivityDataCollection[0]);
            }
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            // This only defers to the base implementation.
            base.LoadControls();
        }
    }
}
