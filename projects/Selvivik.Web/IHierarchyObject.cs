namespace Selvivik.Web
{
    /// <summary>
    /// Provides a member signatures that holds hierarchical object-related information.
    /// </summary>
    public interface IHierarchyObject
    {
        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// Gets or sets the unique object identifier.
        /// </summary>
        string UniqueObjectId { get; set; }

        /// <summary>
        /// Gets or sets the parent of the hierarchy object.
        /// </summary>
        IHierarchyObject Superior { get; set; }

        /// <summary>
        /// Gets the collection of subordinate hierarchy objects.
        /// </summary>
        HierarchyObjectCollection Subordinates { get; }

        /// <summary>
        /// Generates a unique object identifier by evaluating subordinate object identifier.
        /// </summary>
        /// <param name="subordinateObjectId">A subordinate object identifier.</param>
        /// <returns>The unique object identifier.</returns>
        string GenerateUniqueObjectId(string subordinateObjectId);

        /// <summary>
        /// Sets value of this entity.
        /// </summary>
        /// <param name="stateCode">Specifies the attribute of this entity being set.</param>
        /// <param name="stateValue">The value to be set</param>
        /// <param name="isToSuperior">Indicates whether to set value towards superior of this entity.</param>
        /// <returns>true if setting value was successful; otherwise, false.</returns>
        bool SetState(string stateCode, object stateValue, bool isToSuperior);
    }
}
