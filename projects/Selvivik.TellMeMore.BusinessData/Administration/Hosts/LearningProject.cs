/*
 * Data contract for a learning project: a discipline id, active flag, registration and training
 * start, end and next-reminder dates, four flags about sending results or reports and a
 * working-reminder flag, an interruption flag with start and end dates, and a current level id.
 * The public constructor copies its fifteen arguments into the fields in order and passes the id
 * to BusinessDataWithId. No method compares the dates or ties the interruption dates to
 * PlanningInterrupt; values are kept as given. Every property except CurrentLevelId is a data
 * member.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    public class LearningProject : BusinessDataWithId
    {
        #region Member variables
        private SelvivikId _disciplineId;
        private bool _active;
        /// <summary>
        /// The DateTime fields are value types, so an instance built by the private constructor
        /// holds DateTime.MinValue in each, not null.
        /// </summary>
        private DateTime _registrationDate;
        private DateTime _dateStartFormation;
        private DateTime _dateEndFormation;
        private DateTime _dateNextReminder;
        /// <summary>
        /// This flag and the two interruption dates below are set independently; nothing here keeps
        /// them consistent.
        /// </summary>
        private bool _planningInterrupt;
        private bool _sendTestResultToPupil;
        private bool _sendLearningPathTestResult;
        private bool _sendDetailedReportToPupil;
        private bool _activeWorkingReminder;
        /// <summary>
        /// Start and end of interruption are stored as given; the code does not check that the
        /// start precedes the end.
        /// </summary>
        private DateTime _dateStartInterruption;
        private DateTime _dateEndInterruption;
        private SelvivikId _currentLevelId;
        #endregion

        #region Properties
        [DataMember]
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }

        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        [DataMember]
        public DateTime RegistrationDate
        {
            get { return _registrationDate; }
            set { _registrationDate = value; }
        }

        [DataMember]
        public DateTime DateStartFormation
        {
            get { return _dateStartFormation; }
            set { _dateStartFormation = value; }
        }

        [DataMember]
        public DateTime DateEndFormation
        {
            get { return _dateEndFormation; }
            set { _dateEndFormation = value; }
        }

        [DataMember]
        public DateTime DateNextReminder
        {
            get { return _dateNextReminder; }
            set { _dateNextReminder = value; }
        }

        [DataMember]
        public bool PlanningInterrupt
        {
            get { return _planningInterrupt; }
            set { _planningInterrupt = value; }
        }

        [DataMember]
        public bool SendTestResultToPupil
        {
            get { return _sendTestResultToPupil; }
            set { _sendTestResultToPupil = value; }
        }

        [DataMember]
        public bool SendLearningPathTestResult
        {
            get { return _sendLearningPathTestResult; }
            set { _sendLearningPathTestResult = value; }
        }

        [DataMember]
        public bool SendDetailedReportToPupil
        {
            get { return _sendDetailedReportToPupil; }
            set { _sendDetailedReportToPupil = value; }
        }

        [DataMember]
        public bool ActiveWorkingReminder
        {
            get { return _activeWorkingReminder; }
            set { _activeWorkingReminder = value; }
        }

        [DataMember]
        public DateTime DateStartInterruption
        {
            get { return _dateStartInterruption; }
            set { _dateStartInterruption = value; }
        }

        [DataMember]
        public DateTime DateEndInterruption
        {
            get { return _dateEndInterruption; }
            set { _dateEndInterruption = value; }
        }

        /// <summary>
        /// Unlike every other property in this class, CurrentLevelId carries no DataMember
        /// attribute, so under this DataContract it is not serialized; a value set on one side of
        /// the service boundary does not arrive on the other, and a deserialized instance holds the
        /// type default.
        /// </summary>
        public SelvivikId CurrentLevelId
        {
            get { return _currentLevelId; }
            set { _currentLevelId = value; }
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Only code inside this class can call this; every field stays at its type default.
        /// </summary>
        private LearningProject()
        {

        }

        /// <summary>
        /// Four DateTimes sit together, then five bools, then two more DateTimes; any swap within
        /// such a run compiles and stores values in the wrong field, so callers must follow this
        /// exact order.
        /// </summary>
        public LearningProject(SelvivikId id, SelvivikId disciplineId, bool active,
            DateTime registrationDate, DateTime dateStartFormation, DateTime dateEndFormation,
            DateTime dateNextReminder, bool planningInterrupt, bool sendTestResultToPupil,
            bool sendLearningPathTestResult, bool sendDetailedReportToPupil,
            bool activeWorkingReminder, DateTime dateStartInterruption,
            DateTime dateEndInterruption, SelvivikId currentLevelId)
            : base(id)
        {
            _disciplineId = disciplineId;
            _active = active;
            _registrationDate = registrationDate;
            _dateStartFormation = dateStartFormation;
            _dateEndFormation = dateEndFormation;
            _dateNextReminder = dateNextReminder;
            _planningInterrupt = planningInterrupt;
            _sendTestResultToPupil = sendTestResultToPupil;
            _sendLearningPathTestResult = sendLearningPathTestResult;
            _sendDetailedReportToPupil = sendDetailedReportToPupil;
            _activeWorkingReminder = activeWorkingReminder;
            _dateStartInterruption = dateStartInterruption;
            _dateEndInterruption = dateEndInterruption;
            _currentLevelId = currentLevelId;
        }
        #endregion
    }
}
