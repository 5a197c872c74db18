using System.ServiceModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    /// <summary>
    /// Defines the Level class.
    /// </summary>
    [DataContract]
    public class Level
    {
        #region Members
        /// <summary>
        /// Level carries a plain string Name, whereas LevelData carries a localized name
        /// dictionary. Choose by whether per-language names are needed.
        /// </summary>
        private string _description;
        private SelvivikId _id;
        private string _name;
        /// <summary>
        /// Nothing checks Number for uniqueness or range. Any ordering of levels by it is left to
        /// the caller.
        /// </summary>
        private int _number;
        #endregion

        /// <summary>
        /// Provides the description used for disseminating data.
        /// </summary>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Provides the identifier used for disseminating data.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Provides the name for disseminating data.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Provides the number to used for disseminating data.
        /// </summary>
        [DataMember]
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }
}
