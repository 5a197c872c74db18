namespace Selvivik.Web.WebControls
{
    using System.Web.UI.Design;

    /// <summary>
    /// Implement SoundCurvesGraphDesigner.
    /// </summary>
    public class SoundCurvesGraphDesigner : ContainerControlDesigner
    {
    }
}
