using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    /// <summary>
    /// TMM SubActivity Maps
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - title of the Activity
    ///     - Zooms
    ///     - layers
    /// </remarks>
    [DataContract]
    public class SubActivityMaps : SubActivity
    {
        private Sentence _title;
        private Medium _canvas;
        /// <summary>
        /// The zoom levels offered for the map. They can line up with the SliceLayer keys.
        /// </summary>
        private Collection<int> _zooms;
        /// <summary>
        /// The collection is typed as Layer, so it can hold IconLayer and SliceLayer instances.
        /// Serializing those subtypes across a service needs them to be known types.
        /// </summary>
        private Collection<Layer> _layers;

        /// <summary>    
        /// the title of the SubActivity
        /// </summary>
        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// collection of layers of the Map
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Layer> Layers
        {
            get { return _layers; }
            set { _layers = value; }
        }
        /// <summary>
        /// The Zooms of the Map
        /// </summary>      
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> Zooms
        {
            get { return _zooms; }
            set { _zooms = value; }
        }
        /// <summary>
        /// the Canvas of the Map
        /// </summary>
        [DataMember]
        public Medium Canvas
        {
            get { return _canvas; }
            set { _canvas = value; }
        }

        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public SubActivityMaps()
        {
            // All four members start non-null on a new instance. A deserialized instance keeps
            // only what the payload carries.
            _title = new Sentence();
            _canvas = new Medium();
            _zooms = new Collection<int>();
            _layers = new Collection<Layer>();
        }
    }
}
