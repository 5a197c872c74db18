using System;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Text placed on a map.
    /// </summary>
    [Serializable]
    public class PositionText
    {
        // Fields
        private double _posX;
        private double _posY;
        private Sentence _text;

        /// <summary>
        /// Horizontal position, in percent.
        /// </summary>
        public double PosX
        {
            get { return _posX; }
            set { _posX = value; }
        }

        /// <summary>
        /// Vertical position, in percent.
        /// </summary>
        public double PosY
        {
            get { return _posY; }
            set { _posY = value; }
        }

        /// <summary>
        /// The text.
        /// </summary>
        public Sentence Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PositionText()
        {
        }
    }
}
#endregion
