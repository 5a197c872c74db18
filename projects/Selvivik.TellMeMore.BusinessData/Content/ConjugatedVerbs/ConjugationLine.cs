/*
 * One line of a conjugation, holding the alternative ConjugationForm entries for it. Forms starts
 * empty only when this constructor runs; an object rebuilt by DataContractSerializer may leave it
 * null.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// One person of a conjugation, with its alternative forms.
    /// </summary>
    [DataContract]
    public class ConjugationLine
    {
        private Collection<ConjugationForm> _forms;

        [DataMember]
        public Collection<ConjugationForm> Forms
        {
            get { return _forms; }
            set { _forms = value; }
        }

        public ConjugationLine()
        {
            _forms = new Collection<ConjugationForm>();
        }
    }
}
