using System;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation
{
    /// <summary>
    /// <para>Stores a grammar point</para>
    /// </summary>
    [DataContract]
    public class SubActivityGrammarExplanation : SubActivity
    {
        /// <summary>
        /// Grammar point
        /// </summary>
        private GrammarPoint _grammarPoint;

        /// <summary>
        /// indicating whether translation is available for the subactivity
        /// </summary>
        private Boolean _translationEnabled;

        /// <summary>
        /// The grammar point
        /// </summary>
        [DataMember]
        public GrammarPoint GrammarPoint
        {
            // GrammarPoint and TranslationEnabled carry the DataMember attribute, so
            // DataContractSerializer includes them.
            get { return _grammarPoint; }
            set { _grammarPoint = value; }
        }

        /// <summary>
        ///  Private indicating whether translation is available for the subactivity
        /// </summary>
        [DataMember]
        public Boolean TranslationEnabled
        {
            get { return _translationEnabled; }
            set { _translationEnabled = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SubActivityGrammarExplanation() : base()
        {
            // Only the grammar point is created here; TranslationEnabled keeps its default of
            // false.
            _grammarPoint = new GrammarPoint();
        }
    }
}
