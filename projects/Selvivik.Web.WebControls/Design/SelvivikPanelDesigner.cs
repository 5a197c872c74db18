using System.Web.UI.Design;

namespace Selvivik.Web.WebControls.Design
{
    /// <summary>
    /// Designer for <see cref="SelvivikPanel"/>
    /// </summary>
    public class SelvivikPanelDesigner : ContainerControlDesigner
    {
    }
}
