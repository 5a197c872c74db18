/*
 * Describes a form as it appears in context: its audio Medium, transcriptions keyed by
 * TranscriptionType, a pronunciation id and an embedded NeutralForm. The constructor builds the
 * audio, the dictionary and the neutral form, so only WordPronunciationId is left at its default.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    [DataContract]
    public class GlossarizedContextualForm
    {
        private Medium _audio;
        
    	/// <summary>
    	/// Holds one string per TranscriptionType key; calling Add twice with the same key throws,
    	/// while the indexer overwrites the earlier value.
    	/// </summary>
    	private Dictionary<TranscriptionType, string> _transcriptions;

        /// <summary>
        /// The constructor leaves this unset, unlike the other id fields in this namespace, which
        /// start at SelvivikId.Empty.
        /// </summary>
        private SelvivikId _wordPronunciationId;

        private NeutralForm _neutralForm;
        
        [DataMember]
        public Medium Audio
        {
            get {return _audio;}
            set {_audio = value;}
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<TranscriptionType, string> Transcriptions
        {
            get { return _transcriptions; }
            set { _transcriptions = value; }
        }

        [DataMember]
        public SelvivikId WordPronunciationId
        {
            get {return _wordPronunciationId;}
            set {_wordPronunciationId = value;}
        }

        [DataMember]
        public NeutralForm NeutralForm
        {
            get { return _neutralForm; }
            set { _neutralForm = value; }
        }

        public GlossarizedContextualForm()
        {
            _audio = new Medium();
	        _transcriptions = new Dictionary<TranscriptionType, string>();
            _neutralForm = new NeutralForm();
        }
    }
}
