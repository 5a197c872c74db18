using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.ListOfContent
{
    /// <summary>
    /// TMM List of content : a list content Activity. Defines a List
    /// </summary>
    /// 
    /// <remarks>
    /// Content :
    /// - a collection of SelvivikId used to reference the activities to display in the list
    /// </remarks>
    [DataContract]
    public class ActivityListOfContent : Activity
    {
        /// <summary>
        /// References the activities shown in the list, in list order.
        /// </summary>
        private Collection<SelvivikId> _contentReferences;
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SelvivikId> ContentReferences
        {
            get { return _contentReferences ?? (_contentReferences = new Collection<SelvivikId>()); }
            set { _contentReferences = value; }
        }
    }
}
