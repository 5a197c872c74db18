/*
 * One piece of a conjugated form, holding its text, its ConjugationTextType and a flag saying
 * whether a space follows it.
 */
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// One element of a conjugated form: its text, its kind, and whether a space follows it.
    /// </summary>
    [DataContract]
    public class ConjugationElement
    {
        private string _text;
        /// <summary>
        /// The constructor never sets this flag, so it starts false.
        /// </summary>
        private bool _isSpaceAfter;
        private ConjugationTextType _textType;

        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DataMember]
        public bool IsSpaceAfter
        {
            get { return _isSpaceAfter; }
            set { _isSpaceAfter = value; }
        }

        [DataMember]
        public ConjugationTextType TextType
        {
            get { return _textType; }
            set { _textType = value; }
        }

        public ConjugationElement()
        {
            _text = string.Empty;
            // ConjugationTextType.Undefined marks a piece whose kind has not been set yet; Text
            // starts as an empty string rather than null.
            _textType = ConjugationTextType.Undefined;
        }
    }
}
