using System;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIWordAssociation exercise.
    /// </summary>
    [Serializable]
    public class AIWordAssociation : AIBase
    {
        // Fields
        WordAssociationType _exerciseType;
        /// <summary>
        /// Left and right words are kept as two separate lists with no link between their
        /// positions.
        /// </summary>
        Collection<Sentence> _leftWords;
        Collection<Sentence> _rightWords;

        /// <summary>
        /// Exercise's type.
        /// </summary>
        public WordAssociationType ExerciseType
        {
            get { return _exerciseType; }
            set { _exerciseType = value; }
        }

        /// <summary>
        /// Left words of the exercise.
        /// </summary>
        public Collection<Sentence> LeftWords
        {
            // Getter only, but callers can change the returned list.
            get { return _leftWords; }
        }

        /// <summary>
        /// Right words of the exercise.
        /// </summary>
        public Collection<Sentence> RightWords
        {
            get { return _rightWords; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIWordAssociation()
            : base()
        {
            // The default type is None until it is set.
            _exerciseType = WordAssociationType.None;
            _leftWords = new Collection<Sentence>();
            // Both lists start empty so the Add methods work without further setup.
            _rightWords = new Collection<Sentence>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exerciseType">The WordAssociation type.</param>
        /// <param name="leftWords">The left words.</param>
        /// <param name="rightWords">The right words.</param>
        public AIWordAssociation(WordAssociationType exerciseType, Collection<Sentence> leftWords, Collection<Sentence> rightWords)
        {
            // Stores the given collections by reference. A null collection makes the matching Add
            // method throw.
            _exerciseType = exerciseType;
            _leftWords = leftWords;
            _rightWords = rightWords;
        }

        /// <summary>
        /// Allow to add a word to the left words collection.
        /// </summary>
        /// <param name="sentence">A word.</param>
        public void AddLeftWord(Sentence sentence)
        {
            _leftWords.Add(sentence);
        }

        /// <summary>
        /// Allow to add a word to the right words collection.
        /// </summary>
        /// <param name="sentence">A word.</param>
        public void AddRightWord(Sentence sentence)
        {
            _rightWords.Add(sentence);
        }
    }
}
#endregion
