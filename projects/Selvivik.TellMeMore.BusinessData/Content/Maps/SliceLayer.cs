using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    [DataContract]
    public class SliceLayer : Layer
    {

        /// <summary>
        /// Dictionary of the ImageSlices, keys represent the level where the slice appear, value is a collection<p/>
        /// </summary>
        private Dictionary<int, LayerImage> _imageSlices;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Dictionary<int, LayerImage> ImageSlices
        {
            get { return _imageSlices; }
            set { _imageSlices = value; }
        }
        public SliceLayer()
        {
            _imageSlices = new Dictionary<int, LayerImage>();
        }
    }
}
