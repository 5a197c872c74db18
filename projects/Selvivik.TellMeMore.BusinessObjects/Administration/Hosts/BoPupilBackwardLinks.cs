/*
 * Gives lazy access to the client and administrative group a pupil is linked to, and can remove
 * the pupil's administrative-group link. The first access to either property calls ReadThemAll,
 * which loads both values together and caches them for the object's lifetime. RemoveAll reads the
 * group through that cache before detaching the pupil.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Business Object to handle Pupil backward links
    /// </summary>
    public class BoPupilBackwardLinks : BoFeature<Pupil>, IBoBackwardLinks
    {
        #region Members

        /// <summary>
        /// Cached lookups; null means not yet loaded, and a null result from the data layer is
        /// queried again on the next access.
        /// </summary>
        private Client _clientData;
        private AdministrativeGroup _administrativeGroupData;

        #endregion

        #region Constructors

        public BoPupilBackwardLinks(Pupil pupilData)
            : base(pupilData)
        { }

        public BoPupilBackwardLinks(SelvivikId pupilId)
            : base(pupilId)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Client data
        /// </summary>
        public Client ClientData
        {
            get
            {
                if (_clientData == null)
                {
                    // Loads whichever value is still missing, so the first access to either
                    // property fills both.
                    ReadThemAll();
                }
                return _clientData;
            }
        }

        /// <summary>
        /// Administrative group data
        /// </summary>
        public AdministrativeGroup AdministrativeGroupData
        {
            get
            {
                if (_administrativeGroupData == null)
                {
                    ReadThemAll();
                }
                return _administrativeGroupData;
            }
        }

        #endregion

        #region public accessors

        /// <summary>
        /// Read all items from database
        /// </summary>
        public void ReadThemAll()
        {
            try
            {
                // Each value is queried only while it is null, so a repeat call after a full load
                // makes no database calls.
                if (_clientData == null)
                {
                    _clientData = DaClientFactory.CreateFactory().GetClientFromPupil(Id);
                }
                if (_administrativeGroupData == null)
                {
                    _administrativeGroupData = DaAdministrativeGroupFactory.CreateFactory().GetAdministrativeGroupFromPupil(Id);
                }
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                // A missing record is reported against the pupil id, whichever lookup failed.
                throw new InvalidPupilIdException(Id, "Can't find pupil to get its links", exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException("Unexpected exception while getting pupil's backward links (" + Id + ")", exc);
            }
        }

        /// <summary>
        /// Remove all backward links
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Only the administrative-group link is removed; the group id comes from the
                // cached property, which may call ReadThemAll first.
                DaAdministrativeGroupFactory.CreateFactory().DetachPupil(Id, AdministrativeGroupData.Id);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidPupilIdException(Id, "Can't find pupil to remove its links", exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException("Unexpected exception while getting pupil's backward links (" + Id + ")", exc);
            }
        }

        #endregion

        #region Overridden from BoFeature

        /// <summary>
        /// Loads the pupil through BoPupil's reading constructor, so read failures follow BoPupil's
        /// exception mapping.
        /// </summary>
        protected override Pupil ReadDataWithBoCrud()
        {
            return new BoPupil(Id).Data;
        }

        #endregion
    }
}
