using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using static Selvivik.TellMeMore.Paths;

namespace Selvivik.TellMeMore.Controls.WebComponents
{
	/// <summary>
	/// Design-time placeholder for the Video Flash object.
	/// </summary>
	[ToolboxData("<{0}:VideoPlayerCtrl runat=server></{0}:VideoPlayerCtrl>")]
	public class VideoPlayerCtrl : WebControl
	{
		/// <summary>
		/// Render html tag.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// Outside design mode nothing is rendered inside the control's outer tag.
			if(this.DesignMode)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.Write("Video Player");
				writer.RenderEndTag();
			}
		}
	}
}
