/*
 * Marks a span of text by begin and end indexes and records which HighlightingType applies to that
 * span.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    using Selvivik.Types;

    [DataContract]
    public class Highlighting
    {
        /// <summary>
        /// Both indexes start at 0, and nothing here relates one to the other.
        /// </summary>
        private int _beginIndex;

        private int _endIndex;

        private HighlightingType _typeOfHighlighting;

        [DataMember]
        public int BeginIndex
        {
            get { return _beginIndex; }
            set { _beginIndex = value; }
        }

        [DataMember]
        public int EndIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }

        [DataMember]
        public HighlightingType TypeOfHighlighting
        {
            get { return _typeOfHighlighting; }
            set { _typeOfHighlighting = value; }
        }

        public Highlighting()
        {
            // Set explicitly to Undefined, so a highlight whose type was never assigned can be
            // told apart from the others.
            _typeOfHighlighting = HighlightingType.Undefined;
        }
    }
}
