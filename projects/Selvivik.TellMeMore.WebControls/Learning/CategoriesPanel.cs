/*
 * Collects category controls under a title. The constructor attaches a placeholder as a child
 * straight away, and AddCategoryControl appends any control to it in call order. The placeholder
 * is also exposed, so callers can reach the added controls directly.
 */
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.CategoriesPanel.htm", "Selvivik.TellMeMore.WebControls")]
    public class CategoriesPanel : AjaxScriptControlBase
    {
        private PlaceHolder _categoryControlContainer = new PlaceHolder();

        #region Constructor

        public CategoriesPanel()
        {
            this.Controls.Add(_categoryControlContainer);
        }

        #endregion
      
        #region Properties

        public PlaceHolder CategoryControlContainer { get { return _categoryControlContainer; } }

        public string Title { get; set; }

        //Add a category control into the categories panel
        public void AddCategoryControl(Control categoryControl)
        {
            _categoryControlContainer.Controls.Add(categoryControl);
        }
        #endregion
    }
}
