/*
 * Grammar activity data for data-contract serialization: an Activity that also carries an
 * Instruction, which is sent as a data member.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation
{
    /// <summary>
    /// Base of the grammar activities: an activity with an instruction.
    /// </summary>
    [DataContract]
    public class ActivityGrammar : Activity
    {
        private Instruction _instruction;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        public ActivityGrammar()
            : base()
        {
            // The instruction starts non-null only for instances built in code, because
            // deserialization does not run this constructor.
            _instruction = new Instruction();
        }
    }
}
