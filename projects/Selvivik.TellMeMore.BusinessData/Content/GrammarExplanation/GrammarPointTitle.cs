using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation
{
    /// <summary>
    /// Stores a GrammarPoing
    /// </summary>
    public class GrammarPointTitle
    {
        /// <summary>
        /// Activity grammar point id
        /// </summary>
        private SelvivikId _id;

        /// <summary>
        /// Activity grammar point title
        /// </summary>
        private Sentence _pointTitle;

        /// <summary>
        /// Activity grammar point id
        /// </summary>
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Activity grammar point title
        /// </summary>
        public Sentence PointTitle
        {
            get { return _pointTitle; }
            set { _pointTitle = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GrammarPointTitle()
        {
            // A new title starts with SelvivikId.Empty and a blank Sentence rather than null.
            _id = SelvivikId.Empty;
            _pointTitle = new Sentence();
        }
    }
}
