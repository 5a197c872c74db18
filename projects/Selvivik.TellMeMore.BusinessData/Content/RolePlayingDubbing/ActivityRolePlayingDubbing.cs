/*
 * A role-playing activity for dubbing that adds two serialized instructions and a link to a
 * reference video to what ActivityRolePlaying holds.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing
{
    /// <summary>
    /// TMM Activity RolePlayingDubbing.<br/>Contains:<br/>-2 instructions<br/>-a link to the reference video<br/>
    /// </summary>
    [DataContract]
    public class ActivityRolePlayingDubbing : ActivityRolePlaying
    {
        private Instruction _instructionDubVideo;
        [DataMember]
        public Instruction InstructionDubVideo
        {
            get { return _instructionDubVideo; }
            set { _instructionDubVideo = value; }
        }

        private Instruction _instructionWatchDubbedVideo;
        [DataMember]
        public Instruction InstructionWatchDubbedVideo
        {
            get { return _instructionWatchDubbedVideo; }
            set { _instructionWatchDubbedVideo = value; }
        }

        /// <summary>
        /// The setter takes any Link, including null, and replaces the one made by the constructor.
        /// </summary>
        private Link _linkToReferenceVideo;
        [DataMember]
        public Link LinkToReferenceVideo
        {
            get { return _linkToReferenceVideo; }
            set { _linkToReferenceVideo = value; }
        }

        /// <summary>
        /// constructor of info class, initialize all members
        /// </summary>
        public ActivityRolePlayingDubbing()
        {
            // The base constructor has already created the title, video, image, characters and
            // paragraphs. These three lines create only the members added here, so none of them is
            // null after construction.
            _instructionDubVideo = new Instruction();
            _instructionWatchDubbedVideo = new Instruction();
            _linkToReferenceVideo = new Link();
        }
    }
}
