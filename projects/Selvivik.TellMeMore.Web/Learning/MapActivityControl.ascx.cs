/*
 * Sets up and runs a single-map consultation activity. Initialisation sets the title, loads one
 * map sub-activity control per page from a fixed path into the panel, and creates an
 * ActivityExtender. Loaded activity data fills the instruction label and the screen helper. Loaded
 * sub-activity data hands the first map to the first sub-activity control as processor state under
 * MapsSubActivityProcessor.MAP_STATE_NAME, the key that processor reads in its single-map branch,
 * and then records the consultation through BpMap.
 */
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class MapActivityControl : ActivityControl<BpMap, ActivityMap, SubActivityMaps>
    {
        /// <summary>
        /// The multi-map control uses the same path, so one sub-activity control serves both map
        /// activities.
        /// </summary>
        private const string SubActivityControlPath = "~/Objects/UserControls/Learning/Training/Maps/MapsSubActivityControl.ascx";
        private const string MapKeyName = "MapKey";

        protected TooltipControl tooltipOnButton;
        protected SelvivikLabel lblActivityTitle;
        protected SelvivikLabel lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;

        /// <summary>
        /// Copies the instruction's synthetic text to the label and its tip fields to the screen
        /// helper; activity.Instruction is used without a null check.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityMap activity)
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
            base.InitControlProperties();
            // This is set here but not in the multi-map control, because this control pushes map
            // state to its sub-activity each time sub-activity data is loaded.
            this.LoadsSubActivitiesOnEachLoad = true;

            var activityTitle = LocalizationUtility.GetResourceString("STR_MAP_CONSULTATION");
            lblActivityTitle.Text = activityTitle;
            // The title goes both to the visible label and to the ActivityTitle property.
            ActivityTitle = activityTitle;

            activityInformation.ActivityControl = this;
            SubActivityVirtualPath = SubActivityControlPath;
            // Only one control is shown per page, so OnSubActivityDataLoaded reads index 0 of both
            // the control and the data collections.
            MaxSubActivityControlNumberPerPage = 1;
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;

            ActivityExtender = new ActivityExtender();
            // Tying the extender's ID to UniqueID keeps it distinct for each instance of the
            // control.
            ActivityExtender.ID = UniqueID;
        }

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityMap> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            SetHelpInfoOnScreen(e.ActivityInstance);
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMaps> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // The control at index 0 is the one loaded from SubActivityControlPath.
            var thisCtrl = e.SubActivityControls[0]
                as MapsSubActivityControl;
            thisCtrl.SetProcessorStateData(MapsSubActivityProcessor.MAP_STATE_NAME,
                e.SubActivityDataCollection[0]);

            // 引数に現在表示中のSubActivityの番号(0固定)を設定する必要がある
            BpMap.Instance.ConsultSubActivity(TrackingId, 0);
        }
    }
}
