using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIMapPlacement exercise.
    /// </summary>
    [Serializable]
    public class AIMapPlacement : AIBase
    {
        // Fields
        private Medium _map;
        private int _instructionNumber;
        private Collection<PositionText> _itemPositions;

        /// <summary>
        /// Map image.
        /// </summary>
        public Medium Map
        {
            get { return _map; }
            set { _map = value; }
        }

        /// <summary>
        /// Instruction number.
        /// </summary>
        public int InstructionNumber
        {
            get { return _instructionNumber; }
            set { _instructionNumber = value; }
        }

        /// <summary>
        /// Items to place.
        /// </summary>
        public Collection<PositionText> ItemPositions
        {
            get { return _itemPositions; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIMapPlacement()
            : base()
        {
            _itemPositions = new Collection<PositionText>();
        }
    }
}
#endregion
