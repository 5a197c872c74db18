using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIWordOrder exercise.
    /// </summary>
    [Serializable]
    public class AIWordOrder : AIBase
    {
        // Fields
        private Sentence _sentence;

        /// <summary>
        /// Full sentence.
        /// </summary>
        public Sentence Sentence
        {
            // The sentence can be replaced, including with null.
            get { return _sentence; }
            set { _sentence = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIWordOrder()
            : base()
        {
            // The default constructor starts with an empty sentence rather than null.
            _sentence = new Sentence();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sentence">Exercise's sentence.</param>
        public AIWordOrder(Sentence sentence)
        {
            // Keeps the reference passed in; null is accepted.
            _sentence = sentence;
        }
    }
}
#endregion
