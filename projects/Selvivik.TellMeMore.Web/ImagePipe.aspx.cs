/*
 * Page shell that declares only the form and the SecureImagePipe control of its markup; the
 * code-behind adds no logic of its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.Security;
using Infragistics.WebUI.UltraWebChart;

namespace Selvivik.TellMeMore.Web
{
    public class ImagePipe : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected SecureImagePipe SecureImagePipe1;
    }
}
