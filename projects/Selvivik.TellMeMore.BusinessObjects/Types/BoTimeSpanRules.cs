namespace Selvivik.TellMeMore.BusinessObjects.Types
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using Selvivik.TellMeMore.Internationalization;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// Provides business object rules for <see cref="TimeSpan"/> objects.
    /// </summary>
    public static class BoTimeSpanRules
    {
        /// <summary>
        /// Gets a time span view for synthesis.
        /// </summary>
        /// <param name="numberOfTicks">The number of ticks.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetTimeSpanViewForSynthesis(long numberOfTicks, string interfaceLanguage)
        {
            return GenericGetTimeSpanViewForSynthesis<string>(GetTimeSpanFromTicks(numberOfTicks), interfaceLanguage);
        }

        /// <summary>
        /// Gets a time span view for synthesis.
        /// </summary>
        /// <param name="numberOfTicks">The number of ticks.</param>
        /// <param name="interfaceLanguages">The interface languages in order of priority.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetTimeSpanViewForSynthesis(long numberOfTicks, Collection<string> interfaceLanguages)
        {
            return GenericGetTimeSpanViewForSynthesis<Collection<string>>(GetTimeSpanFromTicks(numberOfTicks), interfaceLanguages);
        }

        /// <summary>
        /// Gets a time span view for synthesis.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetTimeSpanViewForSynthesis(TimeSpan timeSpan, string interfaceLanguage)
        {
            return GenericGetTimeSpanViewForSynthesis<string>(timeSpan, interfaceLanguage);
        }

        /// <summary>
        /// Gets a time span view for synthesis.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="interfaceLanguages">The interface languages in order of priority.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetTimeSpanViewForSynthesis(TimeSpan timeSpan, Collection<string> interfaceLanguages)
        {
            return GenericGetTimeSpanViewForSynthesis<Collection<string>>(timeSpan, interfaceLanguages);
        }

        /// <summary>
        /// Calculates the remaining time from the given params.
        /// </summary>
        /// <param name="numberOfItems">The array of items.</param>
        /// <param name="itemsDone">The number of items results.</param>
        /// <param name="duration">The current duration in ticks.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetRemainingTime(int numberOfItems, int itemsDone, long duration)
        {
            TimeSpan remainingTime = GetReminingTime(numberOfItems, itemsDone, duration);
            return GetCultureIndependantTimeSpanViewForSynthesis(remainingTime);
        }

        /// <summary>
        /// Calculates the rounded time from the given params.
        /// </summary>
        /// <param name="seconds">The number of seconds.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetRoundedTime(int seconds)
        {
            // With one item and none done, GetReminingTime returns the elapsed span as it is.
            TimeSpan time = BoTimeSpanRules.GetReminingTime(1, 0, new TimeSpan(0, 0, seconds).Ticks);
            return GetCultureIndependantTimeSpanViewForSynthesis(time);
        }

        /// <summary>
        /// Calculates the rounded time from the given params.
        /// </summary>
        /// <param name="seconds">The number of seconds.</param>
        /// <param name="interfaceLanguages">The interface languages in order of priority.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetRoundedTime(int seconds, Collection<string> interfaceLanguages)
        {
            TimeSpan time = BoTimeSpanRules.GetReminingTime(1, 0, new TimeSpan(0, 0, seconds).Ticks);
            return GetTimeSpanViewForSynthesis(time, interfaceLanguages);
        }

        /// <summary>
        /// Calculates the remaining time from the given params.
        /// </summary>
        /// <param name="numberOfItems">The array of items.</param>
        /// <param name="itemsDone">The number of items results.</param>
        /// <param name="seconds">The current duration in seconds.</param>
        /// <param name="interfaceLanguages">The interface languages in order of priority.</param>
        /// <returns>The corresponding time span view.</returns>
        public static TimeSpanView GetRemainingTime(int numberOfItems, int itemsDone, int seconds, Collection<string> interfaceLanguages)
        {
            TimeSpan remainingTime = GetReminingTime(numberOfItems, itemsDone, new TimeSpan(0, 0, seconds).Ticks);
            return GetTimeSpanViewForSynthesis(remainingTime, interfaceLanguages);
        }

        /// <summary>
        /// Calculates the remaining time.
        /// </summary>
        /// <param name="numberOfItems">The number of items.</param>
        /// <param name="itemsDone">The number of items done.</param>
        /// <param name="duration">The duration.</param>
        /// <returns>The corresponding time span.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", Justification = "This will not happen.")]
        private static TimeSpan GetReminingTime(int numberOfItems, int itemsDone, long duration)
        {
            // Zero items would divide by zero below, so no remaining time is reported.
            if (numberOfItems == 0)
            {
                return TimeSpan.Zero;
            }

            if (itemsDone == numberOfItems)
            {
                return TimeSpan.Zero;
            }

            TimeSpan timeElapsed = GetTimeSpanFromTicks(duration);

            // Before any item is done there is no rate to scale by, so the elapsed time is
            // returned unchanged.
            if (itemsDone == 0)
            {
                return timeElapsed;
            }

            // This is a linear estimate from elapsed time and items left. For example, 600 s with
            // 4 of 10 items done gives 600 * 6 / 10 = 360 s.
            double remainingTime = (timeElapsed.TotalSeconds * (numberOfItems - itemsDone)) / numberOfItems;

            // An estimate of up to five minutes is shown to the second, and never below 1 s.
            if (remainingTime <= 300)
            {
                return new TimeSpan(0, 0, (int)Math.Max(Math.Round(remainingTime), 1));
            }

            // Larger estimates are rounded to 5-minute steps and capped at one minute less than
            // the elapsed time. For example, 360 s rounds to 300 s; the cap is 600 - 60 = 540 s,
            // so the result is 300 s.
            return new TimeSpan(0, 0, (int)Math.Min((Math.Round((remainingTime / 300)) * 300), timeElapsed.TotalSeconds - 60));
        }

        /// <summary>
        /// Gets a timespan from a certain tick number.
        /// </summary>
        /// <param name="numberOfTicks">The number of ticks.</param>
        /// <returns>The corresponding timespan.</returns>
        private static TimeSpan GetTimeSpanFromTicks(long numberOfTicks)
        {
            return new TimeSpan(numberOfTicks);
        }

        private static TimeSpanView GetCultureIndependantTimeSpanViewForSynthesis(TimeSpan remainingTime)
        {
            TimeSpanView remainingTimeSpanView = new TimeSpanView() { Value = remainingTime };

            // The text is "H:MM" using invariant digits. Days are folded into the hours and
            // seconds round the minutes, so 1 d 2 h 10 min 40 s becomes "26:11".
            remainingTimeSpanView.Text = String.Format(
                CultureInfo.InvariantCulture,
                "{0:0}:{1:00}",
                remainingTime.Hours + 24 * Math.Floor(remainingTime.TotalDays),
                Math.Round(((remainingTime.Minutes * 60d) + remainingTime.Seconds) / 60d));

            return remainingTimeSpanView;
        }

        #region Shared

        /// <summary>
        /// Generic version for appropriate type resolution.
        /// </summary>
        /// <typeparam name="Type">It can be either a <see cref="String"/> or a <see cref="Collection&lt;String&gt;"/>.</typeparam>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="interfaceLanguages">The interface language.</param>
        /// <returns>The corresponding time span view.</returns>
        private static TimeSpanView GenericGetTimeSpanViewForSynthesis<Type>(TimeSpan timeSpan, Type interfaceLanguages)
        {
            TimeSpanView remainingTimeSpanView = new TimeSpanView() { Value = timeSpan };

            // Seconds of 30 or more round the minute up. For example, 4 min 30 s counts as 5
            // minutes.
            Int32 roundedMinuts = timeSpan.Minutes + (timeSpan.Seconds >= 30 ? 1 : 0);

            // A span under one hour takes the minutes-only string.
            if (timeSpan.TotalHours < 1)
            {
                remainingTimeSpanView.Text = String.Format(CultureInfo.InvariantCulture, GetString("STR_TIME_MINUTS", interfaceLanguages), roundedMinuts);
            }
            else
            {
                remainingTimeSpanView.Text = String.Format(
                    CultureInfo.InvariantCulture,
                    GetString("STR_TIME_HOURS", interfaceLanguages),
                    Math.Floor(timeSpan.TotalHours),
                    roundedMinuts.ToString("00", CultureInfo.InvariantCulture));
            }

            return remainingTimeSpanView;
        }

        /// <summary>
        /// Gets the string from a type id and the interface language or prioritary interface languages.
        /// </summary>
        /// <param name="stringId">The strings identifier.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>The string value.</returns>
        private static string GetString(string stringId, object interfaceLanguage)
        {
            // The language argument is either a priority list or a single language name. Any other
            // type makes the cast below throw InvalidCastException.
            Collection<string> prioritiaryInterfaceLanguage = interfaceLanguage as Collection<string>;

            if (prioritiaryInterfaceLanguage != null)
            {
                return Strings.Instance.GetString(stringId, prioritiaryInterfaceLanguage);
            }
            
            return Strings.Instance.GetString(stringId, (String)interfaceLanguage);
        }
        #endregion
    }
}
