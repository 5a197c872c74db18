using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Class handler of ELearningProjectManager.
    /// </summary>
    [DataContract]
    public class ELearningProjectManager : Actor
    {
        /// <summary>
        /// DateLastReport and DateNextReport are independent values. Nothing enforces that the next
        /// date follows the last one, or that it matches ReportPeriodicity.
        /// </summary>
        private DateTime _dateLastReport;
        private DateTime _dateNextReport;
        /// <summary>
        /// Holds all copy addresses in one string rather than a list. Splitting and validating the
        /// addresses is left to consumers.
        /// </summary>
        private string _emailAddressesCopy;
        /// <summary>
        /// Sets how often reports are due. Advancing DateNextReport by this period is not done
        /// here.
        /// </summary>
        private Periodicity _reportPeriodicity;

        #region Properties
        /// <summary>
        /// Gets or sets the date of the last report.
        /// </summary>
        /// <value>The date of the last report.</value>
        [DataMember]
        public DateTime DateLastReport
        {
            get { return _dateLastReport; }
            set { _dateLastReport = value; }
        }

        /// <summary>
        /// Gets or sets the date of the next report.
        /// </summary>
        /// <value>The date of the next report.</value>
        [DataMember]
        public DateTime DateNextReport
        {
            get { return _dateNextReport; }
            set { _dateNextReport = value; }
        }

        /// <summary>
        /// Gets or sets List of the email addresses.
        /// </summary>
        /// <value>List of the email addresses</value>
        [DataMember]
        public string EmailAddressesCopy
        {
            get { return _emailAddressesCopy; }
            set { _emailAddressesCopy = value; }
        }

        /// <summary>
        /// Gets or sets the report periodicity.
        /// </summary>
        /// <value>The report periodicity.</value>
        [DataMember]
        public Periodicity ReportPeriodicity
        {
            get { return _reportPeriodicity; }
            set { _reportPeriodicity = value; }
        }
        #endregion

        #region Contructor
        private ELearningProjectManager()
        {

        }

        /// <summary>
        /// The parameter is emailAddressCopy, singular, but it feeds EmailAddressesCopy. Keep the
        /// positional order when calling, since four differing types follow id and active.
        /// </summary>
        public ELearningProjectManager(SelvivikId id, bool active,
            string emailAddressCopy, DateTime dateLastReport,
            DateTime dateNextReport, Periodicity reportPeriodicity)
            : base(id, active)
        {
            _emailAddressesCopy = emailAddressCopy;
            _dateLastReport = dateLastReport;
            _dateNextReport = dateNextReport;
            _reportPeriodicity = reportPeriodicity;
        }
        #endregion
    }
}
