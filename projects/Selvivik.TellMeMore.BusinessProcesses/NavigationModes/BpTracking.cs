/*
 * Answers pupil-facing tracking queries: the completion state and percent correct of a tracked
 * activity, learning time per discipline and mode, the last worked discipline, and a training
 * certificate. BpTracking is a singleton with no instance state. Each method builds its result
 * from business-object and data-access factories it calls on the spot. GetTrackingActivity and
 * GetWorkingTime demand the Pupil role through PrincipalPermission. GetTrainingCertificat scans
 * all user accounts against all available disciplines to find the single longest learning
 * duration, then derives worked hours and a security code from it and the first license number.
 */
using System;
using System.Collections.Generic;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Tracking;
using Selvivik.TellMeMore.BusinessObjects;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.DataAccess.Synthesis;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.TellMeMore.BusinessObjects.Product;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;


namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
    public class BpTracking
    {
        #region singleton

        public static BpTracking Instance
        {
            get
            {
                // Shared through Singleton<BpTracking>; the private constructor below means this
                // property is the way to reach the class.
                return Singleton<BpTracking>.Instance;
            }
        }

        private BpTracking() { }


        #endregion

        #region Methods

        /// <summary>
        /// Return the trackingActivityView
        /// </summary>
        /// <param name="trackingId">SelvivikId</param>
        /// <param name="interfaceLanguage">string</param>
        /// <returns>TrackingActivityView</returns>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Pupil")]
        public TrackingActivityView GetTrackingActivity(SelvivikId trackingId, string interfaceLanguage)
        {
            TrackingActivityView trackingActivityView = new TrackingActivityView();

            BoTrackingActivity trackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingId);

            ActivityType activityType = trackingActivity.NavigationContext.ActivityType;

            // Browsing activities, and the reading-coach intro when in ReadingCoaching mode, are
            // reported as completed with 1 of 1 correct, whatever items were recorded.
            if (activityType == ActivityType.BrowsingActivity
                || (trackingActivity.NavigationContext.Mode == NavigationMode.ReadingCoaching
                && activityType == ActivityType.ReadingCoachIntro))
            {
                trackingActivityView.Completed = true;

                trackingActivityView.PercentCorrect = BoTrackingPercent.GetTrackingPercent(1, 1, interfaceLanguage);
            }
            else
            {
                // Completion is judged against the item count of the mode built from this
                // activity's navigation context.
                trackingActivityView.Completed = trackingActivity.HasBeenCompleted(BoModeFactory.CreateBoMode(trackingActivity.NavigationContext).NumberOfItems);

                // Score is items correct over items done, with interfaceLanguage passed along to
                // the percent helper.
                trackingActivityView.PercentCorrect = BoTrackingPercent.GetTrackingPercent(trackingActivity.ItemsCorrect, trackingActivity.ItemsDone, interfaceLanguage);
            }

            return trackingActivityView;
        }

        /// <summary>
        /// Returns the working time or working time in the mode if != NavigationMode.Undefined
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="disciplineId"></param>
        /// <param name="mode"></param>
        /// <returns>TimeSpan</returns>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Pupil")]
        public TimeSpan GetWorkingTime(SelvivikId userId, SelvivikId disciplineId, NavigationMode mode)
        {
            long ticks = 0;

            // Undefined mode means free navigation, so learning duration is summed over all modes
            // instead of one.
            if (mode == NavigationMode.Undefined)//Free
            {
                ticks = DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationAllModes(userId, disciplineId);
            }
            else //All other modes
            {
                ticks = DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationByMode(userId, disciplineId, mode);
            }

            // The data layer returns ticks of 100 ns; 36,000,000,000 ticks becomes a one-hour
            // TimeSpan.
            return new TimeSpan(ticks);

        }

        /// <summary>
        /// Returns the last worked Discipline
        /// SelvivikId.Empty if no Discipline worked
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public SelvivikId GetLastWorkedDiscipline(SelvivikId userId)
        {
            SelvivikId value = Selvivik.TellMeMore.DataAccess.Tracking.DaWorkingSessionFactory.CreateFactory().GetLastDisciplineWorked(userId);

            // Callers get SelvivikId.Empty rather than null when no discipline has been worked.
            if (value == null)
            {
                value = SelvivikId.Empty;
            }

            return value;
        }
        /// <summary>
        /// Return the TrainingCertificate for the interfaceLanguage
        /// </summary>
        /// <param name="interfaceLanguage"></param>
        /// <returns></returns>
        public TrainingCertificate GetTrainingCertificat(string interfaceLanguage)
        {
            TrainingCertificate certificate = new TrainingCertificate();
            // An unrecognised culture name makes this constructor throw before any certificate
            // field is filled.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(interfaceLanguage);

            // The certificate date is the current local time, formatted for the interface culture.
            certificate.Date = BoDateTimeRules.FormatFullDate(DateTime.Now, cultureInfo);
            
            //Disciplines
            certificate.Disciplines = BoDiscipline.GetAllAvailableDisciplines();

            //License
            certificate.LicenseNumbers = BoProductActivation.GetLicenseNumbers();

            // Holds the largest learning duration in ticks over every user and discipline pair. It
            // stays 0 when there are no accounts or no disciplines, which later gives 0 worked
            // hours.
            long bestLongWorkingTime = 0;
            long workingTime;

            //users for certificate
            IList<Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles.UserAccount> userAccounts = BoUserAccount.GetUserAccountList();


            foreach (UserAccount userAccount in userAccounts)
            {
                foreach (Discipline discipline in certificate.Disciplines)
                {
                    // One query per user per discipline, so the cost grows with users times
                    // disciplines.
                    workingTime = DaGlobalSynthesisFactory.CreateFactory().GetWorkingSessionLearningDurationAllModes(userAccount.Id, discipline.Id);

                    if (workingTime > bestLongWorkingTime)
                    {
                        bestLongWorkingTime = workingTime;
                    }
                }
            }

            //Security Code
            certificate.SecurityCode = string.Empty;
            // These defaults remain when the condition below fails.
            certificate.WorkedHours = 0;

            // Requires a discipline, a license number, and a first license of at least five
            // characters, because the Substring below takes its last five.
            if (certificate.Disciplines.Count > 0 && certificate.LicenseNumbers.Count > 0 && certificate.LicenseNumbers[0].Length >= 5)
            {
                // The byte comes from the discipline id for the first language of the first
                // discipline.
                byte i = (byte)Languages.GetDisciplineIdFromCulture(certificate.Disciplines[0].Languages[0]);
                // Takes the last five characters of the first license: "ABCDEFGH" gives "DEFGH".
                string value = certificate.LicenseNumbers[0].Substring(certificate.LicenseNumbers[0].Length - 5);
                TimeSpan timeSpan = new TimeSpan(bestLongWorkingTime);
                // The total hours, at most 255 so that the byte cast below stays in range: a best
                // time of 30 hours 15 minutes gives 30.
                certificate.WorkedHours = (int)Math.Min(timeSpan.TotalHours, byte.MaxValue);
                // The discipline byte, capped hours and license suffix are combined into the
                // certificate's security code.
                certificate.SecurityCode = ServiceMethods.GetEncodeTracking(i, (byte)certificate.WorkedHours, value);
            }



            return certificate;
        }
        #endregion

    }
}
