/*
 * A role-playing activity holding a title sentence, a video and an image medium, the list of
 * characters and the ordered script paragraphs. The constructor creates every member, so a new
 * activity serializes as empty objects and lists. The dubbing and video-support activities derive
 * from it and add their own instructions. Each ScriptParagraph refers to its speaker by an integer
 * CharacterIndex rather than by a Character reference.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlaying
{
    /// <summary>
    /// TMM Activity RolePlaying.
    /// </summary>
    /// <remarks>
    /// Designed for:
    ///		-RolePlayingDubbing
    ///		-RolePlayingVideoSupport
    ///		
    /// Contains:
    /// -a video
    /// -a title
    /// -an image
    /// -a collection of characters
    /// -a collection of script paragraphs<br/>
    /// </remarks>
    [DataContract]
    public class ActivityRolePlaying : Activity
    {
        private Sentence _title;
        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private Medium _video;
        [DataMember]
        public Medium Video
        {
            get { return _video; }
            set { _video = value; }
        }

        private Medium _image;
        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private Collection<Character> _characters;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Character> Characters
        {
            get { return _characters; }
            set { _characters = value; }
        }

        /// <summary>
        /// Collection keeps insertion order, so paragraphs stay in the order in which they were
        /// added.
        /// </summary>
        private Collection<ScriptParagraph> _scriptParagraphs;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ScriptParagraph> ScriptParagraphs
        {
            get { return _scriptParagraphs; }
            set { _scriptParagraphs = value; }
        }

        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public ActivityRolePlaying()
        {
            // All five members are created before any derived constructor body runs, since a base
            // constructor body executes first.
            _title = new Sentence();
            _video = new Medium();
            _image = new Medium();

            _characters = new Collection<Character>();
            _scriptParagraphs = new Collection<ScriptParagraph>();
        }
    }
}
