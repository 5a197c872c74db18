using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Zone of a sentence holding values (such as times).
    /// </summary>
    [Serializable]
    public class Zone : Slice
    {
        // Fields
        private Collection<int> _values;

        /// <summary>
        /// Values of the zone.
        /// </summary>
        public Collection<int> Values
        {
            get { return _values; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Zone()
            : base()
        {
            _values = new Collection<int>();
        }
    }
}
#endregion
