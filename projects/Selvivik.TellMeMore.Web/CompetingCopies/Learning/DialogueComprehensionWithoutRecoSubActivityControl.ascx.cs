using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Controls.Web;

using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Security;
using Selvivik.TellMeMore.Web.Administration;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class DialogueComprehensionWithoutRecoSubActivityControl : Selvivik.TellMeMore.Web.Learning.SubActivityControl
    {}
}
