using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Maps of the library.
    /// </summary>
    [Serializable]
    public class Maps
    {
        // Fields
        private Collection<Map> _mapList;

        /// <summary>
        /// Maps.
        /// </summary>
        public Collection<Map> MapList
        {
            get { return _mapList; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Maps()
        {
            _mapList = new Collection<Map>();
        }
    }
}
#endregion
