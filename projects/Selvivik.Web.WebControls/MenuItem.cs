/*
 * Menu entry that wraps a SelvivikButton in a span. A splitter renders only an empty span with
 * class menuSplitter and none of the button's own output. A normal item renders a span with class
 * menuItem around the button's output.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    public class MenuItem : SelvivikButton
    {
        #region CSSCLASS

        private const string CSS_CLASS_MENUITEM = "menuItem";

        private const string CSS_CLASS_MENU_SPLITE = "menuSplitter";

        #endregion

        private bool _isSpliter = false;

        public bool IsSplitter
        {
            get { return _isSpliter; }
            set { _isSpliter = value; }
        }

        /// <summary>
        /// RenderControl itself is overridden, so the wrapping span is written outside everything
        /// the base control renders, and the splitter branch skips the base call entirely.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            if (_isSpliter)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CSS_CLASS_MENU_SPLITE, false);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CSS_CLASS_MENUITEM, false);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                base.RenderControl(writer);
                writer.RenderEndTag();
            }
        }
    }
}
