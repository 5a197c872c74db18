using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIRiddle exercise.
    /// </summary>
    [Serializable]
    public class AIRiddle : AIBase
    {
        // Fields
        private Sentence _question;
        private Sentence _solution;
        private Collection<MediumText> _clues;
        private Collection<char> _letters;

        /// <summary>
        /// Question.
        /// </summary>
        public Sentence Question
        {
            get { return _question; }
            set { _question = value; }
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
        /// Clues.
        /// </summary>
        public Collection<MediumText> Clues
        {
            get { return _clues; }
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
        public AIRiddle()
            : base()
        {
            _clues = new Collection<MediumText>();
            _letters = new Collection<char>();
        }
    }
}
#endregion
