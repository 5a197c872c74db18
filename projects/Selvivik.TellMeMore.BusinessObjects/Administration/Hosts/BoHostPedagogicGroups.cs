/*
 * Manages the pedagogic groups of one host as a deletable list. The host is loaded through BoHost,
 * ReadList fills the list with the groups stored for the host id, and ConstructBoCrud wraps each
 * PedagogicGroup in a BoPedagogicGroup. The static GetHostFromPedagogicGroup finds the host owning
 * a group without an instance.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostPedagogicGroups : BoDeletableListFeature<Host, PedagogicGroup>
    {
        public BoHostPedagogicGroups(Host hostData)
            : base(hostData)
        {
        }

        public BoHostPedagogicGroups(SelvivikId hostId)
            : base(hostId)
        {
        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }

        protected override BoCrud<PedagogicGroup> ConstructBoCrud(PedagogicGroup businessData)
        {
            return new BoPedagogicGroup(businessData);
        }

        public override void ReadList()
        {
            try
            {
                // SelectAllByHostId supplies the rows that InitListOfData uses to seed the list;
                // other data-layer failures become DataSourceAccessException, and business
                // exceptions pass through unwrapped.
                InitListOfData(DaPedagogicGroupFactory.CreateFactory().SelectAllByHostId(Id));
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidClientIdException(Id, null, e);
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

        public static Host GetHostFromPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            try
            {
                // Looks up the host by group id; an unknown group id is reported as
                // InvalidPedagogicGroupIdException, and business exceptions raised inside pass
                // through rather than being wrapped in a new BusinessException.
                return DaHostFactory.CreateFactory().LoadByPedagogicGroupId(pedagogicGroupId);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidPedagogicGroupIdException(pedagogicGroupId, null, e);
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
    }
}
