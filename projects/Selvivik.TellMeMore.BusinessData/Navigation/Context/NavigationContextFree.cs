using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Context of navigation in Free mode
    /// </summary>
    [Serializable]
    public class NavigationContextFree : NavigationContext
    {
        #region Fields

        /// <summary>
        /// Marks this context as free-mode navigation, where a workshop type and a list of activity
        /// instances replace the guided path ids.
        /// </summary>
        private WorkshopType _typeOfWorkshop;
        /// <summary>
        /// Starts as an empty collection, but the public setter can replace it with null, so
        /// readers should not assume it is present.
        /// </summary>
        private Collection<SelvivikId> _activityInstanceIds;

        /// <summary>
        /// Defaults to false; it is set only by callers when the instance list has been used up.
        /// </summary>
        private bool _endOfActivityInstances;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the type of the workshop.
        /// </summary>
        /// <value>The type of the workshop.</value>
        public WorkshopType TypeOfWorkshop
        {
            get { return _typeOfWorkshop; }
            set { _typeOfWorkshop = value; }
        }

        /// <summary>
        /// Gets or sets the activity instance ids.
        /// </summary>
        /// <value>The activity instance ids.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SelvivikId> ActivityInstanceIds
        {
            get { return _activityInstanceIds; }
            set { _activityInstanceIds = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the end of activities has been reached.
        /// </summary>
        /// <value><c>true</c> if [end of activity instances]; otherwise, <c>false</c>.</value>
        public bool EndOfActivityInstances
        {
            get { return _endOfActivityInstances; }
            set { _endOfActivityInstances = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationContextFree"/> class.
        /// </summary>
        public NavigationContextFree()
        {
            // The base constructor has already set Mode to Guided, so this line must stay to mark
            // the context as Free.
            Mode = NavigationMode.Free;
            // Undefined until a workshop is chosen.
            _typeOfWorkshop = WorkshopType.Undefined;
            _activityInstanceIds = new Collection<SelvivikId>();
        }

        #endregion Constructor

        #region Overridden CLR methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Adds "; eoai" only when the end flag is true, for example "{DI=..; M=Free; ..;
            // WS=Undefined; eoai}".
            return ("{" + base.ToString() + "; WS=" + _typeOfWorkshop
                + (_endOfActivityInstances ? "; eoai" : "") + "}");
        }

        #endregion Overridden CLR methods
    }
}
