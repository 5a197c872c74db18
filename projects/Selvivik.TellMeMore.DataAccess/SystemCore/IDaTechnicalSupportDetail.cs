using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the support technical detail
    /// </summary>
    public interface IDaTechnicalSupportDetail : IDaDataAccess<TechnicalSupportDetail>, IDaDataReader<TechnicalSupportDetail>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified technical support detail to one classroom.
        /// </summary>
        /// <param name="technicalSupportDetail">The technical support detail.</param>
        /// <param name="classroomId">The classroom identifier.</param>
        void AddToClassroom(TechnicalSupportDetail technicalSupportDetail, SelvivikId classroomId);
        /// <summary>
        /// Adds the specified technical support detail to one pedagogic group.
        /// </summary>
        /// <param name="technicalSupportDetail">The technical support detail.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void AddToPedagogicGroup(TechnicalSupportDetail technicalSupportDetail, SelvivikId pedagogicGroupId);
        /// <summary>
        /// Loads the technical support detail for one classroom.
        /// </summary>
        /// <param name="classroomId">The classroom identifier.</param>
        /// <returns></returns>
        TechnicalSupportDetail LoadByClassroom(SelvivikId classroomId);
        /// <summary>
        /// Loads the technical support detail for one pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        /// <returns></returns>
        TechnicalSupportDetail LoadByPedagogicGroup(SelvivikId pedagogicGroupId);
        /// <summary>
        /// Changes the technical support detail for one classroom.
        /// </summary>
        /// <param name="technicalSupportDetail">The technical support detail.</param>
        /// <param name="classroomId">The classroom identifier.</param>
        void ChangeFromClassroom(TechnicalSupportDetail technicalSupportDetail, SelvivikId classroomId);
        /// <summary>
        /// Changes the technical support detail for one pedagogic group.
        /// </summary>
        /// <param name="technicalSupportDetail">The technical support detail.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void ChangeFromPedagogicGroup(TechnicalSupportDetail technicalSupportDetail, SelvivikId pedagogicGroupId);
        /// <summary>
        /// Deletes the technical support detail from a classroom.
        /// </summary>
        /// <param name="classroomId">The classroom identifier.</param>
        void DeleteFromClassroom(SelvivikId classroomId);
        /// <summary>
        /// Deletes the technical support detail from a pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void DeleteFromPedagogicGroup(SelvivikId pedagogicGroupId);
    }
}
