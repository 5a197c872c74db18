/*
 * Lists the pupils of one pedagogic group by reading them through the pupil data access, filtered
 * by the group id, and turns data access failures into business exceptions.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoPedagogicGroupPupils
    /// </summary>
    public class BoPedagogicGroupPupils : BoListFeature<PedagogicGroup, Pupil>
    {
        #region Constructors

        public BoPedagogicGroupPupils(PedagogicGroup pedagogicGroupData)
            : base(pedagogicGroupData)
        { }

        public BoPedagogicGroupPupils(SelvivikId pedagogicGroupId)
            : base(pedagogicGroupId)
        { }

        #endregion Constructors

        #region Public Methods

        public override void ReadList()
        {
            try
            {
                // The group Id is passed as the fourth filter argument, and the other four
                // arguments are null.
                InitListOfData(DaPupilFactory.CreateFactory().SelectAllByFilter(null, null, null, Id, null));
            }
            catch (DataAccessRecordNotFoundException dataAccessEx)
            {
                throw new InvalidPedagogicGroupIdException(Id, null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                // There is no BusinessException pass-through clause here, so a BusinessException
                // thrown in the try is wrapped in a new one.
                throw new BusinessException(null, ex);
            }
        }

        #endregion Public Methods

        #region Non Public Methods

        protected override PedagogicGroup ReadDataWithBoCrud()
        {
            // Supplies the group's own data by constructing BoPedagogicGroup from the id.
            return new BoPedagogicGroup(Id).Data;
        }

        #endregion Non Public Methods
    }
}
