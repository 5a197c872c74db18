using System;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Medium of the content.
    /// </summary>
    [Serializable]
    public class Medium
    {
        // Fields
        private int _id;
        private MediumType _typeOfMedium;

        /// <summary>
        /// Id of the medium.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Type of the medium.
        /// </summary>
        public MediumType TypeOfMedium
        {
            get { return _typeOfMedium; }
            set { _typeOfMedium = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Medium()
        {
        }
    }
}
#endregion
