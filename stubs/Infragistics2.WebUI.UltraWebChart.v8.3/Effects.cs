// Stand-in for Infragistics.UltraChart.Resources.Effects.EffectsCollection, written from the
// callers (073 compiled and plain markup). The effects are kept; the HTML rendering draws none.
using System.Collections.ObjectModel;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Resources.Effects
{
    public class EffectsCollection : Collection<GradientEffect>
    {
    }
}
