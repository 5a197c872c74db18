/*
 * Runs the map placement activity. It sets up the sub-activity paging and container, the title,
 * the help text and a client sound player, and passes each loaded sub-activity data item to its
 * MapPlacementSubActivityControl. InitControlProperties configures paging with one data item and
 * one control per page, the panel that holds the controls, and a new ActivityExtender. The
 * data-loaded handlers fill the instruction and screen helper, then load each control by index.
 * The Next buttons move on through the base class and pass a PresentationException to
 * ExceptionHandler.
 */
#region Using Directives

using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using System.Web.UI.WebControls;
using Selvivik.Web;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using System.Globalization;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class of MapPlacement activity
    /// </summary>
    public class MapPlacementActivityControl : ActivityControl<BpMapPlacement, ActivityMapPlacement, SubActivityMapPlacement>
    {
        #region constants

        /// <summary>
        /// The user control loaded for each sub-activity. OnSubActivityDataLoaded casts every
        /// loaded control to MapPlacementSubActivityControl, so this path must point to that type.
        /// </summary>
        private const string SUB_ACTIVITY_VIRTUAL_PATH = "~/Objects/UserControls/Learning/Training/MapPlacement/MapPlacementSubActivityControl.ascx";

        #endregion

        #region controls

        protected TooltipControl tootipOnButton;
        protected Label lblTitle;
        protected SelvivikLabel tmmMessage;
        protected Label lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;

        #endregion

        #region protected methods

        /// <summary>
        /// Initialize the control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            // The base setup runs first, and the settings below then override it for this
            // activity.
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
            
            this.SubActivityVirtualPath = SUB_ACTIVITY_VIRTUAL_PATH;

            string activityTitle = LocalizationUtility.GetResourceString("STR_MAP_PLACEMENT");
            
            this.lblTitle.Text = activityTitle;
            // The same localized string is used for the visible label and for ActivityTitle.
            this.ActivityTitle = activityTitle;
            this.activityInformation.ActivityControl = this;

            //set the counts to generate the pages.
            base.MaxSubActivityDataNumberPerPage = 1;
            // With one data item and one control per page, each page holds a single map placement.
            base.MaxSubActivityControlNumberPerPage = 1;

            //set container for UserControls collection.
            base.SubActivityContainer = this.pnlSubActivity;
            // Each initialization creates a new ActivityExtender.
            base.ActivityExtender = new ActivityExtender();

            this.RegistorSoundPlayer();
        }

        /// <summary>
        /// Register a client script component for playing sounds
        /// </summary>
        void RegistorSoundPlayer()
        {
            // The sound player script resource is registered before the startup script that calls
            // sp_insert, which depends on it.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string jsLibraryPath = ComponentFilePath.SoundPlayer;
            // The library path is placed inside single quotes in the JavaScript call
            // sp_insert('path');.
            string callFct = string.Format(
                CultureInfo.CurrentUICulture,
                @"sp_insert('{0}');",
                jsLibraryPath);
            // A new Guid key is used for every call, so ScriptManager never merges repeated
            // registrations and each call adds its own startup script.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), callFct, true);
        }

        /// <summary>
        /// Sets the help info activity on screen
        /// </summary>
        /// <param name="activity"></param>
        private void SetHelpInfoOnScreen(ActivityMapPlacement activity)
        {
			//Instruction
            var instruction = activity.Instruction;
            // Reading SyntheticText throws if the activity has no Instruction.
            this.lblInstruction.Text = instruction.SyntheticText;

			// The helper's visible text is a fixed localized string, while the tip title, tip text
			// and detailed text come from the activity's instruction.
			this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
			this.screenHelper.CssClass = "screenHelper";
			this.screenHelper.TipTitle = instruction.TipTitle;
			this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Implements the activity data loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		public override void OnActivityDataLoaded(object sender, LoadActivityDataEventArgs<ActivityMapPlacement> e)
        {
            // The base handler runs before the help text is set.
            base.OnActivityDataLoaded(sender, e);

            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Implements the subactivity data loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMapPlacement> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
			// The loop assumes SubActivityControls and SubActivityDataCollection run in parallel:
			// control i gets data item i. Fewer data items than controls throws an out-of-range
			// error.
			for (int i = 0, count = e.SubActivityControls.Count; i < count; i++)
			{
				// The cast fails if a control of another type was loaded from
				// SubActivityVirtualPath.
				MapPlacementSubActivityControl subActivityControl = (MapPlacementSubActivityControl)e.SubActivityControls[i];
				var subActivityData = e.SubActivityDataCollection[i];
				subActivityControl.LoadData(subActivityData);
			}
        }

        #endregion

        /// <summary>
        /// Implements ActivityControl click event on the button Next
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Next_Click(object sender, EventArgs e)
        {
            // Only PresentationException is caught and passed to ExceptionHandler. Any other
            // exception goes on to the caller.
            try
            {
                base.NextInstance();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Implements ActivityControl click event on the button Next
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NextDifferent_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes to a different activity rather than the next instance, with the same
                // exception handling as Next_Click.
                base.NextDifferentActivity();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }
	}
}
