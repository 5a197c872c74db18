/*
 * Manages the host administrators attached to one host, the host-side mirror of
 * BoHostAdministratorHosts. The host is loaded through BoHost, and the list is read from the host
 * administrator data access. Attach and detach call the same link methods as the administrator
 * side, with the arguments reordered so the administrator id always comes first.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostHostAdministrators : BoAttachmentsListFeature<Host, HostAdministrator>
    {
        public BoHostHostAdministrators(Host hostData)
            : base(hostData)
        {
        }

        public BoHostHostAdministrators(SelvivikId hostId)
            : base(hostId)
        {

        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }

        public override void ReadList()
        {
            try
            {
                // GetHostAdministratorsForHost supplies the rows to InitListOfData; a not-found
                // error is reported as an invalid host id.
                InitListOfData(DaHostAdministratorFactory.CreateFactory().GetHostAdministratorsForHost(Id));
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostIdException(Id, null, e);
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

        protected override void AttachItem(SelvivikId hostId, HostAdministrator hostAdministrator)
        {
            try
            {
                // The link call takes the administrator id first and the host id second, so hostId
                // goes in the second slot; the false argument is passed as in
                // BoHostAdministratorHosts.
                DaHostAdministratorFactory.CreateFactory().AddHostToHostAdministrator(hostAdministrator.Id, hostId, false);
            }
            catch (DataAccessException e)
            {
                throw new HostAlreadyAttachedToHostAdministratorException(hostAdministrator.Id, hostId, null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        protected override void DetachItem(SelvivikId hostId, SelvivikId hostAdministratorId)
        {
            try
            {
                // Reorders the arguments the same way, administrator first and host second; any
                // data-layer failure is reported as the host not being attached.
                DaHostAdministratorFactory.CreateFactory().RemoveHostFromHostAdministrator(hostAdministratorId, hostId);
            }

            catch (DataAccessException e)
            {
                throw new HostNotAttachedToHostAdministratorException(hostAdministratorId, hostId, null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
    }
}
