// Stand-in for Infragistics.WebUI.UltraWebChart.SecureImagePipe, written from its caller
// (Selvivik.TellMeMore.Web ImagePipe.aspx). The real control serves chart images kept in the
// session; the stand-in UltraChart renders HTML and keeps no images, so the pipe has nothing
// to serve and renders nothing.
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebChart
{
    public class SecureImagePipe : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
