#region Using Directives

using System;
using Selvivik.Types;
using System.Runtime.Serialization;

#endregion
namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    /// <summary>
    /// Describes a timeZone.
    /// </summary>
    [DataContract]
    public class TimeZoneData
    {
        #region Data Members

        /// <summary>
        /// There is no constructor, so Name starts null and TimeZoneOffset starts at TimeSpan.Zero.
        /// </summary>
        private SelvivikId _id;
        private string _name;
        private TimeSpan _timeZoneOffset;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id of the time zone.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the name of the time zone.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the offset off the time zone.
        /// </summary>
        [DataMember]
        public TimeSpan TimeZoneOffset
        {
            // The offset is stored as a TimeSpan, for example -5 h or +1 h. It is not validated.
            get { return _timeZoneOffset; }
            set { _timeZoneOffset = value; }
        }

        #endregion
    }
}
