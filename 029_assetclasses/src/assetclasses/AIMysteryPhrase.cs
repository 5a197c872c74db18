using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIMysteryPhrase exercise.
    /// </summary>
    [Serializable]
    public class AIMysteryPhrase : AIBase
    {
        // Fields
        private Sentence _definition;
        private Sentence _solution;
        private Collection<char> _letters;

        /// <summary>
        /// Definition.
        /// </summary>
        public Sentence Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        /// <summary>
        /// Solution.
        /// </summary>
        public Sentence Solution
        {
            get { return _solution; }
            set { _solution = value; }
        }

        /// <summary>
        /// Letters.
        /// </summary>
        public Collection<char> Letters
        {
            get { return _letters; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIMysteryPhrase()
            : base()
        {
            _letters = new Collection<char>();
        }
    }
}
#endregion
