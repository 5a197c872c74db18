using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Slices of one type of a sentence.
    /// </summary>
    [Serializable]
    public class SliceCollection
    {
        // Fields
        private Collection<Slice> _slices;

        /// <summary>
        /// The slices.
        /// </summary>
        public Collection<Slice> Slices
        {
            get { return _slices; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SliceCollection()
        {
            _slices = new Collection<Slice>();
        }
    }
}
#endregion
