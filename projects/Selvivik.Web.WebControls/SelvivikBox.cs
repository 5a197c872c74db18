/*
 * Wraps its child content in a frame of div elements whose CSS classes are built from Color, for
 * example "box_black_tl". RenderBeginTag writes an outer wrapper, a top row of three segments and
 * a title div, then opens a content div. RenderEndTag closes that content div, writes a bottom row
 * of three segments and closes the wrapper, so the two methods must keep their tags balanced. All
 * widths come from BoxWidth, which is kept in pixels. The top and bottom middle segments use
 * BoxWidth minus 14, the title uses the full width and the content uses BoxWidth minus 2.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI.Design;


namespace Selvivik.Web.WebControls
{
	/// <summary> 
	/// A Better Box that allows you to expand on top (not in) the space of the control
	/// </summary>
    [ToolboxData("<{0}:SelvivikBox runat=server></{0}:SelvivikBox>")]
    [Designer(typeof(ContainerControlDesigner))]
    [PersistChildren(true)]
    [ControlValueProperty("Title")]
    [ParseChildren(false)]
    [DefaultProperty("Title")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public class SelvivikBox : WebControl
    {
        /// <summary>
        /// Inserted into every CSS class name, so it must match the class names the stylesheet
        /// defines.
        /// </summary>
        private string color = "black";
        private string title = "TITLE HERE";
        /// <summary>
        /// 200 pixels by default; also the fallback when a non-pixel unit is assigned.
        /// </summary>
        private Unit width = Unit.Pixel(200);

        /// <summary>
        /// Select which theme you want to user for your control. Theme can be Gray/Black/LightBlue/Blue/Orange/Red 
        /// </summary>
        [
        Category("SelvivikBox Properties"),
        Bindable(true),
        DefaultValue("black"),
        Localizable(true)
        ]
        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// Gets the title.
		/// </summary>
		/// <value>The title.</value>
        [
        Localizable(true),
        DefaultValue("TITLE HERE"),
        Bindable(true),
        Category("SelvivikBox Properties")
        ]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

		/// <summary>
		/// Gets the width of the box.
		/// </summary>
		/// <value>The width of the box.</value>
        [
        Bindable(true),
        Category("SelvivikBox Properties"),
        Localizable(true),
        DefaultValue("200")
        ]
        public Unit BoxWidth
        {
            get
            {
                return width;
            }
            set
            {
                // Any non-pixel unit is replaced, so assigning 50% gives 200 px rather than 50 px.
                width = value;

            // Check types, we only want Unit.Pixel() structures.
            if (width.Type != UnitType.Pixel)
            {
                width = Unit.Pixel(200);
            }
            }
        }

        /// <summary>
        /// Returns the width window we can render in without going over and hiding 
		/// </summary>
		/// <returns></returns>
        private int UsableWidth()
        {
            // Rounds the pixel value to an int and subtracts 14: 200 px gives 186, and widths
            // under 14 give a negative number.
            int w = Convert.ToInt32(width.Value);
            w -= 14;
            return w;

        }

		/// <summary>
		/// Renders the begin tag.
		/// </summary>
		/// <param name="writer">The writer.</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // The base writes the control's own outer tag first; base.RenderEndTag closes it at
            // the very end.
            base.RenderBeginTag(writer);

            writer.AddStyleAttribute("clear", "both");
            // Outer wrapper that clears floats, closed by the second-to-last RenderEndTag in
            // RenderEndTag.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);


            // render top section
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // render each segment
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_tl");
            
            // Top-left corner: an empty div styled only by its class.
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_bg");
            // Invariant formatting keeps the number free of culture-specific characters inside the
            // CSS value.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, UsableWidth().ToString(NumberFormatInfo.InvariantInfo)+"px");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_tr");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();

            writer.RenderEndTag();


            // Render Title
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_title");
            // Uses Unit.ToString, for example "200px", which is the full width, unlike the 186 px
            // middle segment.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width.ToString());
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); 
            // Encoded, so markup in the title appears as plain text.
            writer.WriteEncodedText(title);
            writer.RenderEndTag();

            // This div holds the middle row of the background image
            writer.AddStyleAttribute("clear", "both");
            writer.AddStyleAttribute("float", "none");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_content");
            // Subtracts 2 from the double value; for example, 200 px gives "198px", formatted
            // invariantly.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Convert.ToString(width.Value - 2, NumberFormatInfo.InvariantInfo) + "px");
            // Left open so the child content renders inside it before RenderEndTag closes it.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

		/// <summary>
		/// Renders the end tag.
		/// </summary>
		/// <param name="writer">The writer.</param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // This /div ends the middle row of the background image.
            writer.RenderEndTag();


            // This div holds the bottom row of the background image.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

	    // Bottom left
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_bl");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();

            // Bottom background
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_bottom");
            // Same width as the top middle segment, so the bottom row lines up with the top.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, UsableWidth().ToString(NumberFormatInfo.InvariantInfo) + "px");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();
	    
	    // Bottom right
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "box_" + color + "_br");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div); writer.RenderEndTag();


            // Closes the bottom-row div.
            writer.RenderEndTag();


            // Closes the float-clearing wrapper opened in RenderBeginTag, after which the base
            // closes the control's own tag.
            writer.RenderEndTag();
            base.RenderEndTag(writer);
        }
    }
}
