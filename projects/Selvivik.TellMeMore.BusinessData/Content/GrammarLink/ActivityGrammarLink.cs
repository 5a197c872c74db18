/*
 * Grammar-link activity that adds one Instruction to the Activity base; the constructor creates
 * it, so its four texts start as empty strings.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.GrammarLink
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    [DataContract]
    public class ActivityGrammarLink : Activity
    {
        private Instruction _instruction;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        public ActivityGrammarLink()
        {
            _instruction = new Instruction();
        }
    }
}
