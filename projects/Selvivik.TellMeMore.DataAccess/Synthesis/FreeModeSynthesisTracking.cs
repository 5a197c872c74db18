using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    /// <summary>
    /// Free mode tracking of one learner, as read by DaFreeSynthesis: the elapsed time and the item
    /// counts of each workshop type.
    /// </summary>
    public class FreeModeSynthesisTracking
    {
        /// <summary>
        /// Time spent in free mode, in the unit stored by the tracking tables.
        /// </summary>
        public long ElapsedTime { get; set; }

        /// <summary>
        /// One entry per workshop type worked on.
        /// </summary>
        public Collection<WorkshopSynthesisTracking> WorkshopSynthesisTrackings { get; set; }

        public FreeModeSynthesisTracking()
        {
            WorkshopSynthesisTrackings = new Collection<WorkshopSynthesisTracking>();
        }
    }
}
