using System;
using System.Collections;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIAudioVideo exercise.
    /// </summary>
    [Serializable]
    public class AIAudioVideo : AIBase
    {
        // Fields
        private Collection<Paragraph> _script;
        private Hashtable _characters;
        private Medium _support;
        private Medium _image;

        /// <summary>
        /// Script.
        /// </summary>
        public Collection<Paragraph> Script
        {
            get { return _script; }
        }

        /// <summary>
        /// Character per id.
        /// </summary>
        public Hashtable Characters
        {
            get { return _characters; }
        }

        /// <summary>
        /// Video.
        /// </summary>
        public Medium Support
        {
            get { return _support; }
            set { _support = value; }
        }

        /// <summary>
        /// Image.
        /// </summary>
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIAudioVideo()
            : base()
        {
            _script = new Collection<Paragraph>();
            _characters = new Hashtable();
        }
    }
}
#endregion
