// Stand-in for PublicDomain.TzTimeZone, written from its callers (Selvivik.TellMeMore.Cache,
// .DataAccess, .UserStateStorage, .BusinessData, .Security, .DataAccess.Core): a time zone
// backed by TimeZoneInfo.
using System;

namespace PublicDomain
{
    public class TzTimeZone
    {
        private readonly TimeZoneInfo _zone;

        private TzTimeZone(TimeZoneInfo zone)
        {
            _zone = zone;
        }

        /// <summary>
        /// The time zone of the machine.
        /// </summary>
        public static TzTimeZone CurrentTimeZone
        {
            get { return new TzTimeZone(TimeZoneInfo.Local); }
        }

        /// <summary>
        /// The name of the zone. The callers keep it in the same session value as names such as
        /// "Europe/Paris", so the zone's id is given (Mono reads it from the tz database).
        /// </summary>
        public string StandardName
        {
            get { return _zone.Id; }
        }

        internal TimeZoneInfo Zone
        {
            get { return _zone; }
        }
    }
}
