using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WrittenExpression
{
    /// <summary>
    /// <para>Stores a sub-activity to be displayed</para>
    /// </summary>
    [DataContract]
    public class SubActivityWrittenExpression : SubActivity
    {
        /// <summary>
        /// Sentence or expression that must be remembered and retyped
        /// </summary>
        private Collection<Sentence> _solutionSentences;

        /// <summary>
        /// Sentence or expression that must be remembered and retyped
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> SolutionSentences
        {
            // More than one sentence can be given as a solution, so several accepted forms can be
            // stored for one item.
            get { return _solutionSentences; }
            set { _solutionSentences = value; }
        }

        /// <summary>
        /// Constructor for WrittenExpression subactivity
        /// </summary>
        public SubActivityWrittenExpression()
            : base()
        {
            // An empty collection means no solution sentence has been supplied yet.
            _solutionSentences = new Collection<Sentence>();
        }
    }
}
