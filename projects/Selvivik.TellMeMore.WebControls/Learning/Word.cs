/*
 * Stores the values that describe one word: its line, column and length, its index, text
 * orientation and the sentence it belongs to, plus an audio value, a word number and a translation
 * that are set separately. It has no logic, so callers must fill it in and keep the values
 * consistent.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning.Common;
using Sentence = Selvivik.TellMeMore.WebControls.Learning.Common.Sentence;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Because the class is Serializable, its field types, including TextOrientation and Sentence,
    /// must also be serializable for a serializer that needs that attribute to store a Word.
    /// </summary>
    [Serializable]
    public class Word
    {
        private string _audioDiffusionWord;
        private int _wordNumber;
        private int _index;
        private int _column;
        private int _length;
        private int _line;
        private TextOrientation _orientationOfText;
        private Sentence _wordInformation;

        /// <summary>
        /// Every field keeps its default: null for the strings and the Sentence, zero for the
        /// numbers and the orientation.
        /// </summary>
        public Word()
        {
        }
        
        /// <summary>
        /// Sets six of the nine values; AudioDiffusionWord, WordNumber and TranslationWord stay
        /// null or zero until they are set through their properties.
        /// </summary>
        public Word(int column, int length, int line, int index, 
            TextOrientation orientationOfText, Sentence wordInformation)
        {
            _column = column;
            _length = length;
            _line = line;
            _orientationOfText = orientationOfText;
            _wordInformation = wordInformation;
            _index = index;
        }

        public string AudioDiffusionWord
        {
            get { return _audioDiffusionWord; }
            set { _audioDiffusionWord = value; }
        }

        public int WordNumber
        {
            get { return _wordNumber; }
            set { _wordNumber = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public int Line
        {
            get { return _line; }
            set { _line = value; }
        }

        public TextOrientation OrientationOfText
        {
            get { return _orientationOfText; }
            set { _orientationOfText = value; }
        }

        public Sentence WordInformation
        {
            get { return _wordInformation; }
            set { _wordInformation = value; }
        }

        public string TranslationWord { get; set; }


    }
}
