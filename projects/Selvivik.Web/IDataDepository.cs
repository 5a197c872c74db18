namespace Selvivik.Web
{
    using System;

    /// <summary>
    /// Provides members that is implemented by all categories of hierarchy-unawared state storages.
    /// </summary>
    public interface IDataDepository
    {
        /// <summary>
        /// Gets the source of the state storage.
        /// </summary>
        IDataCacheCollection DataCache { get; }

        /// <summary>
        /// Gets a value that identifies the current element in the state storage.
        /// </summary>
        object CurrentKey { get; }

        /// <summary>
        /// Gets a value that identifies the current value in the state storage.
        /// </summary>
        object CurrentValue { get; }

        /// <summary>
        /// Gets or sets a value whether to use buffer.
        /// </summary>
        bool EnableBuffering { get; set; }

        /// <summary>
        /// Persists the state storage to the storage medium.
        /// </summary>
        /// <param name="parentCacheKey">The parent data key of this state storage.</param>
        void Persist(object parentCacheKey);

        /// <summary>
        /// Persists the state storage to the storage medium.
        /// </summary>
        void Persist();

        /// <summary>
        /// Occurs when the current key in its parent is changed.
        /// </summary>
        event EventHandler<DataCacheEventArgs> ParentCurrentKeyChanged;

        /// <summary>
        /// Raises the ParentCurrentKeyChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A DataCacheEventArgs that contains the event data.</param>
        void OnParentCurrentKeyChanged(object sender, DataCacheEventArgs e);
    }
}
