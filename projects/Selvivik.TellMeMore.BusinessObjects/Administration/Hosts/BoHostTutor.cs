/*
 * Manages the tutors of one host as a deletable list. ReadDataWithBoCrud loads the host through
 * BoHost, ReadList seeds the list from the tutors selected by host id, and ConstructBoCrud wraps
 * each Tutor in a BoTutor.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostTutor : BoDeletableListFeature<Host, Tutor>
    {
        public BoHostTutor(Host hostData)
            : base(hostData)
        {
        }

        public BoHostTutor(SelvivikId id)
            : base(id)
        {
        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }

        protected override BoCrud<Tutor> ConstructBoCrud(Tutor businessData)
        {
            return new BoTutor(businessData);
        }

        public override void ReadList()
        {
            try
            {
                // An unknown host id surfaces as InvalidHostIdException, and other data-layer
                // failures become DataSourceAccessException. Business exceptions thrown inside are
                // rethrown unchanged before the general catch could wrap them.
                InitListOfData(DaTutorFactory.CreateFactory().SelectAllByHost(
                    Id));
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
    }
}
