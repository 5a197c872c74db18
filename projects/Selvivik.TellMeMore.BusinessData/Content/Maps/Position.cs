using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    /// <summary>
    /// Position class
    /// </summary>
    /// <remarks>Defines the position for the icon,</remarks>
    [DataContract]
    public class Position
    {
        /// <summary>
        /// The coordinates are in the units of the container that displays the picture. They are
        /// not percentages, unlike MapPosition.
        /// </summary>
        private double _positionX;
        /// <summary>
        /// Position X (container *.swf) of the icon in the picture
        /// </summary>
        [DataMember]
        public double PositionX
        {
            get { return _positionX; }
            set { _positionX = value; }
        }

        private double _positionY;
        /// <summary>
        /// Position Y (container *.swf) of the icon in the picture
        /// </summary>
        [DataMember]
        public double PositionY
        {
            get { return _positionY; }
            set { _positionY = value; }
        }
    }
}
