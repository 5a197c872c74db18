// Stand-in for Infragistics.UltraChart.Resources.IRenderLabel, written from the callers
// (Selvivik.TellMeMore.Web CustomTooltips): a custom label renderer, registered in
// UltraChart.LabelHash and named as <KEY> in a format string. The context holds "ITEM_LABEL"
// (string) and "DATA_VALUE" (double).
using System.Collections;

namespace Infragistics.UltraChart.Resources
{
    public interface IRenderLabel
    {
        string ToString(Hashtable context);
    }
}
