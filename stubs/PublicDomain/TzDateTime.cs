// Stand-in for PublicDomain.TzDateTime, written from its callers (Selvivik.TellMeMore.Cache,
// .DataAccess, .UserStateStorage, .BusinessData, .Security, .DataAccess.Core): a date and time
// in a given time zone, read back in UTC through TimeZoneInfo.
using System;

namespace PublicDomain
{
    public class TzDateTime
    {
        private readonly DateTime _utc;

        /// <summary>
        /// A date and time as read on a clock of the given zone. A value already marked UTC is
        /// taken as it is.
        /// </summary>
        public TzDateTime(DateTime dateTime, TzTimeZone timeZone)
        {
            if (timeZone == null)
            {
                throw new ArgumentNullException("timeZone");
            }

            if (dateTime.Kind == DateTimeKind.Utc)
            {
                _utc = dateTime;
            }
            else
            {
                _utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), timeZone.Zone);
            }
        }

        /// <summary>
        /// The current moment, in the given zone.
        /// </summary>
        public static TzDateTime UtcNow(TzTimeZone timeZone)
        {
            return new TzDateTime(DateTime.UtcNow, timeZone);
        }

        public DateTime DateTimeUtc
        {
            get { return _utc; }
        }
    }
}
