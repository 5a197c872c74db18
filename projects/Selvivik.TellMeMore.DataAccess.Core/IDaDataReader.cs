using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// Interface that aggregates methods for
    /// a Data reader
    /// </summary>
    /// <typeparam name="T">All domain objects must derive from
    /// SelvivikObject</typeparam>
    public interface IDaDataReader<T>
    {
        /// <summary>
        /// Method to select all objects in the database
        /// </summary>
        /// <returns>The objects found</returns>
        Collection<T> SelectAll();

        /// <summary>
        /// Method to select an object in the database by its id
        /// </summary>
        /// <param name="id">The id of the object to retrieve</param>
        /// <returns>The object</returns>
        T LoadById(Selvivik.Types.SelvivikId id);
    }
}
