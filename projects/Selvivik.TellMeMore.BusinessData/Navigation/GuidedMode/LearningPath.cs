using Selvivik.Types;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Learning path operations
    /// </summary>
    [DataContract]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This is the learning path concept, we don't want an alternate name.")]
    public class LearningPath
    {
        #region Fields

        /// <summary>
        /// No constructor, so all fields start null or false.
        /// </summary>
        private SelvivikId _id;
        private string _title;
        private string _description;
        /// <summary>
        /// Protected, yet marked DataMember; DataContractSerializer still includes non-public
        /// members that carry the attribute.
        /// </summary>
        private bool _isLocalized;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is localized.
        /// </summary>
        /// <value><c>true</c> if this instance is localized; otherwise, <c>false</c>.</value>
        [DataMember]
        protected bool IsLocalized
        {
            // Only subclasses can read or change this in code, although it travels in the
            // contract.
            get { return _isLocalized; }
            set { _isLocalized = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        #endregion Properties
    }
}
