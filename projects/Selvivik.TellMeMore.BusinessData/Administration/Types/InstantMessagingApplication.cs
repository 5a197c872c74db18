#region Using Directives

using Selvivik.Types;
using System.Runtime.Serialization;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    /// <summary>
    /// Describes an instant messaging application.
    /// </summary>
    [DataContract]
    public class InstantMessagingApplication
    {
        #region Data Members

        /// <summary>
        /// There is no constructor, so Id takes the default of SelvivikId and Name is null until
        /// set.
        /// </summary>
        private SelvivikId _id;
        private string _name;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id of the instant messaging application.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the name of the Instant messaging application.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion
    }
}
