using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    /// <summary>
    /// Icon class
    /// </summary>
    /// <remarks>Defines an icon placed on a map</remarks>
    public class Icon
    {
        /// <summary>
        /// An icon is tied to a sub-activity through Link and is drawn at Position.
        /// </summary>
        private int _iconPictogramId;
        private Link _link;
        private Position _position;
        private string _culturalCardTitle;
        /// <summary>
        /// Id of Icon
        /// </summary>
        [DataMember]
        public int IconPictogramId
        {
            get { return _iconPictogramId; }
            set { _iconPictogramId = value; }
        }
        /// <summary>
        /// locate the sub-activity
        /// </summary>
        [DataMember]
        public Link Link
        {
            get { return _link; }
            set { _link = value; }
        }
        /// <summary>
        ///position of the icon
        /// </summary>
        [DataMember]
        public Position Position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// if not empty, will  open the culturalCard with the textId associated, but will NOT open the sub-activity
        /// </summary>
        [DataMember]
        public string CulturalCardTitle
        {
            // A non-empty title makes the icon open a cultural card instead of the linked
            // sub-activity. Null and empty both keep the link behaviour.
            get { return _culturalCardTitle; }
            set { _culturalCardTitle = value; }
        }


        public Icon()
        {
            // CulturalCardTitle is left null here, and null is read as empty.
            _link = new Link();
            _position = new Position();
        }
    }
}
