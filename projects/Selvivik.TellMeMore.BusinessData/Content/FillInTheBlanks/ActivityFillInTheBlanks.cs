using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks
{
    /// <summary>
    /// Stores a activity to be displayed
    /// </summary>
    [DataContract]
    public class ActivityFillInTheBlanks : Activity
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
            // This instruction applies to the whole activity; each subactivity carries its own
            // parts and holes.
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Constructor for FillInTheBlanks activity
        /// </summary>
        public ActivityFillInTheBlanks() : base()
        {
            // The instruction defaults to empty for new instances; deserialization does not run
            // this.
            _instruction = new Instruction();
        }
    }
}
