/*
 * Lists the pupils that belong to one client, using the same catch sequence as the client's
 * administrative-group list. ReadList queries pupils through a filter keyed on the host Id and
 * stores the result with InitListOfData. Each pupil is then wrapped in a BoPupil. The client
 * record itself comes from a BoClient built from Id.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.DataAccess.Users;
    using Selvivik.Types;

    public class BoClientPupils : BoDeletableListFeature<Client, Pupil>
    {
        public BoClientPupils(Client clientData)
            : base(clientData)
        {
        }

        public BoClientPupils(SelvivikId id)
            : base(id)
        {
        }

        protected override Client ReadDataWithBoCrud()
        {
            return new BoClient(Id).Data;
        }

        /// <exception cref="InvalidClientIdException"/>
        /// <exception cref="DataSourceAccessException"/>
        /// <exception cref="BusinessException"/>
        public override void ReadList()
        {
            try
            {
                // Only the second filter argument is supplied, the host Id. The other four filter
                // slots are passed as null.
                InitListOfData(DaPupilFactory.CreateFactory().SelectAllByFilter(null, Id, null, null, null));
            }
            catch (DataAccessRecordNotFoundException ex)
            {
                // A not-found error from the pupil query is reported against the client id,
                // because that is the only key given to the filter.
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

        protected override BoCrud<Pupil> ConstructBoCrud(Pupil businessData)
        {
            return new BoPupil(businessData);
        }
    }
}
