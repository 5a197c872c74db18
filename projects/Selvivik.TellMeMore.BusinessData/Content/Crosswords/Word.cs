using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Crosswords
{
    /// <summary>
    /// A word placed in a letter grid: its first cell (Line, Column), its length, its direction and
    /// the sentence that holds its text, sound and translations.
    /// </summary>
    [DataContract]
    public class Word
    {
        private int _column;

        private int _line;

        private int _length;

        private TextOrientation _orientationOfText;

        private Sentence _wordInformation;

        [DataMember]
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        [DataMember]
        public int Line
        {
            get { return _line; }
            set { _line = value; }
        }

        [DataMember]
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        [DataMember]
        public TextOrientation OrientationOfText
        {
            get { return _orientationOfText; }
            set { _orientationOfText = value; }
        }

        [DataMember]
        public Sentence WordInformation
        {
            get { return _wordInformation; }
            set { _wordInformation = value; }
        }

        /// <summary>
        /// The word information starts as an empty Sentence, not null.
        /// </summary>
        public Word()
        {
            _wordInformation = new Sentence();
        }
    }
}
