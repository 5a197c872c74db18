/*
 * Handles the clients belonging to one host. ReadList fills the list with the host's clients,
 * ReadDataWithBoCrud loads the host itself through BoHost, and ConstructBoCrud wraps a Client in a
 * BoClient. The static GetHostFromClient goes the other way, finding the host that owns a given
 * client without needing an instance.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostClients : BoDeletableListFeature<Host, Client>
    {
        public BoHostClients(Host hostData)
            : base(hostData)
        {
        }

        public BoHostClients(SelvivikId id)
            : base(id)
        {
        }

        public static Host GetHostFromClient(SelvivikId clientId)
        {
            try
            {
                // Not-found here is reported as an invalid client id, since the client id is the
                // only input; other data-layer errors become DataSourceAccessException.
                return DaHostFactory.CreateFactory().LoadByClientId(clientId);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidClientIdException(clientId, null, e);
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

        public override void ReadList()
        {
            try
            {
                // SelectAllByHost supplies the rows and InitListOfData seeds the list; an unknown
                // host surfaces as InvalidHostIdException.
                InitListOfData(DaClientFactory.CreateFactory().SelectAllByHost(Id));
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

        protected override BoCrud<Client> ConstructBoCrud(Client businessData)
        {
            // Each list item is wrapped so it can be acted on through BoCrud<Client>.
            return new BoClient(businessData);
        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }
    }
}
