using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Security;
using Selvivik.TellMeMore.Web.Administration;
using Selvivik.tellmemore.DAL;
using Selvivik.TellMeMore.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class DialogueExpressionWithoutRecoActivityControl : DialogueExpressionWithoutRecoSubActivityControl
    {}
}
