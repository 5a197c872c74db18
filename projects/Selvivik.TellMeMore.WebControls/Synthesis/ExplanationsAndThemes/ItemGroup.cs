/*
 * Renders a definition list made of an optional header term, which carries a description span,
 * followed by one definition entry for each string in Items.
 */
using System.Collections.Generic;
using System.Web.UI;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Synthesis.ExplanationsAndThemes
{
    public class ItemGroup : AjaxScriptControlBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public IEnumerable<string> Items { get; set; }
        public bool ShowHeader { get; set; }
        /// <summary>
        /// Does not call base rendering, so the output is only this list. Items must be non-null,
        /// because foreach over null throws. Title, Description and the items are written as-is,
        /// with no HTML encoding.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // With ShowHeader true, Title A, Description B and items x and y, the markup is
            // <dl><dt>A<span>B</span></dt><dd>x</dd><dd>y</dd></dl>, apart from whitespace. With
            // no items and no header it is an empty dl.
            writer.RenderBeginTag(HtmlTextWriterTag.Dl);
            if (ShowHeader)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Dt);
                writer.Write(Title);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(Description);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            foreach (string item in Items)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Dd);
                writer.Write(item);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
