namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the provided options for the learning path management.
    /// </summary>
    [DataContract]
    public class LearningPathManagementOptions
    {
        #region Data Members

        /// <summary>
        /// There is one flag, and it defaults to true when the instance is built with new.
        /// </summary>
        private bool _enableSendLearningPathToPupil;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LearningPathManagementOptions"/> class.
        /// </summary>
        public LearningPathManagementOptions()
        {
            // The default allows sending a learning path to a Pupil. A deserialized instance
            // lacking this member gets false instead, since constructors are not run by
            // DataContractSerializer.
            _enableSendLearningPathToPupil = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether sending a learning path to a Pupil is enable.
        /// </summary>
        [DataMember]
        public bool EnableSendLearningPathToPupil
        {
            get { return _enableSendLearningPathToPupil; }
            set { _enableSendLearningPathToPupil = value; }
        }
        #endregion
    }
}
