/*
 * Holds one placement point on a map as an X and a Y percentage. Both are doubles that start at 0,
 * and neither setter checks a range, so any value, negative or above 100, is stored and serialized
 * as given.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.MapPlacement
{
    /// <summary>
    /// TMM MapPlacement position
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - Percentage for the Map placement
    /// </remarks>
    [DataContract]
    public class MapPosition
    {
        private double _xPercent;
        [DataMember]
        public double XPercent
        {
            get { return _xPercent; }
            set { _xPercent = value; }
        }
        private double _yPercent;
        [DataMember]
        public double YPercent
        {
            get { return _yPercent; }
            set { _yPercent = value; }
        }
    }
}
