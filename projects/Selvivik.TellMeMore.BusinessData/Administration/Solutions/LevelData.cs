/*
 * Data contract for a level: a description, an id, a localized name held in a
 * LocalizedTextDictionary, and a number. Each property stores and returns its value without
 * checks. The constructor sets only the description, so a new instance has an empty description, a
 * null name, a default id and number 0.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    [DataContract]
    public class LevelData
    {
        #region Member Variables
        private string _description;
        private SelvivikId _id;
        /// <summary>
        /// No initializer and not set by the constructor, so Name is null until assigned; callers
        /// reading localized names must handle null.
        /// </summary>
        private LocalizedTextDictionary _name;
        private int _number;
        #endregion

        #region Properties

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The attribute silences the read-only collection rule so the setter stays public, letting
        /// the serializer and callers replace the whole dictionary.
        /// </summary>
        [DataMember]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public LocalizedTextDictionary Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LevelData"/> class.
        /// </summary>
        public LevelData()
        {
            // Description starts as an empty string, not null; a DataContractSerializer load skips
            // this, so a payload missing it yields null.
            _description = String.Empty;
        }
        #endregion
    }
}
