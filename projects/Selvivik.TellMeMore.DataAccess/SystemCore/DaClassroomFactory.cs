using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Factory that provides the interface IDaClassroom.<br/>
    /// Used for internal system processing!
    /// </summary>
    public static class DaClassroomFactory
    {
        /// <summary>
        /// Factory that provides the interface IDaClassroom
        /// </summary>
        /// <returns><see cref="IDaClassroom"/></returns>
        public static IDaClassroom CreateFactory()
        {
            // The instance is built with the parameterless constructor, so it gets whatever
            // transaction setting the base class gives by default.
            return (new DaClassroom());
        }

        /// <summary>
        /// Factory that provides the interface IDaClassroom
        /// </summary>
        /// <param name="needTransaction">Is this action will be part of a reusable transaction? (true) or an implicit one (false)?</param>
        /// <returns><see cref="IDaClassroom"/></returns>
        public static IDaClassroom CreateFactory(bool needTransaction)
        {
            // Passes the flag to the base class, which decides whether the work joins a reusable
            // transaction or an implicit one.
            return (new DaClassroom(needTransaction));
        }

        /// <summary>
        /// Factory that provides the interface IDaClassroom
        /// </summary>
        /// <param name="reusableTransaction">Reusable transaction</param>
        /// <returns><see cref="IDaClassroom"/></returns>
        public static IDaClassroom CreateFactory(DbTransaction reusableTransaction)
        {
            // Every operation of the returned instance is run through the caller's transaction.
            return (new DaClassroom(reusableTransaction));
        }
    }
}
