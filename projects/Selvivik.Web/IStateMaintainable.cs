namespace Selvivik.Web
{
    /// <summary>
    /// Provides a signature for an object that holds hierarchical object states.
    /// </summary>
    public interface IStateMaintainable
    {
        /// <summary>
        /// Gets the state manager of this object.
        /// </summary>
        IStateManager CurrentStateManager { get; }
    }
}
