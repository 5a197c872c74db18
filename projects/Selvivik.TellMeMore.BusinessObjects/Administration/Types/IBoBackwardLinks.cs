namespace Selvivik.TellMeMore.BusinessObjects.Administration.Types
{
    /// <summary>
    /// An interface to read to and from objects and remove to and from objects for certain backward links.
    /// </summary>
    internal interface IBoBackwardLinks
    {
        /// <summary>
        /// Reads all backward links.
        /// </summary>
        void ReadThemAll();
    
        /// <summary>
        /// Removes all backward links.
        /// </summary>
        void RemoveAll();
    }
}
