using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Content.MixedWords
{
    [DataContract]
    public class SubActivityMixedWords : SubActivity
    {
        private string _title;
        /// <summary>
        /// Words holds the answers to find. GridLetters holds every letter shown in the grid, in no
        /// particular order. The grid letters therefore cover at least the letters of the words.
        /// </summary>
        private Collection<Word> _words;
        /// <summary>
        /// Each letter is kept as a string, so one grid cell can hold a multi-character letter.
        /// </summary>
        private Collection<string> _gridLetters;

        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Properties of the words
        /// </summary>
        /// <remarks>
        /// The array of words the user have to mix and guess for the exercise. 
        /// The user plays with this words contained in a "letters grid".
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Word> Words
        {
            get { return _words; }
            set { _words = value; }
        }
        /// <summary>
        /// Properties of an array which is containing all of the letters which had to be inside the letters grid <p/>
        /// </summary>
        /// <remarks>
        /// There is no following or preceding relation among them. Letters are not sorted in any specific order.
        /// </remarks> 
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<string> GridLetters
        {
            get { return _gridLetters; }
            set { _gridLetters = value; }
        }
        /// <summary>
        /// constructor of the class, initialize all members
        /// </summary>
        public SubActivityMixedWords()
        {
            // Title stays null until it is set.
            _words = new Collection<Word>();
            _gridLetters = new Collection<string>();
        }
    }
}
