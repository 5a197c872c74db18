/*
 * A role-playing activity for video support that adds one serialized watch-film instruction to the
 * members of ActivityRolePlaying.
 */
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport
{
    /// <summary>
    /// TMM Activity RolePlayingVideoSupport. <br/>Contents:<br/>-an instruction to watch the film<br/>
    /// </summary>
    [DataContract]
    public class ActivityRolePlayingVideoSupport  : ActivityRolePlaying
    {

        private Instruction _instructionWatchFilm;
        [DataMember]
        public Instruction InstructionWatchFilm
        {
            get { return _instructionWatchFilm; }
            set { _instructionWatchFilm = value; }
        }

        /// <summary>
        /// The ActivityRolePlaying constructor creates the base members first; this constructor
        /// adds only the instruction.
        /// </summary>
        public ActivityRolePlayingVideoSupport()
        {
            _instructionWatchFilm = new Instruction();
        }
    }
}
