using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Class handler of HRManager.
    /// </summary>
    [DataContract]
    public class HRManager : Actor
    {

        /// <summary>
        /// Defaults to false, so substitution is off unless it is set explicitly.
        /// </summary>
        private bool _enableSubstitution;
        /// <summary>
        /// Unsigned counts cannot go negative, but subtracting one from zero wraps around to
        /// uint.MaxValue in unchecked code.
        /// </summary>
        private uint _pupilsSubstitutedTotalCount;
        private uint _pupilsToSubstituteTotalCount;

        #region Properties
        /// <summary>
        /// Gets or sets which enable substitution.
        /// </summary>
        /// <value>A boolean value indicating if the Substitution is enable or not.</value>
        [DataMember]
        public bool EnableSubstitution
        {
            get { return _enableSubstitution; }
            set { _enableSubstitution = value; }
        }

        /// <summary>
        /// Gets or sets the pupils substituted total count.
        /// </summary>
        /// <value>The pupils substituted total count.</value>
        [DataMember]
        public uint PupilsSubstitutedTotalCount
        {
            get { return _pupilsSubstitutedTotalCount; }
            set { _pupilsSubstitutedTotalCount = value; }
        }

        /// <summary>
        /// Gets or sets the pupils to substitute total count.
        /// </summary>
        /// <value>The pupils to substitute total count.</value>
        [DataMember]
        public uint PupilsToSubstituteTotalCount
        {
            get { return _pupilsToSubstituteTotalCount; }
            set { _pupilsToSubstituteTotalCount = value; }
        }
        #endregion

        #region Contructor
        private HRManager()
        {

        }

        /// <summary>
        /// The constructor leaves both counts at zero and substitution disabled. Set these through
        /// the properties afterwards.
        /// </summary>
        public HRManager(SelvivikId id, bool active)
            : base(id, active)
        {
        }
        #endregion
    }
}
