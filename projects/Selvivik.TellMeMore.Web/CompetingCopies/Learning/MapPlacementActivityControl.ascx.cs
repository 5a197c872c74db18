using System;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Drag and drop activity.
    /// </summary>
    public partial class MapPlacementActivityControl : BaseActivityControl
    {
        #region ╠═════════════════════╣ Properties ├─────────────────────────────────

        /// <summary>
        /// Gets the type of the control.
        /// </summary>
        /// <value>The type of the control.</value>
        public override System.Type ControlType
        {
            // The activity builds its sub-activity from this type.
            get { return typeof(MapPlacementSubActivityControl); }
        }

        /// <summary>
        /// Gets the number of sub-activities displayed for each session.
        /// </summary>
        /// <value>The number of sub-activities displayed for each session.</value>
        public override int SubActivityPerSessionCount
        {
            // Only one map is shown per session.
            get { return 1; }
        }

        #endregion
    }
}
