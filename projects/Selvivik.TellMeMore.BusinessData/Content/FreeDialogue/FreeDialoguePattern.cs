/*
 * Pairs one transcription string with the list of ComputerAnswer values tied to it, and the
 * constructor starts both at empty values rather than null.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    [DataContract]
    public class FreeDialoguePattern
    {
        private string _transcription;

        private Collection<ComputerAnswer> _computerAnswers;

        [DataMember]
        public string Transcription
        {
            get { return _transcription; }
            set { _transcription = value; }
        }

        /// <summary>
        /// The setter stays public, with the analysis warning silenced, so the whole list can be
        /// replaced outright, null included.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<ComputerAnswer> ComputerAnswers
        {
            get { return _computerAnswers; }
            set { _computerAnswers = value; }
        }

        public FreeDialoguePattern()
        {
            // String.Empty, so a freshly built pattern has an empty, non-null transcription.
            _transcription = String.Empty;
            _computerAnswers = new Collection<ComputerAnswer>();
        }
    }
}
