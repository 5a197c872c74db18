namespace Selvivik.TellMeMore.DataAccess.Resources
{
    /// <summary>
    /// Owner of a resource file: global strings, a teaching, a host or a client.
    /// </summary>
    public enum OwnerType
    {
        Global,
        Teaching,
        Host,
        Client
    }

    /// <summary>
    /// Which resource file to read: the owner type and the owner's name.
    /// </summary>
    public class CacheSearch
    {
        private string _name;
        private OwnerType _owner;

        /// <summary>
        /// Gets or sets the owner name (teaching, host or client name).
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the owner type.
        /// </summary>
        public OwnerType Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
    }
}
