/*
 * Extends ActivityGlossaryWithFamilies with a serialized list of library level names. The
 * constructor starts that list empty, so a new instance never has a null Levels until a caller
 * assigns one.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// TMM Activity Glossary type Activity
    /// </summary>
    [DataContract]
    public class ActivityGlossary : ActivityGlossaryWithFamilies
    {
        private Collection<LibraryLevelName> _levels;
        /// <summary>
        /// Settable so a deserializer or caller can swap the whole list; the setter stores whatever
        /// it receives, including null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<LibraryLevelName> Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }
        /// <summary>
        /// constructor of the class, initialize all members
        /// </summary>
        public ActivityGlossary()
        {
            _levels = new Collection<LibraryLevelName>();
        }


    }
}
