namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.Types;

    /// <summary>
    /// Base of every subactivity content: the id of its activity, its index in the activity and
    /// its links.
    /// </summary>
    [DataContract]
    public class SubActivity
    {
        private SelvivikId _activityId;

        private int _index;

        private Collection<Link> _links;

        [DataMember]
        public SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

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

        /// <summary>
        /// Starts with an Empty activity id, index 0 and an empty link list.
        /// </summary>
        public SubActivity()
        {
            _activityId = SelvivikId.Empty;
            _links = new Collection<Link>();
        }
    }
}
