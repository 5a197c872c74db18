using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Dialogue
{
    /// <summary>
    /// <para>The subactivity Dialogue</para>
    /// </summary>
    [DataContract]
    public class SubActivityDialogue : SubActivity
    {
        /// <summary>
        /// Instruction
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Image aimed at illustrating the sub activity
        /// </summary>
        private Medium _image;

        /// <summary>
        /// Video
        /// </summary>
        private Medium _video;

        /// <summary>
        /// Opening message
        /// </summary>
        private Sentence _computerQuestion;

        /// <summary>
        /// Array of possible answers
        /// </summary>
        private Collection<DialogueAnswer> _answers;

        /// <summary>
        /// private string Locutions separator when there is more than one locution for one answer.
        /// </summary> 
        private string _locutionsSeparator;

        /// <summary>
        /// private string LocalizedLocutionsSeparator. This separator must be appended before the locutions of the first answer.
        /// </summary>
        private string _localizedLocutionsSeparator;

        /// <summary>
        /// Instruction
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            // All of these members are serialized; this is the data a dialogue step exchanges
            // between services.
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Image aimed at illustrating the sub activity
        /// </summary>
        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Video
        /// </summary>
        [DataMember]
        public Medium Video
        {
            // The video is never set in the constructor, so it is null unless a value is assigned
            // or deserialized, while Image starts as an empty Medium.
            get { return _video; }
            set { _video = value; }
        }

        /// <summary>
        /// Opening message
        /// </summary>
        [DataMember]
        public Sentence ComputerQuestion
        {
            get { return _computerQuestion; }
            set { _computerQuestion = value; }
        }

        /// <summary>
        /// Array of possible answers
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<DialogueAnswer> Answers
        {
            // DialogueAnswer.NextQuestionIndex and
            // SubActivityDialogueComprehension.CorrectAnswerIndexes refer to positions in
            // collections like this one, so reordering entries changes their meaning.
            get { return _answers; }
            set { _answers = value; }
        }

        /// <summary>
        ///  Private string LocutionsSeparator, this separator must be appended before the second locution of an answer.
        /// </summary>
        [DataMember]
        public string LocutionsSeparator
        {
            // The separator goes before the second and each later locution of one answer; it is
            // null until set.
            get { return _locutionsSeparator; }
            set { _locutionsSeparator = value; }
        }

        /// <summary>
        ///  Private string LocalizedLocutionsSeparator. This separator must be appended before the locutions of the first answer.
        /// </summary>
        [DataMember]
        public string LocalizedLocutionsSeparator
        {
            // This separator goes before the locutions of the first answer only; it is null until
            // set.
            get { return _localizedLocutionsSeparator; }
            set { _localizedLocutionsSeparator = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SubActivityDialogue()
            : base()
        {
            _instruction = new Instruction();
            _image = new Medium();
            _computerQuestion = new Sentence();
            // The separators are not initialised here and stay null on a new instance.
            _answers = new Collection<DialogueAnswer>();
        }
    }
}
