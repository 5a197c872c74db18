using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;


namespace Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension
{
    /// <summary>
    /// <para>The subactivity Listening comprehension</para>
    /// </summary>
    [DataContract]
    public class SubActivityDialogueComprehension : SubActivityDialogue
    {
        /// <summary>
        /// Integers indicating correct answer index
        /// </summary>
        private Collection<Int32> _correctAnswerIndexes;

        /// <summary>
        /// Integers indicating correct answer index
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Int32> CorrectAnswerIndexes
        {
            // Each entry is a position in the inherited Answers collection. For example, {0, 2}
            // marks the first and third answers as correct. Nothing here checks the range or
            // duplicate entries.
            get { return _correctAnswerIndexes; }
            set { _correctAnswerIndexes = value; }
        }

        /// <summary>
        /// Constructor for continuous dialogue activity
        /// </summary>
        public SubActivityDialogueComprehension()
            : base()
        {
            // A new instance starts with no correct answers; an empty collection is different from
            // null after deserialization.
            _correctAnswerIndexes = new Collection<int>();
        }
    }
}
