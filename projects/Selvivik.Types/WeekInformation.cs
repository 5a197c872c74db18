namespace Selvivik.Types
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Week information calculator class.
    /// </summary>
    public class WeekInformation
    {
        // Save time not instantiating this every time
        private static readonly TimeSpan weekDuration = new TimeSpan(7, 0, 0, 0);

        #region Private Variables
        /// <summary>
        /// Week and year are computed once in the constructor and do not follow later changes to
        /// the culture.
        /// </summary>
        int _week;
        int _year;
        DateTime _dateTime;
        CultureInfo _cultureInfo;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the "week duration" (a week length as a time span).
        /// </summary>
        public static TimeSpan WeekDuration
        {
            get
            {
                return (weekDuration);
            }
        }

        /// <summary>
        /// Gets the week number corresponding to the date.
        /// </summary>
        public int WeekNumber
        {
            get
            {
                return (_week);
            }
        }

        /// <summary>
        /// Gets the year corresponding to the date.
        /// </summary>
        public int Year
        {
            get
            {
                return (_year);
            }
        }

        /// <summary>
        /// Gets the DateTime corresponding to the date.
        /// </summary>
        public DateTime WeekDateTime
        {
            get
            {
                return (_dateTime);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for the WeekInformation class.
        /// Calculates the corresponding week and year values.
        /// </summary>
        /// <param name="date">The DateTime from which we extract a  week date.</param>
        /// <param name="cultureInfo">The culture information for the given language / country.</param>
        public WeekInformation(DateTime date, CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo;
            _dateTime = date;

            WeekCalculation();
        }
        #endregion

        #region public Methods
        /// <summary>
        /// Gets the first day of current week.
        /// </summary>
        /// <returns>A DateTime object.</returns>
        public DateTime GetFirstDayOfCurrentWeek()
        {
            // Time of day is dropped so week starts fall at midnight.
            DateTime currentday = _dateTime.Date;

            // Loop through the days to calculate until we reach the first week day (monday for european)
            while (currentday.DayOfWeek != _cultureInfo.DateTimeFormat.FirstDayOfWeek)
            {
                // Walks back at most six days to the culture's first weekday.
                currentday = currentday.AddDays(-1);
            }
            return (currentday);
        }

        /// <summary>
        /// Gets the first day of next week.
        /// </summary>
        /// <returns>A DateTime object.</returns>
        public DateTime GetFirstDayOfNextWeek()
        {
            DateTime currentDate = GetFirstDayOfCurrentWeek();

            // Adds exactly seven days; across a daylight-saving change the wall clock may differ
            // by an hour.
            DateTime nextWeek = currentDate + WeekDuration;

            return (nextWeek);
        }

        /// <summary>
        /// Gets the first day of previous week.
        /// </summary>
        /// <returns>A DateTime object.</returns>
        public DateTime GetFirstDayOfPreviousWeek()
        {
            DateTime currentDate = GetFirstDayOfCurrentWeek();

            DateTime previousWeek = currentDate - WeekDuration;

            return (previousWeek);
        }

        /// <summary>
        /// Gets the time till next week.
        /// </summary>
        /// <returns>The time span.</returns>
        public TimeSpan GetTimeTillNextWeek()
        {
            // Uses the full date and time; for example Wednesday 12:00 with Monday weeks gives 4
            // days 12 hours.
            TimeSpan timeSpan = (WeekDuration - (_dateTime - GetFirstDayOfCurrentWeek()));
            return (timeSpan);
        }

        /// <summary>
        /// Converts a week information object to its string representation in the  `yyyy-ww` format.
        /// </summary>
        public override string ToString()
        {
            // For example week 3 of 2009 is shown as "2009-03".
            return (String.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}", _year, _week));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Calculation of the week number and year number.
        /// </summary>
        void WeekCalculation()
        {
            // Neutral cultures such as "zh-Hans" or "ar" have no calendar rules for weeks here, so
            // they are refused.
            if (_cultureInfo.IsNeutralCulture)
            {
                throw new ArgumentException("Need a non-neutral culture for week calculation.");
            }

            _year = _dateTime.Year;

            // Note that since we ask for the week in the calendar, we let DateTimeFormatInfo decide on
            // what the first day in the week is, but we feed the FirstDayOfWeek as well
            _week = _cultureInfo.Calendar.GetWeekOfYear(
                _dateTime,
                _cultureInfo.DateTimeFormat.CalendarWeekRule,
                _cultureInfo.DateTimeFormat.FirstDayOfWeek
                );

            // Week 53 is so short that we label it week 1
            if (_week == 53 &&
                (_cultureInfo.Calendar.GetWeekOfYear(
                _dateTime.AddDays(7),
                _cultureInfo.DateTimeFormat.CalendarWeekRule,
                _cultureInfo.DateTimeFormat.FirstDayOfWeek) == 2))
            {
                // Make sure week 53 is labelled week 1 , i.e. The end of the current year is actually
                // also the beginning of next week - week 1 - we also need to update the year information
                _week = 1;
            }

            // December 31st 2006 is Sunday, but Monday, January 1st is week 1,2007
            // meaning Dec 31st 2006 should be labelled 1,2007 and NOT 53,2006
            // Also true December 29 2008, which is Monday
            // But, we should NOT label January 4th 2006 as ... January 1st, 2007 just
            // because they are still in the same week
            //
            // Also, watch out for the fact that seeing week 1 and a month of the year being December
            // actually means that the next year should be showed, for example: 1. 1. 2009 according
            // Microsoft is in 2009 week 1, thus, we have to update the year information as well
            if (_week == 1 && _dateTime.Month == 12)
            {
                // A December date labelled week 1 belongs to the next year's week, so the year
                // moves forward.
                _year = _dateTime.AddYears(1).Year;
            }

            // Microsoft will ALSO tell you that December 31st 2006 is both in week 1 AND week 53
            // "Believe it or not" we have updated our routines so that this is not the case anymore.
            // Seeing as I can't write a test for it properly I'm out of my mind, I've went for the extra check
            // necessary to correct this 'issue.'
            // Tested with a range of checks trying to be as fair as possible to show that either
            // we are correct or Microsoft didn't sleep for 3 nights and 2 weeks, but this should be the case.
            // Best condition is covered by the previous case - but may need further updating later on
            if (_week >= 52 && _dateTime.Month == 1)
            {
                // A January date in week 52 or 53 belongs to the previous year's last week.
                _year = _dateTime.AddYears(-1).Year;
            }

            return;
        }
        #endregion
    }
}
