using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CulturalCards
{
    /// <summary>
    /// The id (activity id of the card) and the title of a cultural card, as listed in a theme.
    /// </summary>
    [DataContract]
    public class CulturalCardTitle
    {
        private SelvivikId _id;
        private Sentence _name;

        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        public Sentence Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public CulturalCardTitle()
        {
            _id = SelvivikId.Empty;
            _name = new Sentence();
        }
    }
}
