/*
 * Actor subtype that adds no members of its own, giving a separate data contract type that carries
 * only the base id and active flag.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Class handler of HostAdministrator.
    /// </summary>
    [DataContract]
    public class HostAdministrator : Actor
    {
        #region Contructor
        /// <summary>
        /// Only code inside this class can call this; outside callers must supply an id and active
        /// flag.
        /// </summary>
        private HostAdministrator()
        {

        }

        public HostAdministrator(SelvivikId id, bool active)
            : base(id, active)
        {
        }
        #endregion
    }
}
