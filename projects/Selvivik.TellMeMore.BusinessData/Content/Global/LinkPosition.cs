/*
 * Anchors a Link to a span given by begin and end indexes; the constructor creates a default Link
 * whose level and activity type are Undefined and whose id is SelvivikId.Empty.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    using Selvivik.Types;
    
    [DataContract]
    public class LinkPosition
    {

        /// <summary>
        /// Both indexes start at 0 and are not checked against each other.
        /// </summary>
        private int _beginIndex;

        private int _endIndex;

        private Link _link;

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
        public Link Link
        {
            get { return _link; }
            set { _link = value; }
        }

        public LinkPosition()
        {
            _link = new Link();
        }
    }
}
