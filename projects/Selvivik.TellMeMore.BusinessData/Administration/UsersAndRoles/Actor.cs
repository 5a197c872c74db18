/*
 * Base class for account types, adding a serialized active flag to the id kept by
 * BusinessDataWithId. HostAdministrator and the other actor subtypes forward an id and active flag
 * through the public constructor here. The flag is stored as given and can be changed freely
 * through its setter.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    /// <summary>
    /// Base class for all type of accounts
    /// </summary>
    [DataContract]
    public class Actor : BusinessDataWithId
    {
        #region Members
        private bool _active;
        #endregion

        #region Properties

        /// <summary>
        /// Active
        /// </summary>
        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Protected so subtypes can chain to it; Active stays false.
        /// </summary>
        protected Actor()
        {

        }

        /// <summary>
        /// The id goes to BusinessDataWithId; only the flag is kept here.
        /// </summary>
        public Actor(SelvivikId id, bool active)
            : base(id)
        {
            _active = active;
        }
        #endregion
    }
}
