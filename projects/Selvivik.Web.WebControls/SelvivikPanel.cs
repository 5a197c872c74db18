/*
 * Panel control whose children, declared in markup into the ChildControl collection or passed to
 * AddControl, end up inside one placeholder that is the panel's own child. Setting CssClass also
 * derives nine class names, one per cell of a three-by-three grid, by appending a position suffix
 * to the base name.
 */
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// The webcontrol for the rounded rectangle with background
    /// </summary>
    [PersistChildren(true), ParseChildren(true, "ChildControl"),
    HtmlTemplateResource("Selvivik.Web.WebControls.Panel.SelvivikPanel.htm", "Selvivik.Web.WebControls"),
    ToolboxData("<{0}:BoundingBox runat=\"server\"> </{0}:BoundingBox>")]

    public class SelvivikPanel : AjaxScriptControlBase
    {
        private int _width;
        private int _height;
        private string _cssClass = string.Empty;
        private PlaceHolder _mainContainer = new PlaceHolder();
        /// <summary>
        /// Filled by the page parser through ParseChildren(true, "ChildControl") and moved into the
        /// placeholder by CreateChildControls.
        /// </summary>
        private Collection<Control> _childControl = new Collection<Control>();

        public SelvivikPanel()
        {
            // Added in the constructor so the placeholder exists before any child is routed into
            // it.
            this.Controls.Add(_mainContainer);
        }

        #region public properties

        public override string CssClass
        {
            get
            {
                return _cssClass;
            }
            set
            {
                _cssClass = value;
                // For a base class "box" this gives "boxTopFirst", and likewise "boxMiddleMiddle",
                // "boxBottomLast" and the rest.
                CssTopFirst = value + "TopFirst";
                CssTopMiddle = value + "TopMiddle";
                CssTopLast = value + "TopLast";

                CssMiddleFirst = value + "MiddleFirst";
                CssMiddleMiddle = value + "MiddleMiddle";
                CssMiddleLast = value + "MiddleLast";

                CssBottomFirst = value + "BottomFirst";
                CssBottomMiddle = value + "BottomMiddle";
                CssBottomLast = value + "BottomLast";
            }
        }

        public int BoxWidth
        {
            get { return _width; }
            set { _width = value; }
        }

        public int BoxHeight
        {
            get { return _height; }
            set { _height = value; }
        }

        public Collection<Control> ChildControl
        {
            get { return _childControl; }
        }
        #endregion

        #region protected properties for each cellgrid

        protected string CssTopFirst { get; set; }
        protected string CssTopMiddle { get; set; }
        protected string CssTopLast { get; set; }

        protected string CssMiddleFirst { get; set; }
        protected string CssMiddleMiddle { get; set; }
        protected string CssMiddleLast { get; set; }

        protected string CssBottomFirst { get; set; }
        protected string CssBottomMiddle { get; set; }
        protected string CssBottomLast { get; set; }

        protected PlaceHolder MainContainer
        {
            get { return _mainContainer; }
        }

        #endregion

        #region public methods

        public string GetOutputHtml()
        {
            return string.Empty;
        }

        public void AddControl(Control objChild)
        {
            // Children go into the placeholder, not into this control's own Controls, so they
            // render wherever the placeholder does.
            MainContainer.Controls.Add(objChild);
        }

        #endregion

        #region private methods

        protected override void CreateChildControls()
        {
            // Copies every control collected from markup into the placeholder in declaration
            // order.
            foreach (var child in _childControl)
            {
                this.AddControl(child);
            }
        }

        #endregion
    }
}
