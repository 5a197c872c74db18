/*
 * Free-dialogue sub-activity that records a count of its items and a list of integer indexes
 * marking root items. These are separate members, and nothing here keeps them in step with each
 * other.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    [DataContract]
    public class SubActivityFreeDialogue : SubActivity
    {

        /// <summary>
        /// Stays 0 on a new instance because the constructor leaves it unset.
        /// </summary>
        private int _numberOfSubActivityItems;

        private Collection<int> _rootSubActivityItemIndexes;

        [DataMember]
        public int NumberOfSubActivityItems
        {
            get { return _numberOfSubActivityItems; }
            set { _numberOfSubActivityItems = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Int32> RootSubActivityItemIndexes
        {
            get { return _rootSubActivityItemIndexes; }
            set { _rootSubActivityItemIndexes = value; }
        }

        public SubActivityFreeDialogue()
        {
            // The index list starts empty; Collection<Int32> and Collection<int> name the same
            // type.
            _rootSubActivityItemIndexes = new Collection<Int32>();
        }
    }
}
