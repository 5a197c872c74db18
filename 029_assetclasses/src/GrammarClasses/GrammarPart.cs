using System;
using System.Collections;
using System.Collections.ObjectModel;

#region Selvivik.EditorialContent.Exploitation.GrammarClasses
namespace Selvivik.EditorialContent.Exploitation.GrammarClasses
{
    /// <summary>
    /// GrammarPart class.
    /// </summary>
    [Serializable]
    public class GrammarPart
    {
        // Fields
        private Hashtable _media;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GrammarPart()
        {
            // Maps a language tag to a collection of GrammarPartMedium.
            _media = new Hashtable();
        }

        /// <summary>
        /// Gets the collection of media per language.
        /// </summary>
        public Hashtable Media
        {
            // Getter only, but callers can change the table.
            get { return _media; }
        }

        /// <summary>
        /// Allow to add collection of GrammarPartMedium per language.
        /// </summary>
        /// <param name="language">The language tag (ISO 639-2/T).</param>
        /// <param name="mediaIds">Collection of GrammarPartMedium.</param>
        public void AddMedia(string language, Collection<GrammarPartMedium> mediaIds)
        {
            // The first media set per language wins and later ones are dropped. The collection is
            // stored by reference.
            if (_media.ContainsKey(language))
            {
                return; // id already added
            }
            _media.Add(language, mediaIds);
        }

        /// <summary>
        /// Allow to clear the media collection.
        /// </summary>
        public void ClearMedia()
        {
            // Removes all languages and keeps the collection object.
            _media.Clear();
        }
    }
}
#endregion
