/*
 * Manages the list of hosts attached to one host administrator. ReadDataWithBoCrud loads the
 * administrator through BoHostAdministrator, and ReadList fills the list from the host data
 * access. AttachItem and DetachItem add or remove a single host link through the host
 * administrator data access, with failures mapped to business exceptions.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostAdministratorHosts : BoAttachmentsListFeature<HostAdministrator, Host>
    {
        public BoHostAdministratorHosts(HostAdministrator hostAdministratorData)
            : base(hostAdministratorData)
        {
        }

        public BoHostAdministratorHosts(SelvivikId hostAdministratorId)
            : base(hostAdministratorId)
        {

        }

        protected override HostAdministrator ReadDataWithBoCrud()
        {
            // Building a BoHostAdministrator also runs its user-account lookup, so this throws an
            // invalid-id exception when the administrator has no linked account.
            return (new BoHostAdministrator(Id)).Data;
        }

        public override void ReadList()
        {
            try
            {
                // The result of GetHostsForHostAdministrator seeds the list through
                // InitListOfData; a not-found error is reported as an invalid administrator id.
                InitListOfData(DaHostFactory.CreateFactory().GetHostsForHostAdministrator(Id));
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        protected override void AttachItem(SelvivikId hostAdministratorId, Host host)
        {
            try
            {
                // The administrator id comes first and the host id second, the same order
                // BoHostHostAdministrators uses for this call.
                DaHostAdministratorFactory.CreateFactory().AddHostToHostAdministrator(hostAdministratorId, host.Id, false);
            }
            catch (DataAccessException e)
            {
                // Every DataAccessException here, not just a duplicate link, surfaces as
                // HostAlreadyAttachedToHostAdministratorException.
                throw new HostAlreadyAttachedToHostAdministratorException(host.Id, hostAdministratorId, null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }

        }

        protected override void DetachItem(SelvivikId hostAdministratorId, SelvivikId hostId)
        {
            try
            {
                DaHostAdministratorFactory.CreateFactory().RemoveHostFromHostAdministrator(hostAdministratorId, hostId);
            }
            catch (DataAccessException e)
            {
                // As with attaching, any data-layer failure is reported as the host not being
                // attached.
                throw new HostNotAttachedToHostAdministratorException(hostId, hostAdministratorId, null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
    }
}
