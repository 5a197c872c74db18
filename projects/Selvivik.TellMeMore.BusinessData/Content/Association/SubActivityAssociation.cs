namespace Selvivik.TellMeMore.BusinessData.Content.Association
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Subactivity where the learner pairs the items of a source list with those of a destination
    /// list; the pairs are the items at the same position in the two lists.
    /// </summary>
    [DataContract]
    public class SubActivityAssociation<TSourceListItem, TDestinationListItem> : SubActivity
    {
        private Collection<TSourceListItem> _sourceList;

        private Collection<TDestinationListItem> _destinationList;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TSourceListItem> SourceList
        {
            get { return _sourceList; }
            set { _sourceList = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TDestinationListItem> DestinationList
        {
            get { return _destinationList; }
            set { _destinationList = value; }
        }

        public SubActivityAssociation()
            : base()
        {
            _sourceList = new Collection<TSourceListItem>();
            _destinationList = new Collection<TDestinationListItem>();
        }
    }
}
