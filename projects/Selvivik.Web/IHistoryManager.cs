namespace Selvivik.Web
{
    using System;

    /// <summary>
    /// Provides member signatures of history manager.
    /// </summary>
    public interface IHistoryManager
    {
        /// <summary>
        /// Gets a value containing information about the current history state.
        /// </summary>
        HistoryPointKey CurrentHistoryPointKey { get; }

        /// <summary>
        /// Gets a value containing object states related to the current history state.
        /// </summary>
        HistoryPointStateCollection CurrentHistoryStateData { get; }

        /// <summary>
        /// Occurs when a history point is to be saved.
        /// </summary>
        event EventHandler<SaveHistoryEventArgs> SaveHistoryEvent;

        /// <summary>
        /// Occurs when the current history point key is changed.
        /// </summary>
        event EventHandler<HistoryPointKeyChangedEventArgs> HistoryPointKeyChanged;

        /// <summary>
        /// Navigates to specified history to restore old states.
        /// </summary>
        /// <param name="navigationType">The type of history traversal.</param>
        /// <param name="navigationStep">The steps to go back or next.</param>
        /// <returns>true if the manager successfully navigates to specified history state; otherwise, false.</returns>
        bool Navigate(int navigationType, int navigationStep);

        /// <summary>
        /// Saves current pair of history point key and history state into permanent storage.
        /// </summary>
        /// <param name="navigationType">The type of history mode being saved.</param>
        void SaveHistoryPoint(int navigationType);

        /// <summary>
        /// Saves all buffered states to permanent storage.
        /// </summary>
        void Persist();
    }
}
