/*
 * Lists the administrative groups that belong to one client, and finds the client that owns a
 * given group. ReadList loads the groups for the host's Id and passes them to InitListOfData.
 * ConstructBoCrud wraps each group in a BoAdministrativeGroup, and ReadDataWithBoCrud reads the
 * host client through a BoClient built from the same Id. Data-layer failures are turned into
 * business exceptions: a missing record becomes an id-specific exception, other data-access errors
 * become DataSourceAccessException, and anything else is wrapped in BusinessException.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.DataAccess.SystemCore;
    using Selvivik.Types;

    public class BoClientAdministrativeGroups : BoDeletableListFeature<Client, AdministrativeGroup>
    {
        public BoClientAdministrativeGroups(Client clientData)
            : base(clientData)
        {
        }

        public BoClientAdministrativeGroups(SelvivikId id)
            : base(id)
        {
        }

        /// <exception cref="InvalidAdministrativeGroupIdException"/>
        /// <exception cref="DataSourceAccessException"/>
        /// <exception cref="BusinessException"/>
        public static Client GetClientFromAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            try
            {
                // The lookup uses the group's id, not the client's. So a not-found result means
                // the group id is unknown, which is why it maps to
                // InvalidAdministrativeGroupIdException and not to a client-id exception.
                return DaClientFactory.CreateFactory().LoadByAdminGroupId(administrativeGroupId);
            }
            catch (DataAccessRecordNotFoundException ex)
            {
                throw new InvalidAdministrativeGroupIdException(administrativeGroupId, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (BusinessException)
            {
                // Rethrown as it is, so that a business exception raised below is not wrapped a
                // second time by the general catch that follows.
                throw;
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        protected override BoCrud<AdministrativeGroup> ConstructBoCrud(AdministrativeGroup businessData)
        {
            return new BoAdministrativeGroup(businessData);
        }

        /// <exception cref="InvalidClientIdException"/>
        /// <exception cref="DataSourceAccessException"/>
        /// <exception cref="BusinessException"/>
        public override void ReadList()
        {
            try
            {
                // Id here is the host client's id. If the data layer reports no record for it, the
                // caller gets InvalidClientIdException.
                InitListOfData(DaAdministrativeGroupFactory.CreateFactory().SelectAllByClientId(Id));
            }
            catch (DataAccessRecordNotFoundException ex)
            {
                throw new InvalidClientIdException(Id, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        protected override Client ReadDataWithBoCrud()
        {
            // A new BoClient is built from Id on each call, so the host record comes from the
            // client's own business object.
            return new BoClient(Id).Data;
        }
    }
}
