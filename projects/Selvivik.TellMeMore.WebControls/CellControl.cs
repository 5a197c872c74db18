/*
 * Groups child controls into two placeholders, a main one and a side one, which callers fill
 * through Add and AddSide. Both placeholders exist from construction, so items can be added before
 * child controls are created. CreateChildControls then attaches both placeholders to the control
 * itself, main first, which fixes their order among its children.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GuidedMode.LessonOverViewControl.CellControl.Html.CellControl.htm", "Selvivik.TellMeMore.WebControls")]
    internal class CellControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Created with the instance rather than in CreateChildControls, so Add can hold items
        /// before this placeholder joins the control tree.
        /// </summary>
        private PlaceHolder _mainContainer = new PlaceHolder();
        private PlaceHolder _sideContainer = new PlaceHolder();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Text
        {
            get;
            set;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected PlaceHolder MainContainer
        {
            get { return _mainContainer; }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected PlaceHolder SideContainer
        {
            get { return _sideContainer; }
        }

        public void Add(Control item)
        {
            _mainContainer.Controls.Add(item);
        }

        public void AddSide(Control item)
        {
            _sideContainer.Controls.Add(item);
        }

        private void Initialization()
        {
            this.Controls.Add(_mainContainer);
            this.Controls.Add(_sideContainer);
        }

        protected override void CreateChildControls()
        {                      
            Initialization();
        }          
    }
}
