using System.Web.UI;
using System.Web.UI.Design;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// The control designer for extender.
    /// </summary>
    [TargetControlType(typeof(ExtenderControl))]
    public class ClientPropertyMapDesigner : ControlDesigner
    {
        
    }
}
