/*
 * Renders a visible 216-by-138 Flash movie, reco_server.swf, for server-side speech recognition.
 * It is built directly as object and param tags with a nested embed, not through script. AjaxId,
 * LanguageId and UserId are set on the control before rendering and are joined into one FlashVars
 * query string, which both the param and the embed carry. The markup sits in an absolutely
 * positioned span with a negative z-index, inside the outer tag the WebControl base writes. In a
 * designer only a labelled div is drawn.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using static Selvivik.TellMeMore.Paths;

namespace Selvivik.TellMeMore.Controls.WebComponents
{
	/// <summary>
	/// Instantiate the Server Speech Recognition Flash object.
	/// </summary>
	[DefaultProperty("Text"),
	 ToolboxData("<{0}:RecoServerCtrl runat=server></{0}:RecoServerCtrl>")
	]
	public class RecoServerCtrl : WebControl
	{
		// Identifiers of the components in the page.
		private string _ajaxId = string.Empty;
		/// <summary>
		/// Defaults to empty and is rendered as the userID value in FlashVars.
		/// </summary>
		private string _userId = string.Empty; // User ID

		/// <summary>
		/// Specify the identifier of component in the page.
		/// </summary>
		public string ComponentId			
		{
			// Computed on each read as "Selvivik" plus ClientID, so it follows the control's
			// naming container.
			get{return "Selvivik" + this.ClientID;}
		}
		/// <summary>
		/// Specify the identifier of Ajax controls in the page.
		/// </summary>
		[DefaultValue("")]
		public string AjaxId			
		{
			get{return this._ajaxId;}
			set{this._ajaxId = value;}
		}

		/// <summary>
		/// Defaults to 0 when never set and is written into FlashVars as its decimal text.
		/// </summary>
		private int _languageId; // Language identifer
		/// <summary>
		/// Identifier of the language to use for recognition.
		/// </summary>
		public int LanguageId			
		{
			get{return this._languageId;}
			set{this._languageId = value;}
		}

		/// <summary>
		/// Specify the user identifier.
		/// </summary>
		public string UserId
		{
			get{return this._userId;}
			set{this._userId = value;}
		}

		/// <summary>
		/// Render html tag.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			if(DesignMode)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.Write("Server-side Speech Recognition");
				writer.RenderEndTag();
			}
			else
			{
				// Places the span absolutely and behind other content with z-index -10; the span
				// stays open until the last RenderEndTag.
				writer.AddAttribute(HtmlTextWriterAttribute.Style, "z-index: -10; position:absolute;");
				writer.AddAttribute(HtmlTextWriterAttribute.Id, "recoServerInit");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				
				// Create flash control
				string flashPath = Paths.FlashComponents(false);
				// AddAttribute queues attributes for the next RenderBeginTag, so these must come
				// before the Object tag is opened below.
				writer.AddAttribute(HtmlTextWriterAttribute.Id, "acSpeechRecognitionRecoServer");
				writer.AddAttribute("classid", "clsid:d27cdb6e-ae6d-11cf-96b8-444553540000");
				writer.AddAttribute("codebase", "http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0");
				writer.AddAttribute(HtmlTextWriterAttribute.Width, "216px");
				writer.AddAttribute(HtmlTextWriterAttribute.Height, "138px");
				writer.RenderBeginTag(HtmlTextWriterTag.Object);
					
					// Each param repeats an AddAttribute then RenderBeginTag/RenderEndTag pair;
					// the same settings are written again as embed attributes.
					writer.AddAttribute(HtmlTextWriterAttribute.Name, "allowScriptAccess");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "always");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "loop");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "false");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "quality");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "high");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "wmode");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "opaque");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "menu");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "false");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "movie");
					writer.AddAttribute(HtmlTextWriterAttribute.Value, flashPath + "reco_server.swf");
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					writer.AddAttribute(HtmlTextWriterAttribute.Name, "FlashVars");
					// For example, AjaxId "ajx1", LanguageId 3 and UserId "u7" give
					// ajaxComponentID=ajx1&language=3&userID=u7, and the embed below builds the
					// identical string.
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "ajaxComponentID=" + this._ajaxId + "&language=" + this._languageId + "&userID=" + this._userId);
					writer.RenderBeginTag(HtmlTextWriterTag.Param);
					writer.RenderEndTag();

					// The embed is opened while the object is still open, so it nests inside it
					// with the same movie, size, options and FlashVars; its width and height carry
					// no unit.
					writer.AddAttribute(HtmlTextWriterAttribute.Src, flashPath + "reco_server.swf");
					writer.AddAttribute("loop", "false");
					writer.AddAttribute("quality", "high");
					writer.AddAttribute(HtmlTextWriterAttribute.Width, "216");
					writer.AddAttribute(HtmlTextWriterAttribute.Height, "138");
					writer.AddAttribute(HtmlTextWriterAttribute.Name, "acSpeechRecognitionRecoServer");
					writer.AddAttribute("swLiveConnect", "true");
					writer.AddAttribute("wmode", "opaque");
					writer.AddAttribute("menu", "false"); 
					writer.AddAttribute("allowScriptAccess", "always");
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-shockwave-flash");
					writer.AddAttribute("pluginspage", "http://www.macromedia.com/go/getflashplayer");
					writer.AddAttribute("FlashVars", "ajaxComponentID=" + this._ajaxId + "&language=" + this._languageId + "&userID=" + this._userId);
					writer.RenderBeginTag(HtmlTextWriterTag.Embed);
					writer.RenderEndTag();

				// Closes the object, then the span opened first; the order must match the nesting
				// of the begin tags.
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
		}

	}
}
