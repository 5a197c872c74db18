/*
 * Base map layer holding only a serialized name sentence, which the constructor creates; IconLayer
 * and SliceLayer add their own content.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    [DataContract]
    public class Layer
    {

        private Sentence _name;
        [DataMember]
        public Sentence Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public Layer()
        {
            _name = new Sentence();
        }
    }
}
