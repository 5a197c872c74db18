/*
 * Grammar-link sub-activity that pairs one GrammarPoint with a list of integers naming which of
 * its subpoints to highlight.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.GrammarLink
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    [DataContract]
    public class SubActivityGrammarLink : SubActivity
    {

        private GrammarPoint _grammarPoint;

        /// <summary>
        /// Plain integers with no range check: with a point that has three subpoint titles, a value
        /// of 5 is still stored.
        /// </summary>
        private Collection<int> _subPointsToBeHighlighted;

        [DataMember]
        public GrammarPoint GrammarPoint
        {
            get { return _grammarPoint; }
            set { _grammarPoint = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Int32> SubPointsToBeHighlighted
        {
            get { return _subPointsToBeHighlighted; }
            set { _subPointsToBeHighlighted = value; }
        }

        /// <summary>
        /// The grammar point and the subpoint collection get a default.
        /// </summary>
        public SubActivityGrammarLink()
        {
            // A new GrammarPoint comes with an empty title Sentence and three empty lists, so
            // SubPointsToBeHighlighted starts with nothing to point at.
            _grammarPoint = new GrammarPoint();
            _subPointsToBeHighlighted = new Collection<int>();
        }
    }
}
