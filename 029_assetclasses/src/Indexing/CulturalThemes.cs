using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Cultural themes.
    /// </summary>
    [Serializable]
    public class CulturalThemes
    {
        // Fields
        private Hashtable _themes;

        /// <summary>
        /// Theme per id.
        /// </summary>
        public Hashtable Themes
        {
            get { return _themes; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CulturalThemes()
        {
            _themes = new Hashtable();
        }
    }
}
#endregion
