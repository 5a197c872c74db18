using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// represente the availability of a letter, used for letters filtering in glossary
    /// </summary>
    [DataContract]
    public class LetterAvailability
    {
        private string _letter;

        [DataMember]
        public string Letter
        {
            get { return _letter; }
            set { _letter = value; }
        }

        private bool _available;
        /// <summary>
        /// availability of item beginning by a given letter
        /// </summary>
        [DataMember]
        public bool Available
        {
            get { return _available; }
            set { _available = value; }
        }

        /// <summary>
        /// A letter together with whether any glossary item starts with it, used to grey out empty
        /// filters.
        /// </summary>
        public LetterAvailability(string letter, bool availability)
        {
            _letter = letter;
            _available = availability;
        }

        /// <summary>
        /// The parameterless form is needed for serialization. It leaves the letter empty and
        /// Available false.
        /// </summary>
        public LetterAvailability()
        {
            _letter = string.Empty;
        }
    }
}
