#define CODE_ANALYSIS

#region " Using Namespaces "

using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;

#endregion // Using Namespaces

namespace Selvivik.TellMeMore.BusinessData.Sequences
{
    /// <summary>
    /// Stub of a contained cell of a sequence.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Cell
    {
        #region " Private fields "

        /// <summary>
        /// Unique id of the cell.
        /// </summary>
        private SelvivikId _id;

        /// <summary>
        /// Unique id of the contained activity.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Type of stored activity.
        /// </summary>
        private ActivityType _typeOfActivity;

        /// <summary>
        /// List of activity-specific fields grouped in pairs (param, value).
        /// </summary>
        private BusinessActivityBehaviorDictionary _businessActivityBehavior;

        /// <summary>
        /// List of activity-specific fields grouped in pairs (param, value).
        /// </summary>
        private PresentationActivityBehaviorDictionary _presentationActivityBehavior;

        #endregion // Private fields

        #region " Exposed members "

        /// <summary>
        /// Unique id of the cell.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Unique id of the contained activity.
        /// </summary>
        [DataMember]
        public SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Type of stored activity.
        /// </summary>
        [DataMember]
        public ActivityType TypeOfActivity
        {
            get { return _typeOfActivity; }
            set { _typeOfActivity = value; }
        }

        /// <summary>
        /// List of activity-specific fields grouped in pairs (param, value).
        /// </summary>
        
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Design required for service exposition")]
        public BusinessActivityBehaviorDictionary BusinessActivityBehavior
        {
            get { return _businessActivityBehavior; }
            // The setter stores the given reference as is, so the cell and the caller share one
            // dictionary, and null is accepted.
            set { _businessActivityBehavior = value; }
        }

        /// <summary>
        /// List of activity-specific fields grouped in pairs (param, value).
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Design required for service exposition")]
        public PresentationActivityBehaviorDictionary PresentationActivityBehavior
        {
            get { return _presentationActivityBehavior; }
            // As with the business settings, the given reference is kept and null is accepted.
            set { _presentationActivityBehavior = value; }
        }

        #endregion // Exposed members

        #region " Construction "

        /// <summary>
        /// Constructor.
        /// </summary>
        public Cell()
        {
            // DataContractSerializer does not run this constructor when deserializing, so these
            // defaults only hold for instances created in code; a deserialized cell keeps whatever
            // the incoming data supplies, and members absent from it stay at their type defaults.
            _id = SelvivikId.Empty;
            _activityId = SelvivikId.Empty;
            // A new cell has an Undefined activity type until a caller sets another type.
            _typeOfActivity = ActivityType.Undefined;
            // Both dictionaries start empty rather than null, so code working on a new cell can
            // add entries without a null check.
            _businessActivityBehavior = new BusinessActivityBehaviorDictionary();
            _presentationActivityBehavior = new PresentationActivityBehaviorDictionary();
        }

        #endregion // Construction
    }
    
    /// <summary>
    /// Stub of the cells contained in the sequence.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Sequence
    {
        /// <summary>
        /// Container of sequence cells.
        /// </summary>
        private Collection<Cell> _cells;

        /// <summary>
        /// Container of sequence cells.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Cell> Cells 
        {
            get { return _cells; }
            // The given collection is stored by reference, not copied, and null is accepted; later
            // changes by the caller show up in this sequence.
            set { _cells = value; } 
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Sequence()
        {
            // Starts empty, so a new sequence has no cells; Collection keeps insertion order, and
            // that order is the order of the cells in the sequence.
            _cells = new Collection<Cell>();
        }
    }
}
