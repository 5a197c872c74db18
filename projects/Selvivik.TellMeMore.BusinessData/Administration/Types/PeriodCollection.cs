/*
 * Collection of Period objects marked as a collection data contract, adding only a computed total
 * Duration over its items.
 */
using System;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Administration.Views;

#region Using

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    #region PeriodCollection

    [CollectionDataContract]
    public class PeriodCollection : Collection<Period>
    {
        #region Property accessor

        /// <summary>
        /// Gets the total duration of the periods of the collection
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                // Starts at zero, so an empty collection reports TimeSpan.Zero; each Period's
                // Duration is then added in turn, e.g. 1h30 and 45m give 2h15, and a sum past
                // TimeSpan.MaxValue throws OverflowException.
                TimeSpan count = new TimeSpan(0);

                foreach (Period p in this)
                {
                    count += p.Duration;
                }

                return count;
            }
        }

        #endregion
    }

    #endregion
}
