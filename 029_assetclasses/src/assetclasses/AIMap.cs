using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIMap exercise.
    /// </summary>
    [Serializable]
    public class AIMap : AIBase
    {
        // Fields
        private Sentence _mapTitle;
        private Medium _map;
        private Collection<MapLayer> _layers;
        private Collection<PositionText> _pictograms;
        private Collection<int> _zooms;

        /// <summary>
        /// Title of the map.
        /// </summary>
        public Sentence MapTitle
        {
            get { return _mapTitle; }
            set { _mapTitle = value; }
        }

        /// <summary>
        /// Map image.
        /// </summary>
        public Medium Map
        {
            get { return _map; }
            set { _map = value; }
        }

        /// <summary>
        /// Layers.
        /// </summary>
        public Collection<MapLayer> Layers
        {
            get { return _layers; }
        }

        /// <summary>
        /// Pictograms.
        /// </summary>
        public Collection<PositionText> Pictograms
        {
            get { return _pictograms; }
        }

        /// <summary>
        /// Zoom levels.
        /// </summary>
        public Collection<int> Zooms
        {
            get { return _zooms; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIMap()
            : base()
        {
            _layers = new Collection<MapLayer>();
            _pictograms = new Collection<PositionText>();
            _zooms = new Collection<int>();
        }
    }
}
#endregion
