/*
 * Computes a learner's synthesis figures for one user and one discipline. These cover connection
 * time grouped by week, total and per-mode learning durations, per-skill done and correct
 * percentages, worked levels, and paged lists of accessed notions. Each public method queries the
 * data-access factories again on every call. The only cached values are the interface-language
 * fallback list and the user's time zone offset, each loaded lazily on first use. Stored dates are
 * shifted by that offset before they are grouped or shown, and the first fallback language drives
 * all culture-dependent formatting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.DataAccess.Synthesis;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoSynthesis
    {
        #region Constants

        /// <summary>
        /// Used both for counting pages and as the page size in the paged query, so the two always
        /// agree.
        /// </summary>
        private const int AccessedNotionsPerPageInSynthesis = 20;

        #endregion Constants

        #region Private attributes

        private string _interfaceLanguage;
        private Collection<string> _interfaceLanguages;
        private SelvivikId _userId;
        private SelvivikId _disciplineId;
        /// <summary>
        /// Holds TimeSpan.MinValue until first read, which marks it as not yet loaded.
        /// </summary>
        private TimeSpan _userTimeZoneOffset;

        #endregion Private attributes

        public Collection<string> InterfaceLanguages
        {
            get
            {
                // Loaded once per instance from the interface language; every later use of
                // InterfaceLanguages[0] relies on this list having at least one entry.
                if (_interfaceLanguages == null)
                {
                    _interfaceLanguages = FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(_interfaceLanguage);
                }
                return _interfaceLanguages;
            }
        }

        public TimeSpan UserTimeZoneOffset
        {
            get
            {
                if (_userTimeZoneOffset == TimeSpan.MinValue)
                {
                    // The differential is passed as the seconds argument, so a value of 3600 gives
                    // an offset of one hour.
                    _userTimeZoneOffset = new TimeSpan(0, 0, 0, DaUserAccountFactory.CreateFactory().GetUserTimeZoneDifferential(_userId), 0);
                }
                return _userTimeZoneOffset;
            }
        }

        #region Constructors
        public BoSynthesis(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
        {
            _userId = userId;
            _disciplineId = disciplineId;
            _interfaceLanguage = interfaceLanguage;
            // Sets the not-loaded marker that UserTimeZoneOffset checks.
            _userTimeZoneOffset = TimeSpan.MinValue;
        }
        #endregion Constructors

        #region Public Methods

        private static int GetNumberOfPages(int numberOfItems)
        {
            // Ceiling division: 45 items give 2 + 1 = 3 pages, 40 give exactly 2, and 0 gives 0.
            return (numberOfItems / AccessedNotionsPerPageInSynthesis) + (numberOfItems % AccessedNotionsPerPageInSynthesis == 0 ? 0 : 1);
        }

        private Collection<AccessedNotion> GetAccessNotionsForExplanation(Collection<TrackingAccessedNotion> trackingAccessedNotions)
        {
            // One explanation reader, built for the grammar activity of the discipline's language,
            // serves the whole page.
            SelvivikId grammarActivityId = ContentReaderFactory.GetGrammarActivityId(BoDiscipline.GetLanguageForDiscipline(_disciplineId));
            var reader = ((IGrammarExplanation)ContentReaderFactory.GetActivityReader(grammarActivityId, ActivityType.GrammarExplanation, InterfaceLanguages));
            var accessedNotions = new Collection<AccessedNotion>();
            foreach (var accessedNotion in trackingAccessedNotions)
            {
                var notionId = new Collection<SelvivikId>();
                notionId.Add(accessedNotion.NotionId);
                var grammarPointTitle = reader.GetGrammarPointsTitle(notionId);
                // Notions with no title are dropped, so a page can hold fewer entries than the
                // page size.
                if (grammarPointTitle.Count > 0)
                {
                    var thematicAccessedNotion = new AccessedNotion();
                    // Only the Latin transcription of the first returned title is used.
                    thematicAccessedNotion.Text = grammarPointTitle[0].PointTitle.Transcriptions[TranscriptionType.Latin];
                    thematicAccessedNotion.LastAccessedDateTime = accessedNotion.LastAccessedDate + UserTimeZoneOffset;
                    accessedNotions.Add(thematicAccessedNotion);
                }
            }
            return accessedNotions;
        }

        private Collection<AccessedNotion> GetAccessNotionsForThematic(Collection<TrackingAccessedNotion> trackingAccessedNotions)
        {
            var accessedNotions = new Collection<AccessedNotion>();
            foreach (var accessedNotion in trackingAccessedNotions)
            {
                // Each notion id is opened as a dialogue to read its title, one reader per notion.
                var reader = new DialogueAccess(accessedNotion.NotionId);
                var thematicAccessedNotion = new AccessedNotion();
                thematicAccessedNotion.Text = reader.GetTitle();
                thematicAccessedNotion.LastAccessedDateTime = accessedNotion.LastAccessedDate + UserTimeZoneOffset;
                accessedNotions.Add(thematicAccessedNotion);
            }
            return accessedNotions;
        }

        /// <summary>
        /// Appends, without clearing the list, one entry per week that has connection time, in
        /// ascending week order. Each session goes into buckets starting at the week of its local
        /// start date. The start week and each following week are credited a full
        /// WeekInformation.WeekDuration while that much remains, and the remainder goes to the last
        /// week reached. For example, a session of 2.5 WeekDurations credits full amounts to its
        /// start week and the next week, and half to the third. With no sessions, minDate stays
        /// above maxDate and nothing is added.
        /// </summary>
        public void FillWorkOnWeeks(IList<WorkOnWeekInformation> workOnWeeks)
        {
            var periods = DaConnectionSessionFactory.CreateFactory().GetListOfConnectionSession(_userId, _disciplineId);
            var durationPerWeek = new Dictionary<DateTime, TimeSpan>();
            // The first fallback language gives the culture used for week boundaries, date formats
            // and month names.
            var cultureInfo = new CultureInfo(InterfaceLanguages[0]);
            var minDate = DateTime.MaxValue;
            var maxDate = DateTime.MinValue;

            for (int i = 0; i < periods.Count; i++)
            {
                DateTime startDate = periods[i].StartDate + UserTimeZoneOffset;
                var durationOfConnection = periods[i].Duration;

                var weekInformationOfStartDate = new WeekInformation(startDate, cultureInfo);
                var currentWeekDate = weekInformationOfStartDate.GetFirstDayOfCurrentWeek();
                if (currentWeekDate < minDate)
                {
                    minDate = currentWeekDate;
                }
                while (durationOfConnection >= WeekInformation.WeekDuration)
                {
                    if (!durationPerWeek.ContainsKey(currentWeekDate))
                    {
                        durationPerWeek.Add(currentWeekDate, TimeSpan.Zero);
                    }
                    durationPerWeek[currentWeekDate] = durationPerWeek[currentWeekDate].Add(WeekInformation.WeekDuration);

                    durationOfConnection -= WeekInformation.WeekDuration;
                    currentWeekDate = currentWeekDate + WeekInformation.WeekDuration;
                }

                // maxDate is taken after the full-week loop, so it is the last week a session
                // reached.
                if (currentWeekDate > maxDate)
                {
                    maxDate = currentWeekDate;
                }
                if (durationOfConnection > TimeSpan.Zero)
                {
                    if (!durationPerWeek.ContainsKey(currentWeekDate))
                    {
                        durationPerWeek.Add(currentWeekDate, TimeSpan.Zero);
                    }
                    durationPerWeek[currentWeekDate] = durationPerWeek[currentWeekDate].Add(durationOfConnection);
                }
            }
            for (DateTime weekDate = minDate; weekDate <= maxDate; weekDate = weekDate + WeekInformation.WeekDuration)
            {
                // Weeks inside the range with no recorded time are skipped, including a final week
                // reached by a session that was an exact multiple of a week long.
                if (durationPerWeek.ContainsKey(weekDate))
                {
                    var workOnWeekInformation = new WorkOnWeekInformation();
                    var currentWeek = new WeekInformation(weekDate, cultureInfo);
                    var lastDayOfWeek = currentWeek.GetFirstDayOfNextWeek().AddDays(-1);

                    workOnWeekInformation.Year = currentWeek.Year;
                    workOnWeekInformation.WeekNumber = currentWeek.WeekNumber;
                    workOnWeekInformation.From = BoDateTimeRules.FormatFullDate(weekDate, cultureInfo);
                    workOnWeekInformation.To = BoDateTimeRules.FormatFullDate(lastDayOfWeek, cultureInfo);
                    workOnWeekInformation.Duration = BoTimeSpanRules.GetTimeSpanViewForSynthesis(durationPerWeek[weekDate],InterfaceLanguages[0]);
                    //Getting the month that holds most days of the week
                    DateTime middleDayInTheWeek = lastDayOfWeek.Day > 3 ? lastDayOfWeek : lastDayOfWeek.AddDays(-4);
                    // If the week ends on the 3rd, it steps back 4 days into the previous month,
                    // which then holds most of the week's days.
                    workOnWeekInformation.Month = cultureInfo.DateTimeFormat.AbbreviatedMonthNames[middleDayInTheWeek.Month - 1] + " " + middleDayInTheWeek.Year;
                    workOnWeeks.Add(workOnWeekInformation);
                }
            }
        }

        public string GetStartOfLearningDate()
        {
            // The registration date is formatted as stored, without the time zone shift applied
            // elsewhere.
            return BoDateTimeRules.FormatFullDate(DaLearningProjectFactory.CreateFactory().LoadById(_userId, _disciplineId).RegistrationDate, InterfaceLanguages[0]);
        }

        public TimeSpanView GetLearningDuration()
        {
            return BoTimeSpanRules.GetTimeSpanViewForSynthesis(DaConnectionSessionFactory.CreateFactory().GetPupilConnectionTime(_userId, _disciplineId), InterfaceLanguages[0]);
        }

        public TimeSpanView GetLearningDurationInActivities()
        {
            // Excludes library time, which GetLearningDurationInLibrary reports on its own.
            return BoTimeSpanRules.GetTimeSpanViewForSynthesis(DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationAllModesExceptLibrary(_userId, _disciplineId), InterfaceLanguages[0]);
        }

        public TimeSpanView GetLearningDurationInLibrary()
        {
            return BoTimeSpanRules.GetTimeSpanViewForSynthesis(DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationByMode(_userId, _disciplineId, NavigationMode.Library), InterfaceLanguages[0]);
        }

        public TimeSpanView GetOtherLearningDuration()
        {
            // The raw connection and activity totals are read as ticks.
            var pupilConnectionTime = new TimeSpan(DaConnectionSessionFactory.CreateFactory().GetPupilConnectionTime(_userId, _disciplineId));
            var workingSessionLearningDurationAllModes = new TimeSpan(DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationAllModes(_userId, _disciplineId));
            var learningDurationOutsideActivities = pupilConnectionTime - workingSessionLearningDurationAllModes;
            // The difference can be negative when activity time exceeds connection time, for
            // example 1h connected against 1h10m in activities gives -10 minutes; it is clamped to
            // zero.
            if (learningDurationOutsideActivities < TimeSpan.Zero)
            {
                learningDurationOutsideActivities = TimeSpan.Zero;
            }
            return BoTimeSpanRules.GetTimeSpanViewForSynthesis(learningDurationOutsideActivities, InterfaceLanguages[0]);
        }

        public TimeSpanView GetRecommendedWorkTimeThreshold()
        {
            // A fixed threshold of 1 hour 30 minutes, the same for every user and discipline.
            return BoTimeSpanRules.GetTimeSpanViewForSynthesis(new TimeSpan(0, 1, 30, 0, 0), InterfaceLanguages[0]);
        }

        /// <summary>
        /// Returns one entry per Skills value in enum order. Done is a skill's share of all items
        /// done across skills, and Correct is its correct count over its own done count. For
        /// example, 30 done with 24 correct out of a total of 120 gives 30/120 and 24/30. Skills
        /// absent from the data get zero percent for both.
        /// </summary>
        public IList<SynthesisOfSkill> GetSkillsWork()
        {
            var detailedSynthesis = DaGlobalSynthesisFactory.CreateFactory().GetDetailedSynthesis(_userId, _disciplineId);
            int totalDone = 0;
            foreach (var detailedSkill in detailedSynthesis.Values)
            {
                totalDone += detailedSkill.Done;
            }
            var synthesisOfSkills = new Collection<SynthesisOfSkill>();
            foreach (Skills skill in Enum.GetValues(typeof(Skills)))
            {
                var synthesisOfSkill = new SynthesisOfSkill();
                synthesisOfSkill.Skill = skill;
                if (detailedSynthesis.ContainsKey(skill))
                {
                    synthesisOfSkill.Done = BoTrackingPercent.GetTrackingPercent(detailedSynthesis[skill].Done, totalDone, InterfaceLanguages[0]);
                    synthesisOfSkill.Correct = BoTrackingPercent.GetTrackingPercent(detailedSynthesis[skill].Correct, detailedSynthesis[skill].Done, InterfaceLanguages[0]);
                }
                else
                {
                    synthesisOfSkill.Done = BoTrackingPercent.GetTrackingZeroPercent(InterfaceLanguages[0]);
                    synthesisOfSkill.Correct = BoTrackingPercent.GetTrackingZeroPercent(InterfaceLanguages[0]);
                }
                synthesisOfSkills.Add(synthesisOfSkill);
            }
            return synthesisOfSkills;
        }

        public IList<Level> GetWorkedLevels()
        {
            var levelDatas = DaGlobalSynthesisFactory.CreateFactory().GetWorkedLevels(_userId, _disciplineId, SelvivikId.Empty, InterfaceLanguages);
            Collection<LocalizedTextDictionary> translations = new Collection<LocalizedTextDictionary>();
            for (int i = 0; i < levelDatas.Count; i++)
            {
                translations.Add(levelDatas[i].Name);
            }
            // A single language is chosen for all levels so that every name appears in the same
            // language.
            string commonLanguage = LocalizedTextDictionary.FindBestCommonLanguage(translations, InterfaceLanguages);

            var levels = new Collection<Level>();
            for (int i = 0; i < levelDatas.Count; i++)
            {
                var level = new Level();
                level.Name = levelDatas[i].Name[commonLanguage];
                level.Description = string.Empty;
                level.Id = levelDatas[i].Id;
                level.Number = levelDatas[i].Number;
                levels.Add(level);
            }
            return levels;
        }

        public Collection<SynthesisOfAccessedNotion> GetSynthesisOfAccessNotions()
        {
            var links = DaActivityFactory.CreateFactory().GetAccessedNotionSize(_userId, _disciplineId);
            // The current time is shifted into the user's local time, like the stored dates.
            DateTime now = DateTime.UtcNow + UserTimeZoneOffset;
            var synthesisOfAccessdNotion = new Collection<SynthesisOfAccessedNotion>();
            // One summary per notion type that has a count; types with no entry produce nothing.
            foreach (NotionType type in links.Keys)
            {
                SynthesisOfAccessedNotion synthesis = new SynthesisOfAccessedNotion();
                synthesis.TypeOfNotion = type;
                synthesis.CurrentDate = now;
                synthesis.PreviousWeekDate = new WeekInformation(now, new CultureInfo(InterfaceLanguages[0])).GetFirstDayOfCurrentWeek();
                // On the first day of a week, the reference date moves back to the first day of
                // the previous week, so it never equals today.
                if (synthesis.CurrentDate.DayOfYear == synthesis.PreviousWeekDate.DayOfYear)
                {
                    synthesis.PreviousWeekDate = new WeekInformation(now, new CultureInfo(InterfaceLanguages[0])).GetFirstDayOfPreviousWeek();
                }
                synthesis.PageCount = GetNumberOfPages(links[type]);
                synthesisOfAccessdNotion.Add(synthesis);
            }
            return synthesisOfAccessdNotion;
        }

        public Collection<AccessedNotion> GetPaginatedAccessedNotions(NotionType notionType, int pageNumber)
        {
            // Checked in order: the page is at least 1, the type has a count, then the page is no
            // greater than the page count.
            if (pageNumber <= 0)
            {
                throw new InvalidArgumentsException("Page numbers start from 1. 0 or below are not allowed.");
            }

            var num = DaActivityFactory.CreateFactory().GetAccessedNotionSize(_userId, _disciplineId);

            if (! num.ContainsKey(notionType))
            {
                throw new InvalidArgumentsException("Notion type: " + notionType.ToString() + " does not exist!");
            }
            int numberOfNotion = num[notionType];

            int totalNumberOfPage = GetNumberOfPages(numberOfNotion);
            if (pageNumber > totalNumberOfPage)
            {
                throw new InvalidArgumentsException("Only " + totalNumberOfPage + " pages are available.");
            }
            // The count and the page are read in separate queries.
            Collection<TrackingAccessedNotion> trackingAccessedNotions = DaActivityFactory.CreateFactory().GetPaginatedAccessedNotion(_userId, _disciplineId, notionType, AccessedNotionsPerPageInSynthesis, pageNumber);
            switch (notionType)
            {
                case NotionType.Explanation:
                    return GetAccessNotionsForExplanation(trackingAccessedNotions);
                case NotionType.Thematic:
                    return GetAccessNotionsForThematic(trackingAccessedNotions);
                // A type with a count other than Explanation or Thematic still throws here.
                default:
                    throw new NotSupportedException();
            }
        }

        #endregion Public Methods
    }
}
