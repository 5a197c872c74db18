/*
 * Binds a maps activity to this user control and records the display in the pedagogic trace.
 * DisplayActivity copies the activity's title and instruction into labels and sets screen-helper
 * visibility from the user's profile preference. It then builds a two-element trace array and
 * hands it to webContext. ShowTooltip opens the screen helper when it is closed and hides it
 * otherwise. A dispatcher that is not a maps dispatcher, or null, leaves the labels untouched and
 * sends no trace.
 */
using System;
using Selvivik.Technical.Tracing.Generation;
using Selvivik.Technical.Tracing;
using Selvivik.TellMeMore.LearningManager;
using Selvivik.TellMeMore.LearningModules.Interface;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web.Global;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// MapsActivityControl.
    /// User Control.
    /// </summary>
    public partial class MapsActivityControl : MapsActivityControlBase
    {
        #region Members
        #endregion Members

        #region Event Handlers
        #endregion

        #region Internal Methods
        #endregion

        #region IMapsActivityControlImplentation
        /// <summary>
        /// Display the activity
        /// </summary>
        /// <param name="pActivityDispatcher">Activity that is referring to this UserControl</param>
        public override void DisplayActivity(LMActivityDispatcher pActivityDispatcher)
        {
            // A failed cast gives null rather than an exception, which is why the label update and
            // the trace each sit behind a null check.
            LMMapsActivityDispatcher mapsActivityDispatcher = pActivityDispatcher as LMMapsActivityDispatcher;
            if (mapsActivityDispatcher != null)
            {
                lblActivityTitle.Text = mapsActivityDispatcher.Activity.Title;
                lblInstruction.Text = mapsActivityDispatcher.Activity.Instruction;
            }

            // Check if there is any screen helper
            screenHelper.Visible = Profile.Preferences.ScreenHelperDisplayed;

            // The visibility line above runs before this early exit, so the helper setting is
            // applied for every dispatcher, including null.
            if (mapsActivityDispatcher == null)
            {
                return;
            }

            // Trace this pedagogic element
            PEDAGOGICELEMENT[] nPedagogyInformation = new PEDAGOGICELEMENT[2];

            // The first element holds just the technology; the second holds the same technology
            // plus label, title, module, unit, under-unit, activity type and execution type.
            nPedagogyInformation[0] = new PEDAGOGICELEMENT();
            nPedagogyInformation[0].physcomp = mapsActivityDispatcher.Activity.Technology;

            nPedagogyInformation[1] = new PEDAGOGICELEMENT();
            // Each value is read through ILMActivity, so it comes from that interface's members
            // rather than the activity's own type.
            nPedagogyInformation[1].label = ((ILMActivity)mapsActivityDispatcher.Activity).Label;
            nPedagogyInformation[1].title = ((ILMActivity)mapsActivityDispatcher.Activity).Title;
            nPedagogyInformation[1].module = ((ILMActivity)mapsActivityDispatcher.Activity).Module;
            nPedagogyInformation[1].unit = ((ILMActivity)mapsActivityDispatcher.Activity).Unit;
            nPedagogyInformation[1].under_unit = ((ILMActivity)mapsActivityDispatcher.Activity).UnderUnit;
            nPedagogyInformation[1].acttype = ((ILMActivity)mapsActivityDispatcher.Activity).Type.ToString();
            nPedagogyInformation[1].exetype = ((ILMActivity)mapsActivityDispatcher.Activity).ExecutionType;
            nPedagogyInformation[1].physcomp = mapsActivityDispatcher.Activity.Technology;

            // One trace call per display, reached only when the dispatcher is a maps dispatcher.
            webContext.PedagogicTrace.TracePedagogyInformation(nPedagogyInformation);
        }
        #endregion

        #region IMapActivityControl implementation

        /// <summary>
        /// Show the screenHelper of the Activity control
        /// </summary>
        public override void ShowTooltip()
        {
            // Only the CLOSED mode leads to Show; every other mode leads to Hide.
            if (screenHelper.DisplayMode == SelvivikPopupControl.SelvivikPopupDisplayMode.CLOSED)
            {
                screenHelper.Show();
            }
            else
            {
                screenHelper.Hide();
            }
        }
        #endregion IMapActivityControl implementation

        #region IMapsActivityControl implementation
        #endregion IMapsActivityControl implementation
    }
}
