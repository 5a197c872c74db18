// Stand-in for Infragistics.UltraChart.Shared.Events, written from the callers
// (Selvivik.TellMeMore.Web SynthesisUserControl, IdentifiedHomeWithLevelUserControl):
// FillSceneGraph lets a page repaint data boxes before the chart is rendered.
using Infragistics.UltraChart.Core.Primitives;

namespace Infragistics.UltraChart.Shared.Events
{
    public delegate void FillSceneGraphEventHandler(object sender, FillSceneGraphEventArgs e);

    public class FillSceneGraphEventArgs : System.EventArgs
    {
        private readonly PrimitiveCollection _sceneGraph;

        public FillSceneGraphEventArgs(PrimitiveCollection sceneGraph)
        {
            _sceneGraph = sceneGraph;
        }

        public PrimitiveCollection SceneGraph
        {
            get { return _sceneGraph; }
        }
    }
}
