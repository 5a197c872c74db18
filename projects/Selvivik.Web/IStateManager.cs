namespace Selvivik.Web
{
    /// <summary>
    /// Provides a signature for rich-function hierarchy-unawared state manager.
    /// </summary>
    public interface IStateManager
    {
        /// <summary>
        /// Adds an association between object identifier and object states into the state manager.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <param name="objectState">The object states information.</param>
        void AddObjectState(string objectId, ObjectStateCollection objectState);

        /// <summary>
        /// Removes the association between given object identifier and object states information from the state manager.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <returns>true if an association between the object identifier and its state is successfully removed; otherwise, false.</returns>
        bool RemoveObjectState(string objectId);

        /// <summary>
        /// Gets the object states related to the specified object identifier.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <returns>An instance of ObjectStateCollection that contains object states information.</returns>
        ObjectStateCollection GetObjectState(string objectId);

        /// <summary>
        /// Determines whether the specified object identifier exists in this state manager.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <returns>true if the object identifier exists; otherwise, false.</returns>
        bool ContainsObjectState(string objectId);

        /// <summary>
        /// Persists the state storage to the persistent medium.
        /// </summary>
        void Persist();
    }
}
