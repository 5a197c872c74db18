using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.MixedWords
{
    /// <summary>
    /// TMM Activity MixedWords type Activity
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - instructions to complete the mixed words
    /// </remarks>
    [DataContract]
    public class ActivityMixedWords : Activity
    {
        /// <summary>
        /// The MixedWords variants (Text and AudioDiffusion) inherit this single instruction.
        /// </summary>
        private Instruction _instruction;
        /// <summary>
        /// Gets & sets the instruction of the activity to complete the mixed words exercice
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }
        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public ActivityMixedWords()
        {
            // The instruction is never null on a freshly built instance.
            _instruction = new Instruction();
        }
    }
}
