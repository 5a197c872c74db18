// Stand-in for Infragistics.UltraChart.Core.Primitives, written from the callers
// (Selvivik.TellMeMore.Web SynthesisUserControl, IdentifiedHomeWithLevelUserControl):
// the scene graph handed to FillSceneGraph handlers. UltraChart puts one Box in it per
// data value (Row = data row, Column = value column, both from 0), and paints the value
// with the Box's PE.
using System.Collections.ObjectModel;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Core.Primitives
{
    public abstract class Primitive
    {
        private PaintElement _pe = new PaintElement();

        /// <summary>
        /// Path of the layer that drew the primitive; null for the data boxes.
        /// </summary>
        public string Path { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        public PaintElement PE
        {
            get { return _pe; }
            set { _pe = value; }
        }
    }

    public class Box : Primitive
    {
    }

    public class PrimitiveCollection : Collection<Primitive>
    {
    }
}
