using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WrittenExpression
{
    /// <summary>
    /// <para>Stores an activity to be displayed</para>
    /// </summary>
    [DataContract]
    public class ActivityWrittenExpression : Activity
    {
        /// <summary>
        /// Activity instruction
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Activity instruction
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            // The instruction is shared by every subactivity of this written activity, including
            // dictation subclasses.
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Constructor for WrittenExpression activity
        /// </summary>
        public ActivityWrittenExpression() : base()
        {
            // The default instruction exists only for instances built in code; deserialized ones
            // take whatever the payload holds.
            _instruction = new Instruction();
        }
    }
}
