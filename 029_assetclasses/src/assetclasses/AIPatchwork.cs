using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AIPatchwork exercise.
    /// </summary>
    [Serializable]
    public class AIPatchwork : AIBase
    {
        // Fields
        private Collection<MediumText> _media;

        /// <summary>
        /// Media.
        /// </summary>
        public Collection<MediumText> Media
        {
            get { return _media; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AIPatchwork()
            : base()
        {
            _media = new Collection<MediumText>();
        }
    }
}
#endregion
