/*
 * Renders a hidden 1-by-1 Flash beep movie for speech recognition. An inline script writes the
 * object and embed markup with document.write, so that markup appears where the script sits. The
 * movie receives AjaxId through FlashVars, and the element is stored in the window global
 * acSpeechRecognitionRecoBeep. In a designer only a labelled div is drawn.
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
	/// Instantiate the Speech Recognition Beep Flash object.
	/// </summary>
	[ToolboxData("<{0}:RecoBeepCtrl runat=server></{0}:RecoBeepCtrl>")]
	public class RecoBeepCtrl : WebControl
	{
		// Identifiers of the components in the page.
		private string _ajaxId = string.Empty;

		/// <summary>
		/// Specify the identifier of component in the page.
		/// </summary>
		public string ComponentId			
		{
			// Computed on each read by prefixing the ClientID, e.g. ClientID "ctl00_beep" gives
			// "Selvivikctl00_beep".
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
		/// Render html tag.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			if(this.DesignMode)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.Write("Speech Recognition Beep");
				writer.RenderEndTag();
			}
			else
			{
				// Empty span written before the script; its id is fixed rather than derived from
				// ClientID, so it is the same for every instance of this control.
				writer.AddAttribute(HtmlTextWriterAttribute.Id, "recoBeepInit");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.RenderEndTag();
				
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
				// Base path for beep.swf; the file name is appended directly to whatever this
				// returns, in both the movie param and the embed src.
				string flashPath = Paths.FlashComponents(false);

				// Create flash control
				writer.Write("document.write('<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" ID=\"acSpeechRecognitionRecoBeep\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"1px\" height=\"1px\">');");
				writer.Write("window.acSpeechRecognitionRecoBeep = document.getElementById('acSpeechRecognitionRecoBeep');");
				writer.Write("document.write('<param name=\"allowScriptAccess\" value=\"always\"></param>');");
				writer.Write("document.write('<param name=\"movie\" value=\"" + flashPath + "beep.swf\"></param>');");
				writer.Write("document.write('<param name=\"loop\" value=\"false\"></param>');");
				writer.Write("document.write('<param name=\"wmode\" value=\"opaque\"></param>');");
				writer.Write("document.write('<param name=\"quality\" value=\"high\"></param>');");
				writer.Write("document.write('<param name=\"menu\" value=\"false\"></param>');");
				// Passes AjaxId to the movie as ajaxComponentID, e.g. AjaxId "ajxReco" gives
				// ajaxComponentID=ajxReco, and the embed below repeats it. AjaxId is inserted
				// verbatim inside a double-quoted attribute within a single-quoted script string.
				writer.Write("document.write('<param name=\"FlashVars\" value=\"ajaxComponentID=" + this._ajaxId + "\"></param>');");
				writer.Write("document.write('<embed src=\"" + flashPath + "beep.swf\" loop=\"false\" wmode=\"opaque\" menu=\"false\" quality=\"high\" width=\"1\" height=\"1\" name=\"acSpeechRecognitionRecoBeep\" swLiveConnect=\"true\" allowScriptAccess=\"always\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" FlashVars=\"ajaxComponentID=" + this._ajaxId + "\" />');");
				writer.Write("document.write('</object>');");
				// Looks the element up again after the closing object tag has been written and
				// stores it under the same window global name.
				writer.Write("window.acSpeechRecognitionRecoBeep = document.getElementById('acSpeechRecognitionRecoBeep');");
				
				writer.RenderEndTag();
			}
		}
	}
}
