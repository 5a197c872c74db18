using System;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIGrammaticalNature exercise.
    /// </summary>
    [Serializable]
    public class AIGrammaticalNature : AIBase
    {
        // Fields
        private Sentence _text;
        private GrammaticalNatureType _grammaticalType;

        /// <summary>
        /// Text.
        /// </summary>
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Type.
        /// </summary>
        public GrammaticalNatureType GrammaticalType
        {
            get { return _grammaticalType; }
            set { _grammaticalType = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIGrammaticalNature()
            : base()
        {
        }
    }
}
#endregion
