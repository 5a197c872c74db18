/*
 * Data contract that pairs a workshop type with its item statistics; both properties are
 * DataMembers, so both are serialized.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    /// <summary>
    /// Item counts (total, done, correct) of the learner in one free-mode workshop.
    /// </summary>
    [DataContract]
    public class WorkshopSynthesisTracking
    {
        private WorkshopType _typeOfWorkshop;
        private ActivityItemsStatistics _items;

        [DataMember]
        public WorkshopType TypeOfWorkshop
        {
            get { return _typeOfWorkshop; }
            set { _typeOfWorkshop = value; }
        }

        [DataMember]
        public ActivityItemsStatistics Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Defaults to WorkshopType.Undefined and zeroed statistics. These defaults apply only to
        /// instances built in code, because DataContractSerializer does not run the constructor
        /// when deserializing.
        /// </summary>
        public WorkshopSynthesisTracking()
        {
            _typeOfWorkshop = WorkshopType.Undefined;
            _items = new ActivityItemsStatistics(0, 0, 0);
        }
    }
}
