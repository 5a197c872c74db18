using System;
using System.Collections;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Sentence of the content: a text and its slices, grouped by slice type.
    /// </summary>
    [Serializable]
    public class Sentence
    {
        // Fields
        private string _text;
        private Hashtable _slices;
        private Hashtable _translations;
        private Medium _medium;
        private string _curvesData;

        /// <summary>
        /// Text of the sentence.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// SliceCollection per SliceType.
        /// </summary>
        public Hashtable Slices
        {
            get { return _slices; }
        }

        /// <summary>
        /// TranslationCollection per language.
        /// </summary>
        public Hashtable Translations
        {
            get { return _translations; }
        }

        /// <summary>
        /// Medium (sound) of the sentence.
        /// </summary>
        public Medium Medium
        {
            get { return _medium; }
            set { _medium = value; }
        }

        /// <summary>
        /// Curves of the sound of the sentence.
        /// </summary>
        public string CurvesData
        {
            get { return _curvesData; }
            set { _curvesData = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Sentence()
        {
            _text = string.Empty;
            _slices = new Hashtable();
            _translations = new Hashtable();
            _medium = new Medium();
        }

        /// <summary>
        /// Allow to add a slice to the collection of its type.
        /// </summary>
        /// <param name="slice">The slice.</param>
        /// <param name="sliceType">Type of the slice.</param>
        public void AddSlice(Slice slice, SliceType sliceType)
        {
            // The collection of a type is created by its first slice.
            if (!_slices.ContainsKey(sliceType))
            {
                _slices.Add(sliceType, new SliceCollection());
            }
            ((SliceCollection)_slices[sliceType]).Slices.Add(slice);
        }
    }
}
#endregion
