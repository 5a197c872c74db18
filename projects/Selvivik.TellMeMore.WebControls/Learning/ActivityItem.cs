using System.Web.UI;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// One activity row; title, plain and progress cells share one container.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityItem.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivityItem : AjaxScriptControlBase
    {
       #region Field

        //Placeholder for the cell container
        private PlaceHolder _activityItemCellContainer = new PlaceHolder();

        #endregion

        #region Properties

        //A placeholder for web controls
        public PlaceHolder ActivityItemCellContainer { get { return _activityItemCellContainer; } }

        #endregion

        #region Methods

        //Add cell into row container place holder
        public void AddActivityItemCell(ActivityItemCell cell)
        {
            // All cell kinds go into the same container, so the call order sets the column order.
            _activityItemCellContainer.Controls.Add(cell);
        }

        //Add Title into row container place holder
        public void AddActivityItemTitleCell(ActivityItemTitleCell cell)
        {
            _activityItemCellContainer.Controls.Add(cell);
        }

        //Add Progress cell into row container place holder
        public void AddActivityItemProgressCell(ActivityItemProgressCell cell)
        {
            _activityItemCellContainer.Controls.Add(cell);
        }


        //Add placeholder for cell container into Activity Item
        protected override void CreateChildControls()
        {
            // The placeholder joins the control tree only when child controls are created.
            Controls.Add(_activityItemCellContainer);
        }
 
        #endregion
    }
}
