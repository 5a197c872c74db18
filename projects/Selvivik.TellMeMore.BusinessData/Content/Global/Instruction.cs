/*
 * Holds the four texts of an instruction: a short synthetic text, a detailed text, and a tip title
 * with its tip text. All four start as empty strings, so a new instance yields empty text rather
 * than null.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Instruction
    {
        private string _syntheticText;

        private string _detailedText;

        /// <summary>
        /// TipTitle and TipText are separate members, and nothing here requires one of them to be
        /// set when the other is.
        /// </summary>
        private string _tipTitle;

        private string _tipText;

        [DataMember]
        public string SyntheticText
        {
            get { return _syntheticText; }
            set { _syntheticText = value; }
        }

        [DataMember]
        public string DetailedText
        {
            get { return _detailedText; }
            set { _detailedText = value; }
        }

        [DataMember]
        public string TipTitle
        {
            get { return _tipTitle; }
            set { _tipTitle = value; }
        }

        [DataMember]
        public string TipText
        {
            get { return _tipText; }
            set { _tipText = value; }
        }

        public Instruction()
        {
            _syntheticText = string.Empty;
            _detailedText = string.Empty;
            _tipTitle = string.Empty;
            _tipText = string.Empty;
        }
    }
}
