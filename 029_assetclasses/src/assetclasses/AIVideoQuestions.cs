using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIVideoQuestions exercise.
    /// </summary>
    [Serializable]
    public class AIVideoQuestions : AIBase
    {
        // Fields
        private Collection<VideoQuestion> _questions;

        /// <summary>
        /// Questions.
        /// </summary>
        public Collection<VideoQuestion> Questions
        {
            get { return _questions; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIVideoQuestions()
            : base()
        {
            _questions = new Collection<VideoQuestion>();
        }
    }
}
#endregion
