using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Context of navigation (class mutualization)
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{_mode} context: {_disciplineId} {_activityType} {_activityId}")]
    public class NavigationContext
    {
        #region Fields

        /// <summary>
        /// Fields shared by every navigation mode; each subclass adds only the state of its own
        /// mode.
        /// </summary>
        private SelvivikId _disciplineId;
        private NavigationMode _mode;
        private SelvivikId _activityId;
        private ActivityType _activityType;
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it.
        /// </summary>
        private ActivityParameters _activityParameters;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the discipline id.
        /// </summary>
        /// <value>The discipline id.</value>
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public NavigationMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Gets or sets the activity id.
        /// </summary>
        /// <value>The activity id.</value>
        public SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Gets or sets the type of the activity.
        /// </summary>
        /// <value>The type of the activity.</value>
        public ActivityType ActivityType
        {
            get { return _activityType; }
            set { _activityType = value; }
        }

        /// <summary>
        /// Gets or sets the additional activity parameters for the requested activity
        /// </summary>
        /// <value>The activity parameters.</value>
        public ActivityParameters ActivityParameters
        {
            get { return _activityParameters; }
            set { _activityParameters = value; }
        }

        #endregion Properties

        #region Constructor 

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationContext"/> class.
        /// </summary>
        protected NavigationContext()
        {
            _disciplineId = SelvivikId.Empty;
            // Guided is only a placeholder. Each subclass constructor runs after this one and sets
            // its own Mode.
            _mode = NavigationMode.Guided;
            _activityId = SelvivikId.Empty;
            // Empty ids and ActivityType.Undefined mean no activity has been chosen yet.
            _activityType = ActivityType.Undefined;
        }

        #endregion Constructor

        #region Overriden CLR methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Gives for example "DI=x; M=Guided; T=None; AI=y". Subclasses wrap this text in
            // braces and append their own fields, so changing it changes every subclass string
            // too.
            return ("DI=" + _disciplineId + "; M=" + _mode + "; T=" + _activityType + "; AI=" + _activityId);
        }

        #endregion Overriden CLR methods
    }
}
