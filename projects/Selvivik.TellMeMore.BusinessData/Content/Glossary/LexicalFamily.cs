/*
 * Describes a lexical family as an id, a name and a serialized list of child families of the same
 * type, so families nest into a tree of any depth.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    [DataContract]
    public class LexicalFamily
    {
        private SelvivikId _id;
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Children are LexicalFamily instances with their own Families lists, so after
        /// construction a leaf family has an empty list, not null.
        /// </summary>
        private Collection<LexicalFamily> _families;
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<LexicalFamily> Families
        {
            get { return _families; }
            set { _families = value; }
        }

        /// <summary>
        /// constructor of the class, initialize all members
        /// </summary>
        public LexicalFamily()
        {
            // SelvivikId.Empty marks a family with no id yet.
            _id = SelvivikId.Empty;
            // Name is left null here; only the id and the child list get starting values.
            _families = new Collection<LexicalFamily>();
        }
    }
}
