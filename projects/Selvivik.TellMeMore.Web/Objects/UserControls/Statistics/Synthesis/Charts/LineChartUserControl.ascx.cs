/*
 * Code-behind with an empty Page_Load, so the control renders only what its markup declares.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
    public partial class LineChartUserControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
