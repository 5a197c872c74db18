namespace Selvivik.Web.WebControls
{
    using System.Web.UI;
    using System.Web.UI.Design;
    using AjaxControlToolkit;

    /// <summary>
    /// Class MediumPlayerExtenderDesigner.
    /// </summary>
    [
    TargetControlType(typeof(ExtenderControl))
    ]
    public class MediumPlayerExtenderDesigner : ControlDesigner
    {
    }
}
