/*
 * Holds a titled set of activity groups. Each group passed to AddActivityGroup is appended to a
 * placeholder created with the control. The placeholder is attached as a child when child controls
 * are built, so groups keep their call order. Title and DisplayTitle are plain settable strings.
 */
using System.Web.UI.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityGroups.htm", "Selvivik.TellMeMore.WebControls")]
    public class ActivityGroups : AjaxScriptControlBase
    {
        private PlaceHolder _activityGroupContainer = new PlaceHolder();
        public PlaceHolder ActivityGroupContainer { get { return _activityGroupContainer; } }
        public string Title { get; set; }
        public string DisplayTitle { get; set; }
      
        //add a activity groups into the ActivityGroup
        public void AddActivityGroup(ActivityGroup activityGroup)
        {
           _activityGroupContainer.Controls.Add(activityGroup);
        }

        //Add placeholder for Activity Group into the Activity Groups
        protected override void CreateChildControls()
        {
            Controls.Add(_activityGroupContainer);
        }        

    }
}
