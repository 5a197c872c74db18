/*
 * Models one sentence: an id, transcriptions keyed by TranscriptionType, a single translation
 * string, an audio Medium, and two lists of spans over the text, one of Highlighting entries and
 * one of LinkPosition entries. The constructor gives every member a value (an empty id, an empty
 * string and empty collections), so a new Sentence has no null members. Several other types here
 * embed a Sentence, among them Context, GrammarPoint and SubActivityPractice.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    [DataContract]
    public class Sentence
    {
        private SelvivikId _id;

        /// <summary>
        /// Allows several transcriptions per sentence, one per TranscriptionType key, while
        /// Translation stays a single string.
        /// </summary>
        private Dictionary<TranscriptionType, string> _transcriptions;
        
        private string _translation;

        private Medium _audio;

        /// <summary>
        /// Each Highlighting carries its own begin index, end index and type; nothing here checks
        /// those indexes against the length of any transcription.
        /// </summary>
        private Collection<Highlighting> _highlighting;

        /// <summary>
        /// Each LinkPosition already carries a default Link, so adding a new LinkPosition() gives a
        /// link whose level and type are Undefined.
        /// </summary>
        private Collection<LinkPosition> _links;

        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<TranscriptionType, string> Transcriptions
        {
            get { return _transcriptions; }
            set { _transcriptions = value; }
        }

        [DataMember]
        public string Translation
        {
            get { return _translation; }
            set { _translation = value; }
        }

        [DataMember]
        public Medium Audio
        {
            get { return _audio; }
            set { _audio = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Highlighting> Highlighting
        {
            get {return _highlighting;}
            set {_highlighting = value;}
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<LinkPosition> Links
        {
            get { return _links; }
            set { _links = value; }
        }

        public Sentence()
        {
            _id = SelvivikId.Empty;
            _transcriptions = new Dictionary<TranscriptionType, string>();
            _translation = String.Empty;
            _audio = new Medium();
            _highlighting = new Collection<Highlighting>();
            _links = new Collection<LinkPosition>();
        }
    }
}
