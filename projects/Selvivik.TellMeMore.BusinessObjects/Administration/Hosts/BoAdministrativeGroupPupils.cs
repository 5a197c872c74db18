using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{

    /// <summary>
    /// This class manages the collection feature of a GroupOfPupils data, ei. 
    /// the Attach and Detach of a Pupil.
    /// </summary>
    public class BoAdministrativeGroupPupils : BoAttachmentsListFeature<AdministrativeGroup, Pupil>
    {

        /// <summary>
        /// Constructor
        /// It creates a new instance of the class BoAdministrativeGroupPupils, from an
        /// existing instance of the AdministrativeGroup data.
        /// </summary>
        /// <param name="administrativeGroupData">
        /// Instance object of type AdministrativeGroup
        /// </param>
        public BoAdministrativeGroupPupils(AdministrativeGroup administrativeGroupData)
            : base(administrativeGroupData)
        {
        }

        /// <summary>
        /// Constructor
        /// It creates a new instance of the class BoAdministrativeGroupPupils
        /// </summary>
        /// <param name="id">
        /// Id of the administrativeGroup of which it will be constructed the boReadPupils
        /// </param>
        public BoAdministrativeGroupPupils(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// The object is constructed with the Id of the object, 
        /// the list of Pupils associated with the client should then be loaded.
        /// </summary>
        protected override AdministrativeGroup ReadDataWithBoCrud()
        {
            // The group is loaded through its own business object, so a bad id fails there with
            // that object's exceptions rather than here.
            BoAdministrativeGroup boBoAdministrativeGroup = new BoAdministrativeGroup(Id);

            return boBoAdministrativeGroup.Data;
        }


        /// <summary>
        /// Returns the list of all the Pupils inscribed in an administrative group.
        /// ie. associated with it.
        /// </summary>
        public override void ReadList()
        {
            try
            {
                // Only the group filter is set; the other filters are passed as null so every
                // pupil of the group is returned.
                InitListOfData(DaPupilFactory.CreateFactory().SelectAllByFilter(null, null, Id, null, null));
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // A missing record is reported as an invalid group id, since the group id is the
                // only key given to the query.
                throw new InvalidAdministrativeGroupIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (BusinessException)
            {
                // Business exceptions raised below are rethrown unchanged so the general catch
                // does not wrap them a second time.
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Attachs a pupil to an administrative group.
        /// </summary>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        /// <param name="pupil">The pupil.</param>
        protected override void AttachItem(SelvivikId administrativeGroupId, Pupil pupil)
        {
            try
            {
                // The data layer takes the pupil id first and the group id second, the reverse of
                // this method's parameters.
                DaAdministrativeGroupFactory.CreateFactory().AttachPupil(pupil.Id, administrativeGroupId);
            }
            catch (DataAccessException exception)
            {
                // Every data access failure is reported as an existing attachment, whatever its
                // real cause.
                throw new PupilAlreadyAttachedToAdministrativeGroupException(pupil.Id, administrativeGroupId, "", exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException("", exception);
            }
        }

        /// <summary>
        /// Detach a pupil from an administrative group.
        /// </summary>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        /// <param name="pupilId">The pupil identifier.</param>
        protected override void DetachItem(SelvivikId administrativeGroupId, SelvivikId pupilId)
        {
            try
            {
                // Argument order is pupil then group, as in AttachItem.
                DaAdministrativeGroupFactory.CreateFactory().DetachPupil(pupilId, administrativeGroupId);
            }
            catch (DataAccessException exception)
            {
                // Every data access failure is reported as a missing attachment, whatever its real
                // cause.
                throw new PupilNotAttachedToAdministrativeGroupException(pupilId, administrativeGroupId, "", exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException("", exception);
            }
        }
    }
}
