using System.Web.UI;
using Selvivik.TellMeMore.LearningManager;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web.Global;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// MapsSubActivityControl.
    /// User Control.
    /// </summary>
    public partial class MapsSubActivityControl : MapsSubActivityControlBase
    {
        #region Members
        #endregion Members

        #region Event Handlers
        #endregion Event Handlers

        #region Internal Methods
        #endregion Internal Methods

        #region IMapSubActivityControl implementation
        /// <summary>
        /// Initialize an existing MapsSubActivityControl.
        /// </summary>
        /// <param name="pSubActivityDispatcher">
        /// Sub Activity that is referring to this UserControl.
        /// </param>
        public override void DisplaySubActivity(LMMapsSubActivityDispatcher pSubActivityDispatcher)
        {
            // Copies the sub-activity's text onto the button and its title into the list heading;
            // InnerHtml writes the title as markup, so it is not encoded here.
            btnMaps.Text = pSubActivityDispatcher.SubActivity.Text;
            // The handler below is added on every call, so calling DisplaySubActivity twice on one
            // instance attaches ShowLayerSelector twice.
            lblTitle.InnerHtml = pSubActivityDispatcher.SubActivity.Title;

            // Attach an even to the button handler.
            btnMaps.OnShowOverlayControls += new SelvivikButton.ShowOverlayControlsHandler(ShowLayerSelector);
        }

        #endregion IMapSubActivityControl implementation
    }
}
