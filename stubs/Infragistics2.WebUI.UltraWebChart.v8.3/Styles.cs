// Stand-in for the Infragistics.UltraChart.Shared.Styles enums, written from the callers
// (Selvivik.TellMeMore.Web code and markup, ASP.PrecompiledPages). Only the values the callers
// name are here.
namespace Infragistics.UltraChart.Shared.Styles
{
    public enum AxisItemLabelFormat
    {
        Custom
    }

    public enum AxisLabelLayoutBehaviors
    {
        Auto
    }

    public enum AxisRangeType
    {
        Custom
    }

    public enum AxisTickStyle
    {
        Percentage,
        Smart
    }

    public enum ChartType
    {
        PieChart3D
    }

    public enum ColorModels
    {
        CustomLinear,
        LinearRange
    }

    public enum ImageDeploymentScenario
    {
        Session
    }

    public enum LabelRenderLocation
    {
        Inside
    }

    public enum LegendLocation
    {
        Bottom
    }

    public enum LineDrawStyle
    {
        Solid,
        Dot
    }

    public enum PaintElementType
    {
        None,
        CustomBrush
    }

    public enum TextOrientation
    {
        Horizontal,
        VerticalLeftFacing,
        Custom
    }

    public enum TooltipDisplay
    {
        MouseMove,
        Never
    }

    public enum TooltipStyle
    {
        YPercent
    }
}
