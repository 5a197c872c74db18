/*
 * Holds the item counts of an activity (done, correct and, when known, total), serialized through
 * DataMember on the private fields because the properties are read-only. The two-argument
 * constructor stores -1 as the marker for no total, and the Total getter throws
 * InvalidOperationException whenever it finds that marker.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    [DataContract]
    public class ActivityItemsStatistics
    {
        [DataMember]
        private int _total;
        [DataMember]
        private int _done;
        [DataMember]
        private int _correct;

        public int Total
        {
            get
            {
                if (_total == -1)
                {
                    throw new InvalidOperationException("This instance has been built with no total items.");
                }
                return _total;
            }
        }

        public int Done
        {
            get { return _done; }
        }

        public int Correct
        {
            get { return _correct; }
        }

        /// <summary>
        /// The chained constructor sets the -1 marker first, and it is then overwritten here, so
        /// passing -1 as itemsTotal also makes Total throw.
        /// </summary>
        public ActivityItemsStatistics(int itemsTotal, int itemsDone, int itemsCorrect)
            : this(itemsDone, itemsCorrect)
        {
            _total = itemsTotal;
        }

        public ActivityItemsStatistics(int itemsDone, int itemsCorrect)
        {
            _total = -1;
            _done = itemsDone;
            _correct = itemsCorrect;
        }
    }
}
