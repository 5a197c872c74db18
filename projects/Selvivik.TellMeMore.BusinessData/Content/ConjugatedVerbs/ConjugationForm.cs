using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// One form of a conjugation line, made of elements (pronoun, auxiliary, flexed form...).
    /// </summary>
    [DataContract]
    public class ConjugationForm
    {
        private Collection<ConjugationElement> _elements;

        [DataMember]
        public Collection<ConjugationElement> Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }

        public ConjugationForm()
        {
            _elements = new Collection<ConjugationElement>();
        }
    }
}
