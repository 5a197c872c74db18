using System;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Types
{
    /// <summary>
    /// BoPeriodListFeature
    /// Create, read, delete or update a list of Period.
    /// </summary>
    /// <typeparam name="TBusinessData">Type of business data whose Period are referring to.</typeparam>
    public abstract class BoPeriodListFeature<TBusinessData> : BoDeletableListFeature<TBusinessData, Period>
        where TBusinessData : BusinessDataWithId
    {
        #region Constructors

        protected BoPeriodListFeature(SelvivikId businessDataId)
            : base(businessDataId)
        { }

        protected BoPeriodListFeature(TBusinessData businessData)
            : base(businessData)
        { }

        #endregion Constructors

        #region Non Public Methods

        /// <summary>
        /// Method GetTotalDuration : get the total duration of periods inside the list of data.
        /// </summary>
        /// <returns>Returns a TimeSpan</returns>
        private TimeSpan GetTotalDuration()
        {
            // Durations add up as end minus start, so an empty list gives zero and a period ending
            // before it starts subtracts from the total.
            var totalTime = new TimeSpan(0);
            // ListOfData comes from the base list feature and must already be loaded before this
            // sum is taken.
            foreach (var period in ListOfData)
                totalTime += period.EndDate - period.StartDate;
            return totalTime;
        }

        #endregion Non Public Methods
    }
}
