/*
 * Base for items inside a sub-activity, holding an integer index and a list of Link values;
 * SubActivityItemFreeDialogue builds on it.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    [DataContract]
    public class SubActivityItem
    {
        /// <summary>
        /// Starts at 0, and nothing here keeps the indexes unique among sibling items.
        /// </summary>
        private int _index;

        private Collection<Link> _links;
        
        [DataMember]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
  
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Link> Links
        {
            get { return _links; }
            set { _links = value; }
        }
        
        public SubActivityItem()
        {
            // Runs before any subclass constructor, so subclasses start with an empty, non-null
            // Links list.
            _links = new Collection<Link>();
        }
    }
}
