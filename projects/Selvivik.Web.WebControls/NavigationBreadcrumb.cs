/*
 * Breadcrumb bar made of a heading label and an ASP.NET SiteMapPath, rendered inside a div with
 * class pathArea, label first. The constructor already builds both children, so SetHead can be
 * called right away; it sets the label text and gives it class title.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    public class NavigationBreadcrumb : CompositeControl
    {
        private const string CSS_CLASS_BREADCRUMB = "pathArea";

        private const string CSS_CLASS_BREADCRUMB_HEAD = "title";

        SiteMapPath mapPath;

        Label lblBreadCrumb;

        public NavigationBreadcrumb()
        {
            EnsureChildControls();
        }

        public void SetHead(string head)
        {
            EnsureChildControls();
            lblBreadCrumb.Text = head;
            lblBreadCrumb.CssClass = CSS_CLASS_BREADCRUMB_HEAD;
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            mapPath = new SiteMapPath();
            lblBreadCrumb = new Label();
            Controls.Add(mapPath);
            Controls.Add(lblBreadCrumb);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Attributes queued here and the class added below all land on the div opened next.
            this.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CSS_CLASS_BREADCRUMB, false);

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            lblBreadCrumb.RenderControl(writer);
            mapPath.RenderControl(writer);
            writer.RenderEndTag();
        }

    }
}
