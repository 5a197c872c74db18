/*
 * Describes a link target: a title, a LinkLevel, the type and id of an activity, a list of
 * sub-activity indexes, additional ActivityParameters and an integer ExtraData. The constructor
 * sets the level and the type to Undefined and the id to SelvivikId.Empty, so an unfilled link can
 * be recognised; AdditionalLinkData and ExtraData are not set there.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    [DataContract]
    public class Link
    {
        private string _title;

        private LinkLevel _levelOfLink;

        private ActivityType _activityType;

        private SelvivikId _activityId;

        /// <summary>
        /// Empty by default; nothing here checks these indexes against the activity named by
        /// ActivityId.
        /// </summary>
        private Collection<int> _subActivityIndexes;

        /// <summary>
        /// The constructor leaves this null, so readers get null until a value is assigned.
        /// </summary>
        private ActivityParameters _additionalLinkData;
        
        /// <summary>
        /// A plain integer that starts at 0 and is not read anywhere in this class.
        /// </summary>
        private int _extraData;

        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [DataMember]
        public LinkLevel LevelOfLink
        {
            get { return _levelOfLink; }
            set { _levelOfLink = value; }
        }

        [DataMember]
        public ActivityType ActivityType
        {
            get { return _activityType; }
            set { _activityType = value; }
        }

        [DataMember]
        public SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        [DataMember]
        public int ExtraData
        {
            get { return _extraData; }
            set { _extraData = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> SubActivityIndexes
        {
            get { return _subActivityIndexes; }
            set { _subActivityIndexes = value; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public ActivityParameters AdditionalLinkData
        {
            get {return _additionalLinkData;}
            set {_additionalLinkData = value;}
        }

        public Link()
        {
            _title = string.Empty;
            _levelOfLink = LinkLevel.Undefined;
            _activityType = ActivityType.Undefined;
            _activityId = SelvivikId.Empty;
            _subActivityIndexes = new Collection<int>();
        }
    }
}
