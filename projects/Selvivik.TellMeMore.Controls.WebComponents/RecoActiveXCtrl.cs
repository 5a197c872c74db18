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
	/// Instantiate the Speech Recognition ActiveX object.
	/// </summary>
	[ToolboxData("<{0}:RecoActiveXCtrl runat=server></{0}:RecoActiveXCtrl>")]
	public class RecoActiveXCtrl : WebControl
	{
		// Identifiers of the components in the page.
		private string _ajaxId = string.Empty;
		/// <summary>
		/// The page scripts locate the plug-in by this id, so it is fixed; only one instance per
		/// page can be addressed this way.
		/// </summary>
		private string _activeXId = "SelvivikComponentVX";  // Reco ActiveX identifier
	
		/// <summary>
		/// Specify the identifier of component in the page.
		/// </summary>
		public string ComponentId			
		{
			get{return this._activeXId;}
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
		/// Render object tag.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// At design time the designer cannot host the plug-in, so only a text label is drawn.
			if(this.DesignMode)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.Write("Speech Recognition ActiveX");
				writer.RenderEndTag();
			}
			else
			{
				writer.AddAttribute("classid", "clsid:D3D883ED-C518-4AFF-BF1A-DD25CFA05347");
				// AddAttribute calls apply to the next RenderBeginTag only, so each tag's
				// attributes must come just before it.
				writer.AddAttribute("ID", this.ComponentId);
				writer.AddAttribute("codebase", "http:AuraX.ocx");
				writer.AddAttribute("width", "1px");
				writer.AddAttribute("height", "1px");
				writer.RenderBeginTag(HtmlTextWriterTag.Object);
				writer.RenderEndTag();
				
				// Register ActiveX events
				// Register FrameEnergy event
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				// The "event" and "for" attributes bind this script block to the plug-in's
				// FrameEnergy event; bEnergy is the event argument name.
				writer.AddAttribute("event", "FrameEnergy(bEnergy)");  
				writer.AddAttribute("for", this.ComponentId);
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
					// AjaxId is inserted between single quotes unescaped, so it must not contain a
					// quote.
					writer.Write("ax_DefineSoundLevel('" + this.AjaxId + "', bEnergy);");
				writer.RenderEndTag();
				
				// Register EngineState event
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.AddAttribute("event", "EngineState(bState)");
				writer.AddAttribute("for", this.ComponentId);
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
					// Passes both ids so the handler can act on the plug-in and the Ajax control
					// together.
					writer.Write("ax_TreatMessage('" + this.AjaxId + "','" +  this.ComponentId + "', bState);");
				writer.RenderEndTag();
				
				// Register RecoError event
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.AddAttribute("event", "RecoError");
				writer.AddAttribute("for", this.ComponentId);
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
				writer.Write("ax_TreatError('" + this.AjaxId + "');");
				writer.RenderEndTag();
				
				// Register PlaysoundFinished event
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.AddAttribute("event", "PlaysoundFinished");
				writer.AddAttribute("for", this.ComponentId);
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
					writer.Write("ax_PlaysoundFinished('" + this.AjaxId + "');");
				writer.RenderEndTag();
			}
		}
	}
}
