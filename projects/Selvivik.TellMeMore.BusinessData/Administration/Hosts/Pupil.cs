namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    #region Using Directives

using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.Types;

    #endregion
    /// <summary>
    /// Class <see cref="Pupil"/> models a pupil.
    /// </summary>
    [DataContract]
    public class Pupil : Actor
    {
        #region Data Members

        /// <summary>
        /// The education level is a free string. Creation mode, location and Reco mode are
        /// enum-typed.
        /// </summary>
        private string _educationLevel;
        private PupilCreationMode _pupilCreationMode;
        private PupilLocation _pupilLocation;
        private RecoMode _recoMode;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Pupil"/> class.
        /// </summary>
        private Pupil()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pupil"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        /// <param name="educationLevel">The education level.</param>
        /// <param name="pupilCreationMode">The pupil creation mode.</param>
        /// <param name="pupilLocation">The pupil location.</param>
        /// <param name="recoMode">The reco mode.</param>
        public Pupil(SelvivikId id, bool active, string educationLevel, PupilCreationMode pupilCreationMode, PupilLocation pupilLocation, RecoMode recoMode)
            : base(id, active)
        {
            // There is no validation, and enum values outside the defined set are stored as
            // passed.
            _educationLevel = educationLevel;
            _pupilCreationMode = pupilCreationMode;
            _pupilLocation = pupilLocation;
            // Each Pupil carries its own Reco mode. PupilGroupParameters also holds one per group.
            _recoMode = recoMode;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the education level.
        /// </summary>
        /// <value>The education level.</value>
        [DataMember]
        public string EducationLevel
        {
            get { return _educationLevel; }
            set { _educationLevel = value; }
        }

        /// <summary>
        /// Gets or sets the pupil creation mode.
        /// </summary>
        /// <value>The pupil creation mode.</value>
        [DataMember]
        public PupilCreationMode PupilCreationMode
        {
            get { return _pupilCreationMode; }
            set { _pupilCreationMode = value; }
        }

        /// <summary>
        /// Gets or sets the pupil location.
        /// </summary>
        /// <value>The pupil location.</value>
        [DataMember]
        public PupilLocation PupilLocation
        {
            get { return _pupilLocation; }
            set { _pupilLocation = value; }
        }

        /// <summary>
        /// Gets or sets the reco mode.
        /// </summary>
        /// <value>The reco mode.</value>
        [DataMember]
        public RecoMode RecoMode
        {
            get { return _recoMode; }
            set { _recoMode = value; }
        }
        #endregion
    }
}
