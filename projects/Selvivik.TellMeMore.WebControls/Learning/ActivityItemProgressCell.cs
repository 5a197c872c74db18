/*
 * Wraps any controls in a progress cell. The constructor attaches a placeholder as a child at
 * once, and AddControl appends each control to that placeholder in call order.
 */
using System.Web.UI;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityItemProgressCell.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivityItemProgressCell : AjaxScriptControlBase
    {
        #region Fields

        private PlaceHolder _controlContainer = new PlaceHolder();

        #endregion

        #region Constructor

        public ActivityItemProgressCell()
        {
            // Attaching in the constructor puts the container into the control tree before any
            // AddControl call or CreateChildControls run.
            this.Controls.Add(_controlContainer);
        }

        #endregion

        #region Properties

        //A placeholder for web controls
        public PlaceHolder ControlContainer { get { return _controlContainer; } }

        #endregion

        #region Methods

        //Add cell into row container place holder
        public void AddControl(Control control)
        {
            _controlContainer.Controls.Add(control);
        }
        #endregion
    }
}
