/*
 * Wraps an administrative group record and runs its create, read, update and delete through the
 * data access factories, relying on the lazy Data and ParentEntityDataId members of BoCrud. The
 * name-based constructor writes a new group at once under a parent client and gives it default
 * pupil group parameters. The id constructor defers loading until Data is first read. The data
 * constructor uses the given record as is. Each persistence method maps a missing record to an
 * invalid-id exception, other data access failures to DataSourceAccessException and anything else
 * to BusinessException.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// This class encapsulates an AdministrativeGroup in order to manipulate it in an OOP way.
    /// </summary>
    public sealed class BoAdministrativeGroup : Administration.Types.BoCrud<AdministrativeGroup>
    {
        #region constructors   
        /// <summary>
        /// Create a new administrative group.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="personalization"></param>
        /// <param name="personalizedLogoId"></param>
        /// <param name="parentClientId"></param>
        public BoAdministrativeGroup(string name, string description, string personalization, SelvivikId personalizedLogoId, SelvivikId parentClientId)
        {
            // The record starts with an empty id; after Create, Id is taken from Data.Id.
            Data = new AdministrativeGroup(SelvivikId.Empty, true, name, description, personalization, personalizedLogoId);
            // The parent id must be set before Create, which passes it to the store; setting it
            // here also keeps the ParentEntityDataId getter from calling ReadParentEntityId.
            ParentEntityDataId = parentClientId;
            // The group is written as soon as it is constructed, so a persistence failure surfaces
            // as an exception from this constructor.
            Create();	
        }

        /// <summary>
        /// Creates an instance by read of its Id in the persistency layer.
        /// </summary>
        public BoAdministrativeGroup(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// Creates an instance without reading in the persistency layer.
        /// </summary>
        public BoAdministrativeGroup(AdministrativeGroup administrativeGroupData)
            : base(administrativeGroupData)
        {
        }
        #endregion

        #region public methods

        /// <summary>
        /// Update instance in persitency layer.
        /// </summary>
        public void Update(string administrativeGroupName, string administrativeGroupDescription, string administrativeGroupPersonalization, SelvivikId administrativeGroupPersonalizedLogoId)
        {
            // A null argument leaves the matching field unchanged, while an empty string does
            // overwrite it. Touching Data first loads the record if it has not been read yet.
            if (administrativeGroupName != null)
            {
                Data.Name = administrativeGroupName;
            }
            if (administrativeGroupDescription != null)
            {
                Data.Description = administrativeGroupDescription;
            }
            if (administrativeGroupPersonalization != null)
            {
                Data.Personalization = administrativeGroupPersonalization;
            }
            if (administrativeGroupPersonalizedLogoId != null)
            {
                Data.PersonalizedLogoId = administrativeGroupPersonalizedLogoId;
            }
            // All changed fields are written with one call to the protected Update.
            Update();
        }
        #endregion

        #region protected methods (overrides)

        /// <summary>
        /// Creates an administratif group instance in the persistency layer. 
        /// </summary>
        /// <exception cref="InvalidClientIdException">InvalidClientIdException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        /// <exception cref="BusinessException">BusinessException</exception>
        protected override void Create()
        {
            try
            {
                DaAdministrativeGroupFactory.CreateFactory().Add(Data, base.ParentEntityDataId);
                // Id is copied from Data.Id after Add, so later reads, updates and deletes target
                // the new record.
                this.Id = Data.Id;
                PupilGroupParameters pupilGroupParameters = new PupilGroupParameters();
                // A fresh PupilGroupParameters is attached to the new group. If this step fails,
                // the group was already added, and the error is still rethrown as one of the
                // exceptions below.
                DaPupilGroupParametersFactory.CreateFactory().AddToAdministrativeGroup(pupilGroupParameters, Data.Id);

            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException ex)
            {
                // During creation a missing record is reported as an invalid parent client,
                // carrying the parent id.
                throw new InvalidClientIdException(ParentEntityDataId, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Reads administrative instance from persitency layer.
        /// </summary>
        /// <exception cref="InvalidAdministrativeGroupIdException">InvalidAdministrativeGroupIdException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        /// <exception cref="BusinessException">BusinessException</exception>
        protected override void Read()
        {
            try
            {
                Data = DaAdministrativeGroupFactory.CreateFactory().LoadById(this.Id);
            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException ex)
            {
                // An id that matches no record becomes InvalidAdministrativeGroupIdException
                // carrying that id.
                throw new InvalidAdministrativeGroupIdException(this.Id, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates an administrative instance.
        /// </summary>
        /// <exception cref="InvalidAdministrativeGroupIdException">InvalidAdministrativeGroupIdException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        /// <exception cref="BusinessException">BusinessException</exception>
        protected override void Update()
        {
            try
            {
                DaAdministrativeGroupFactory.CreateFactory().Change(Data);
            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException ex)
            {
                throw new InvalidAdministrativeGroupIdException(this.Id, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }
        #endregion

        #region public methods (overrides)
        /// <summary>
        /// Deletes an administrative instance from the persistency layer.
        /// </summary>
        /// <exception cref="InvalidAdministrativeGroupIdException">InvalidAdministrativeGroupIdException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        /// <exception cref="BusinessException">BusinessException</exception>
        public override void Delete()
        {
            try
            {
                PupilGroupParameters pupilGroupParameters = new PupilGroupParameters();

                // The group's parameters are deleted before the group itself. Reading this.Data.Id
                // triggers a Read when the record was never loaded.
                DaPupilGroupParametersFactory.CreateFactory().DeleteParametersForAdministrativeGroup(pupilGroupParameters, this.Data.Id);
                DaAdministrativeGroupFactory.CreateFactory().Delete(this.Id);
                // Id and Data are reset only after both deletions succeed, so an exception raised
                // above still reports the original id.
                this.Id = SelvivikId.Empty;
                this.Data = null;
            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException ex)
            {
                throw new InvalidAdministrativeGroupIdException(this.Id, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        public override bool CanBeDeleted()
        {
            try
            {
                // The group counts as deletable only when it has no pupils. Counting them goes
                // through the same exception mapping as the other methods.
                BoAdministrativeGroupPupils pupilsOfGroup = new BoAdministrativeGroupPupils(Id);
                return (pupilsOfGroup.Count == 0);
            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException ex)
            {
                throw new InvalidAdministrativeGroupIdException(this.Id, null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (System.Exception ex)
            {
                throw new BusinessException(null, ex);
            }        
        }
        #endregion 
    }
}
