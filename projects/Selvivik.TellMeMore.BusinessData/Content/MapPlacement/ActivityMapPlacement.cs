using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.MapPlacement
{
    /// <summary>
    /// TMM Activity MapPlacement type Activity
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - instructions to complete the Map placement
    /// </remarks>
    [DataContract]
    public class ActivityMapPlacement: Activity
    {
        private Instruction _instruction;
        /// <summary>
        /// Gets & sets the instruction of the activity to complete the Map placement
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
        public ActivityMapPlacement()
        {
            // A new instance always starts with a non-null Instruction. DataContractSerializer
            // does not run this constructor when it deserializes, so a received instance keeps
            // whatever the payload holds.
            _instruction = new Instruction();
        }
    }
}
