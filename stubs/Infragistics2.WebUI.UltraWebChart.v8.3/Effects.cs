// Stand-in for Infragistics.UltraChart.Resources.Effects.EffectsCollection, written from the
// callers (ASP.PrecompiledPages, Selvivik.TellMeMore.Web markup). The effects are kept; the
// HTML rendering draws none.
using System.Collections.ObjectModel;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Resources.Effects
{
    public class EffectsCollection : Collection<GradientEffect>
    {
    }
}
