/*
 * Wraps one abbreviation string for a grammatical category; the constructor starts it as an empty
 * string so a new instance has no null text.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GrammaticalCategory
    {
        private string _abbreviation;

        [DataMember]
        public string Abbreviation
        {
            get { return _abbreviation; }
            set { _abbreviation = value; }
        }

        public GrammaticalCategory()
        {
            _abbreviation = string.Empty;
        }
    }
}
