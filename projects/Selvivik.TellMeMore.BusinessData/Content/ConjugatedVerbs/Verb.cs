/*
 * Serializable data pairing a verb id with its text through two data members.
 */
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// A verb of the conjugation list: its id and its infinitive.
    /// </summary>
    [DataContract]
    public class Verb
    {
        private SelvivikId _id;
        private string _text;

        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Starts as SelvivikId.Empty with empty text, so neither property is null until a caller
        /// assigns one.
        /// </summary>
        public Verb()
        {
            _id = SelvivikId.Empty;
            _text = string.Empty;
        }
    }
}
