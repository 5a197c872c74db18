using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIFreeDialog exercise.
    /// </summary>
    [Serializable]
    public class AIFreeDialog : AIBase
    {
        // Fields
        private FreeDialogueContext _context;
        private Character _userCharacter;
        private Collection<Character> _robotCharacters;
        private Collection<FreeDialogueObjective> _objectives;

        /// <summary>
        /// Context.
        /// </summary>
        public FreeDialogueContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Character of the user.
        /// </summary>
        public Character UserCharacter
        {
            get { return _userCharacter; }
            set { _userCharacter = value; }
        }

        /// <summary>
        /// Robot characters.
        /// </summary>
        public Collection<Character> RobotCharacters
        {
            get { return _robotCharacters; }
        }

        /// <summary>
        /// Objectives.
        /// </summary>
        public Collection<FreeDialogueObjective> Objectives
        {
            get { return _objectives; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIFreeDialog()
            : base()
        {
            _robotCharacters = new Collection<Character>();
            _objectives = new Collection<FreeDialogueObjective>();
        }
    }
}
#endregion
