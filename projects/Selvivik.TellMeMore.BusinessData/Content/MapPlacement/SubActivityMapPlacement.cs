using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Association;

namespace Selvivik.TellMeMore.BusinessData.Content.MapPlacement
{
    /// <summary>
    /// TMM SubActivity MapPlacement
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - an image
    ///     - title of the SubActivity MapPlacement 
    /// </remarks>
    [DataContract]
    public class SubActivityMapPlacement : SubActivityAssociation<Sentence, MapPosition>
    {
        /// <summary>
        /// The image the sentences are placed on. The Sentence-to-MapPosition pairing itself comes
        /// from the SubActivityAssociation base.
        /// </summary>
        private Medium _image;
        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }
        private string _title;
        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public SubActivityMapPlacement()
        {
            // Image and Title start non-null on a locally built instance only. Deserialized
            // instances skip this constructor.
            _image = new Medium();
            _title = string.Empty;
        }
    }
}
