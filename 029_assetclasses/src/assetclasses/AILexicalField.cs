using System;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// AILexicalField exercise.
    /// </summary>
    [Serializable]
    public class AILexicalField : AIBase
    {
        // Fields
        private Collection<LexicalFieldItem> _families;
        /// <summary>
        /// Families and outsiders share the LexicalFieldItem type and are kept in separate lists.
        /// </summary>
        private Collection<LexicalFieldItem> _outsiders;

        /// <summary>
        /// Collection of families.
        /// </summary>
        public Collection<LexicalFieldItem> Families
        {
            get { return _families; }
        }

        /// <summary>
        /// Collection of outsiders.
        /// </summary>
        public Collection<LexicalFieldItem> Outsiders
        {
            get { return _outsiders; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AILexicalField()
            : base()
        {
            // Both lists start empty. No constructor accepts them, so they are never null.
            _families = new Collection<LexicalFieldItem>();
            _outsiders = new Collection<LexicalFieldItem>();
        }

        /// <summary>
        /// Allow to add a family to the collection of families.
        /// </summary>
        /// <param name="family">New family.</param>
        public void AddFamily(LexicalFieldItem family)
        {
            _families.Add(family);
        }

        /// <summary>
        /// Allow to clear the collection of families.
        /// </summary>
        public void ClearFamilies()
        {
            _families.Clear();
        }

        /// <summary>
        /// Allow to add an outsider to the collection of outsiders.
        /// </summary>
        /// <param name="family">New outsider.</param>
        public void AddOutsider(LexicalFieldItem family)
        {
            // Outsiders are added with the same type as families.
            _outsiders.Add(family);
        }

        /// <summary>
        /// Allow to clear the collection of outsiders.
        /// </summary>
        public void ClearOutsiders()
        {
            _outsiders.Clear();
        }
    }
}
#endregion
