namespace Selvivik.Types
{
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Id holds a culture name such as "fr-FR", not a number.
    /// </summary>
    [DataContract]
    public class InterfaceLanguage
    {
        #region Private Fields
        string _id;
        string _name;
        #endregion

        #region Public Properties
        /// <summary>
        /// The language culture.
        /// </summary>
        [DataMember]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The language name.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor.
        /// </summary>
        private InterfaceLanguage()
        {
            // The private constructor gives empty strings rather than nulls.
            _id = string.Empty;
            _name = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The language culture name.</param>
        public InterfaceLanguage(string id)
        {
            // Name starts empty until set by the caller or the second constructor.
            _id = id;
            _name = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The name of the language culture.</param>
        /// <param name="name">The name of the language.</param>
        public InterfaceLanguage(string id, string name)
        {
            _id = id;
            _name = name;
        }
        #endregion
    }
}
