/*
 * A map layer that adds a serialized list of icons to the name sentence it gets from Layer.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    [DataContract]
    public class IconLayer : Layer
    {

        private Collection<Icon> _icons;
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Icon> Icons
        {
            get { return _icons; }
            set { _icons = value; }
        }
        /// <summary>
        /// The Layer constructor runs first and creates the name; this one then creates an empty
        /// icon list.
        /// </summary>
        public IconLayer()
        {
            _icons = new Collection<Icon>();
        }
    }
}
