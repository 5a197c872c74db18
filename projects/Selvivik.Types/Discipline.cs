namespace Selvivik.Types
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Only the members marked DataMember travel over the service contract.
    /// </summary>
    [DataContract]
    public class Discipline
    {
        #region Private Fields
        SelvivikId _id;
        string _name;
        string _description;
        /// <summary>
        /// Every constructor sets this to an empty collection, so it is never null unless a caller
        /// assigns null.
        /// </summary>
        Collection<string> _languages;
        #endregion

        #region Public Properties
        /// <summary>
        /// The Discipline SelvivikId.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The Discipline Name.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The Discipline Description.
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Languages the discipline is taught in.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Usage", 
            "CA2227:CollectionPropertiesShouldBeReadOnly", Justification="Design required for service exposition")]
        [DataMember]
        public Collection<string> Languages
        {
            get { return _languages; }
            set { _languages = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor.
        /// </summary>
        private Discipline()
        {
            // The private constructor leaves Id, Name and Description null and only prepares
            // Languages.
            _languages = new Collection<string>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The selvivik id of the discipline.</param>
        public Discipline(SelvivikId id)
        {
            // The id is stored as given; a null SelvivikId is not rejected.
            _id = id;
            _name = string.Empty;
            _description = string.Empty;
            _languages = new Collection<string>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The selvivik id for discipline.</param>
        /// <param name="name">The name of the discipline.</param>
        public Discipline(SelvivikId id, string name)
        {
            _id = id;
            _name = name;
            _description = string.Empty;
            _languages = new Collection<string>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The selvivik id for discipline.</param>
        /// <param name="name">The name of the discipline.</param>
        /// <param name="description">The description for the discipline.</param>
        public Discipline(SelvivikId id, string name, string description)
        {
            _id = id;
            _name = name;
            _description = description;
            _languages = new Collection<string>();
        }
        #endregion
    }
}
