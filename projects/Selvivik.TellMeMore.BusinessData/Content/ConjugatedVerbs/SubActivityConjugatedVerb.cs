using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// The subactivity of a conjugated verbs activity: one verb and its conjugation.
    /// </summary>
    [DataContract]
    public class SubActivityConjugatedVerb : SubActivity
    {
        private ConjugatedVerb _conjugatedVerb;

        [DataMember]
        public ConjugatedVerb ConjugatedVerb
        {
            get { return _conjugatedVerb; }
            set { _conjugatedVerb = value; }
        }

        public SubActivityConjugatedVerb()
        {
            _conjugatedVerb = new ConjugatedVerb();
        }
    }
}
