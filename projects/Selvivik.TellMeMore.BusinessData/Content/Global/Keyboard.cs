/*
 * Holds a keyboard's characters as an ordered Char collection that starts empty; order follows
 * insertion, and duplicates are kept because Collection<Char> does not filter them.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    [DataContract]
    public class Keyboard
    {
        private Collection<Char> _chars;

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Char> Chars
        {
            get { return _chars; }
            set { _chars = value; }
        }

        public Keyboard()
        {
            _chars = new Collection<Char>();
        }
    }
}
