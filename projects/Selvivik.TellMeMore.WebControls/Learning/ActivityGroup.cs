/*
 * Groups activity items: each item passed to AddActivityItem goes into a placeholder that exists
 * from construction. That placeholder is attached to this control when child controls are built,
 * so items added before or after that point render in the same spot, in call order.
 */
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityGroup.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivityGroup : AjaxScriptControlBase
    {
        private PlaceHolder _activityItemContainer = new PlaceHolder();
        public PlaceHolder ActivityItemContainer { get { return _activityItemContainer; } }
      
        //add a activity item into the ActivityGroup
        public void AddActivityItem(ActivityItem activityItem)
        {
            _activityItemContainer.Controls.Add(activityItem);
        }

        //Add placeholder for Activity Item  into the Activity Group
        protected override void CreateChildControls()
        {
            Controls.Add(_activityItemContainer);
        }
    }
}
