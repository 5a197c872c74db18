/*
 * Holds a serialized list of integer slice values for one layer image; SliceLayer stores these
 * images in a dictionary keyed by level.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    [DataContract]
    public class LayerImage
    {
        /// <summary>
        /// Collection of the slice <p/>
        /// </summary>
        private Collection<int> _imageSlices;
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> ImageSlices
        {
            get { return _imageSlices; }
            set { _imageSlices = value; }
        }

        /// <summary>
        /// Starts the list empty, so a newly created image has no slices rather than a null list.
        /// </summary>
        public LayerImage()
        {
            _imageSlices = new Collection<int>();
        }
    }
}
