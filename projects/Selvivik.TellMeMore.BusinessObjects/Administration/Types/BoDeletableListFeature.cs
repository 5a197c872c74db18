using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Types
{
    /// <summary>
    /// This class manages the collection feature of a data, that can be deleted.
    /// </summary>
    public abstract class BoDeletableListFeature<TBusinessData, TListedBusinessData> : 
        BoListFeature<TBusinessData, TListedBusinessData> 
        where TBusinessData : BusinessDataWithId 
        where TListedBusinessData : BusinessDataWithId
    {
        /// <summary>
        /// Constructs a boClass for the given data.
        /// </summary>
        protected abstract BoCrud<TListedBusinessData> ConstructBoCrud(TListedBusinessData businessData);

        // contructors
        protected BoDeletableListFeature()
        {
            
        }

        /// <summary>
        /// The parent data is passed to the base list feature unchanged.
        /// </summary>
        protected BoDeletableListFeature(TBusinessData businessData) : base(businessData)
        {
        }

        protected BoDeletableListFeature(SelvivikId id) : base(id)
        {
            
        }

        // methods

        /// <summary>
        /// Determines whether all list items could be deleted.
        /// </summary>
        /// <returns></returns>
        public bool AllListItemsCanBeDeleted()
        {
            // Items are checked in list order and the first refusal returns false; an empty list
            // returns true.
            foreach (TListedBusinessData listedBusinessData in ListOfData)
            {
                if (!ConstructBoCrud(listedBusinessData).CanBeDeleted())
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Deletes all list items.
        /// </summary>
        public void DeleteListItems()
        {
            foreach (TListedBusinessData listedBusinessData in ListOfData)
            {
                // Each item is deleted through its own business object; a failure stops the loop
                // and leaves the list partly deleted and not cleared.
                ConstructBoCrud(listedBusinessData).Delete();
            }

            // The list is emptied and reset only after every item has been deleted.
            ListOfData.Clear();
            InitListOfData(null);
        }

    }
}
