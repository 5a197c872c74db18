namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

    using System;
    using Selvivik.TellMeMore.BusinessData.Administration.Types;
    using Selvivik.Types;

    #endregion

    /// <summary>
    /// Represents the parameters of a group of Pupils.
    /// </summary>
    public class PupilGroupParameters
    {
        #region Data Members

        /// <summary>
        /// This class has no [DataContract] or [DataMember] attributes, unlike its siblings, so its
        /// contract is inferred from public read/write properties when serialized.
        /// </summary>
        private SelvivikId _objectiveGridId;
        private SelvivikId _templatesLibraryId;
        private bool _enableFormationCertificate;
        private RecoMode _recoMode;
        private bool _positioningTestMandatory;
        private bool _enableObjectiveGrid;
        private bool _sendTestResultToPupil;
        private bool _sendLearningPathTestResult; 
        private bool _sendDetailedReportToPupil;
        private bool _enableWorkingReminder;
        private TimeSpan _workingReminderDelay;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PupilGroupParameters"/> class.
        /// </summary>
        public PupilGroupParameters()
        {
            // SelvivikId.Empty stands for "no objective grid and no templates library associated"
            // until one is set.
            _objectiveGridId = SelvivikId.Empty;
            _templatesLibraryId = SelvivikId.Empty;
            _enableFormationCertificate = true;
            // The Reco mode defaults to RecoMode.Yes for a new group.
            _recoMode = RecoMode.Yes;
            _positioningTestMandatory = true;
            _enableObjectiveGrid = true;
            _sendTestResultToPupil = true;
            _sendLearningPathTestResult = true;
            _sendDetailedReportToPupil = true;
            // The reminder is enabled while its delay is TimeSpan.Zero. Both must be set together
            // to get a meaningful reminder delay.
            _enableWorkingReminder = true;
            // A zero delay is the initial value. No range is checked by the setter, so negative
            // spans are accepted as well.
            _workingReminderDelay = TimeSpan.Zero;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the objective grid associated to the group.
        /// </summary>
        public SelvivikId ObjectiveGridId
        {
            get { return _objectiveGridId; }
            set { _objectiveGridId = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the templates library associated to the group.
        /// </summary>
        public SelvivikId TemplatesLibraryId
        {
            get { return _templatesLibraryId; }
            set { _templatesLibraryId = value; }
        }

        /// <summary>
        /// Gets or sets the groupe's Reco mode for working sessions.
        /// </summary>
        public RecoMode RecoMode
        {
            get { return _recoMode; }
            set { _recoMode = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to generate a formation certificate.
        /// </summary>
        public bool EnableFormationCertificate
        {
            get { return _enableFormationCertificate; }
            set { _enableFormationCertificate = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the "placement test" is mandatory.
        /// </summary>
        public bool PositioningTestMandatory
        {
            get { return _positioningTestMandatory; }
            set { _positioningTestMandatory = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the objective grid tracking is activated.
        /// </summary>
        public bool EnableObjectiveGrid
        {
            get { return _enableObjectiveGrid; }
            set { _enableObjectiveGrid = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to send the test result to the Pupil at the end of a test.
        /// </summary>
        public bool SendTestResultToPupil
        {
            get { return _sendTestResultToPupil; }
            set { _sendTestResultToPupil = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to send the learning path test result to the Pupil at the end of a learning path test.
        /// </summary>
        public bool SendLearningPathTestResult
        {
            get { return _sendLearningPathTestResult; }
            set { _sendLearningPathTestResult = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the detailed report should be sent to the Pupil.
        /// </summary>
        public bool SendDetailedReportToPupil
        {
            get { return _sendDetailedReportToPupil; }
            set { _sendDetailedReportToPupil = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable the working reminder in working sessions.
        /// </summary>
        public bool EnableWorkingReminder
        {
            get { return _enableWorkingReminder; }
            set { _enableWorkingReminder = value; }
        }

        /// <summary>
        /// Gets or sets the delay before the working reminder.
        /// </summary>
        public TimeSpan WorkingReminderDelay
        {
            // Any TimeSpan, including zero or a negative value, is stored without validation.
            get { return _workingReminderDelay; }
            set { _workingReminderDelay = value; }
        }

        #endregion
    }
}
