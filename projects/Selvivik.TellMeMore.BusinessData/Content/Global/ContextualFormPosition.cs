/*
 * Marks a span between two integer indexes and ties it to a form by a SelvivikId; the text that
 * the indexes point into is not part of this object.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    using Selvivik.Types;

    [DataContract]
    public class ContextualFormPosition
    {
        
        private int _beginIndex;

        private int _endIndex;

        private SelvivikId _formId;

        /// <summary>
        /// No check relates BeginIndex to EndIndex, so any pair, such as 5 and 2, is accepted as it
        /// is.
        /// </summary>
        [DataMember]
        public int BeginIndex
        {
            get {return _beginIndex;}
            set {_beginIndex = value;}
        }
        
        [DataMember]
        public int EndIndex
        {
            get {return _endIndex;}
            set {_endIndex = value;}
        }
        
        [DataMember]
        public SelvivikId FormId
        {
            get {return _formId;}
            set {_formId = value;}
        }

        /// <summary>
        /// Both indexes default to 0. FormId starts as SelvivikId.Empty until a form is linked.
        /// </summary>
        public ContextualFormPosition()
        {
            _formId = SelvivikId.Empty;
        }
    }
}
