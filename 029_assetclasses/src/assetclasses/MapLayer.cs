using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Layer of a map.
    /// </summary>
    [Serializable]
    public class MapLayer
    {
        // Fields
        private string _layerTitle;
        private Hashtable _calqueNumbers;

        /// <summary>
        /// Title key of the layer.
        /// </summary>
        public string LayerTitle
        {
            get { return _layerTitle; }
            set { _layerTitle = value; }
        }

        /// <summary>
        /// Collection of image slices (int) per level.
        /// </summary>
        public Hashtable CalqueNumbers
        {
            get { return _calqueNumbers; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MapLayer()
        {
            _layerTitle = string.Empty;
            _calqueNumbers = new Hashtable();
        }
    }
}
#endregion
