using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIWrittenExpression exercise.
    /// </summary>
    [Serializable]
    public class AIWrittenExpression : AIBase
    {
        // Fields
        private int _instructionNum;
        private Sentence _solution;
        private Collection<Medium> _media;
        private Collection<char> _letters;

        /// <summary>
        /// Instruction number.
        /// </summary>
        public int InstructionNum
        {
            get { return _instructionNum; }
            set { _instructionNum = value; }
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
        /// Media.
        /// </summary>
        public Collection<Medium> Media
        {
            get { return _media; }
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
        public AIWrittenExpression()
            : base()
        {
            _media = new Collection<Medium>();
            _letters = new Collection<char>();
        }
    }
}
#endregion
