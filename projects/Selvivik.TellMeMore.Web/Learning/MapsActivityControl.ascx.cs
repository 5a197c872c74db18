/*
 * Sets up the multi-map consultation activity, in which the learner picks a map from a list. Its
 * setup matches the single-map control: a title, one map sub-activity control per page in the
 * panel, and an ActivityExtender. It does not push map state to the sub-activity. When activity
 * data loads, it stores the activity's sub-activity collection as MapTitles in ObjectState.
 * MapsSubActivityProcessor then loads a map by the id that arrives as the first callback argument.
 */
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class MapsActivityControl 
        : ActivityControl<BpMaps, ActivityMaps, SubActivityMaps>
    {
        private const string SubActivityControlPath = "~/Objects/UserControls/Learning/Training/Maps/MapsSubActivityControl.ascx";
        private const string MapTitlesKeyName = "MapTitlesKey";

        protected TooltipControl tooltipOnButton;
        protected SelvivikLabel lblActivityTitle;
        protected SelvivikLabel lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;

        /// <summary>
        /// Holds the map titles under MapTitlesKeyName in ObjectState. The getter returns null
        /// until OnActivityDataLoaded has assigned the value. The cast relies on the setter being
        /// the only writer of that key.
        /// </summary>
        public System.Collections.ObjectModel.Collection<ActivityMapTitle> MapTitles
        {
            get
            {
                if (!ObjectState.ContainsKey(MapTitlesKeyName))
                {
                    return null;
                }
                return (System.Collections.ObjectModel.Collection<ActivityMapTitle>)ObjectState[MapTitlesKeyName];
            }

            set { ObjectState[MapTitlesKeyName] = value; }
        }

        private void SetHelpInfoOnScreen(ActivityMaps activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;
            screenHelper.Text =
                LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        protected override void InitControlProperties()
        {
            // Unlike the single-map control, this does not set LoadsSubActivitiesOnEachLoad, since
            // no per-load state is handed to the sub-activity.
            base.InitControlProperties();

            var activityTitle = LocalizationUtility.GetResourceString("STR_MAPS_CONSULTATION");
            lblActivityTitle.Text = activityTitle;
            ActivityTitle = activityTitle;

            activityInformation.ActivityControl = this;
            SubActivityVirtualPath = SubActivityControlPath;
            MaxSubActivityControlNumberPerPage = 1;
            // All sub-activity data is taken in one page, while a single control displays it.
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;

            ActivityExtender = new ActivityExtender();
            ActivityExtender.ID = UniqueID;
        }

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityMaps> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            // The activity's SubActivities collection supplies the map titles; it is stored before
            // the help text is filled in.
            MapTitles = e.ActivityInstance.SubActivities;
            SetHelpInfoOnScreen(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMaps> e)
        {
            // Only the base handling runs here. The map itself reaches the client later, when
            // MapsSubActivityProcessor answers a load-map callback.
            base.OnSubActivityDataLoaded(sender, e);
        }
    }
}
