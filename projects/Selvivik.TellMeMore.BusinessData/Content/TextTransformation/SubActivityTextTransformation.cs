/*
 * A text-transformation sub-activity holding a serialized list of TextTransformationSentence items
 * and one instruction, both created by the constructor.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.TextTransformation
{
    [DataContract]
    public class SubActivityTextTransformation : SubActivity
    {
        private Collection<TextTransformationSentence> _textTransformationSentences;
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TextTransformationSentence> TextTransformationSentences
        {
            get { return _textTransformationSentences; }
            set { _textTransformationSentences = value; }
        }

        /// <summary>
        /// Unlike in the key vocabulary and map activities, this instruction belongs to the
        /// sub-activity, not the activity.
        /// </summary>
        private Instruction _instruction;
        /// <summary>
        /// Defines the instruction sentence
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        public SubActivityTextTransformation()
        {
            _instruction = new Instruction();
            // Goes through the property setter rather than the field; since the setter only stores
            // the value, the effect is the same as assigning the field.
            TextTransformationSentences = new Collection<TextTransformationSentence>();
        }
    }
}
