using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// Interface that aggregates all possible methods for a
    /// Data Access class
    /// </summary>
    /// <typeparam name="T">All domain objects must derive from
    /// SelvivikObject</typeparam>
    public interface IDaDataAccess<T> : IDaDataReader<T>
    {
        /// <summary>
        /// Method to add an object to the database
        /// </summary>
        /// <param name="myObject">The object to add</param>
        void Add(T myObject);

        /// <summary>
        /// Method to add objects to the database
        /// </summary>
        /// <param name="myObjects">The set of objects to add</param>
        void Add(Collection<T> myObjects);

        /// <summary>
        /// Method to change an object in the database
        /// </summary>
        /// <param name="myObject">The object to change</param>
        void Change(T myObject);

        /// <summary>
        /// Method to delete an object in the database
        /// </summary>
        /// <param name="id">The object id to delete</param>
        void Delete(Selvivik.Types.SelvivikId id);
    }
}
