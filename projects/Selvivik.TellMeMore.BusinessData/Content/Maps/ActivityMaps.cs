/*
 * Another maps activity with the same shape as ActivityMap: a serialized instruction plus a list
 * of ActivityMapTitle entries, both created by the constructor. The two classes share only
 * ActivityMapsBase, so code that handles both must treat them as separate types or go through the
 * base.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    /// <summary>
    /// TMM Activity Maps
    /// </summary>
    [DataContract]
    public class ActivityMaps : ActivityMapsBase
    {
        private Instruction _instruction;
        private Collection<ActivityMapTitle> _subActivities;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }
        /// <summary>
        /// Properties of the Sub activities
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ActivityMapTitle> SubActivities
        {
            get { return _subActivities; }
            set { _subActivities = value; }
        }

        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public ActivityMaps()
        {
            // Without these starting values, a fresh instance would serialize null members, and a
            // call to SubActivities.Add would throw NullReferenceException.
            _instruction = new Instruction();
            _subActivities = new Collection<ActivityMapTitle>();
        }
    }
}
