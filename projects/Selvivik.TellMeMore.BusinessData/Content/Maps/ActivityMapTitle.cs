/*
 * Pairs an id with a name sentence for one entry in the SubActivities lists of ActivityMap and
 * ActivityMaps.
 */
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    [DataContract]
    public class ActivityMapTitle
    {
        private SelvivikId _id;
        private Sentence _name;

        /// <summary>
        /// Only the name is created; the id keeps the default value of SelvivikId.
        /// </summary>
        public ActivityMapTitle()
        {
            _name = new Sentence();
        }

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

    }
}
