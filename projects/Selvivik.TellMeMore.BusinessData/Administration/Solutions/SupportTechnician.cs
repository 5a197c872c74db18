/*
 * Actor subtype with no members of its own; unlike HostAdministrator it carries no DataContract
 * attribute, holding only the base id and active flag.
 */
using System.ServiceModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    /// <summary>
    /// Class handler of SupportTechnician.
    /// </summary>
    public class SupportTechnician : Actor
    {
        #region Contructor
        private SupportTechnician()
        {

        }

        public SupportTechnician(SelvivikId id, bool active)
            : base(id, active)
        {
        }
        #endregion
    }
}
