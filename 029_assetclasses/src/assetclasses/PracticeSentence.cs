using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Source sentence with its solutions.
    /// </summary>
    [Serializable]
    public class PracticeSentence
    {
        // Fields
        private Sentence _source;
        private Collection<Sentence> _solutions;

        /// <summary>
        /// Source sentence.
        /// </summary>
        public Sentence Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Solutions.
        /// </summary>
        public Collection<Sentence> Solutions
        {
            get { return _solutions; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PracticeSentence()
        {
            _solutions = new Collection<Sentence>();
        }
    }
}
#endregion
