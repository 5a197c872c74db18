using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks
{
    /// <summary>
    /// <para>Part and Hole list</para>
    /// </summary>
    [DataContract]
    public class PartAndHoleList
    {
        /// <summary>
        /// links between parts and holes
        /// </summary>
        private Collection<Link> _links;

        /// <summary>
        /// Array of {@link Sentence} containing punctuated chunks of sentence
        /// </summary>
        private Collection<Sentence> _parts;

        /// <summary>
        /// list of holes to be capitalized
        /// </summary>
        private Collection<Boolean> _capitalizeHole;

        /// <summary>
        /// links between parts and holes
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Link> Links
        {
            // Links tie the entries of Parts to holes. The parts, links and capitalisation flags
            // are separate parallel collections, so their positions have to stay aligned when any
            // one is edited.
            get { return _links; }
            set { _links = value; }
        }

        /// <summary>
        /// Array of Sentence containing punctuated chunks of sentence
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Sentence> Parts
        {
            get { return _parts; }
            set { _parts = value; }
        }

        /// <summary>
        /// list of holes to be capitalized
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Boolean> CapitalizeHole
        {
            // There is one flag per hole, by position. For example, {true, false} capitalises the
            // first hole only.
            get { return _capitalizeHole; }
            set { _capitalizeHole = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PartAndHoleList()
        {
            _links = new Collection<Link>();
            _parts = new Collection<Sentence>();
            // All three lists start empty together; nothing here enforces matching counts.
            _capitalizeHole = new Collection<Boolean>();
        }
    }
}
