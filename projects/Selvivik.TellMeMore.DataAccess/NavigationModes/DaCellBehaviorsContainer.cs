using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes
{
    /// <summary>
    /// Container used as return for the LoadAll function when selecting all behaviors for a given Cell.
    /// </summary>
    public class DaCellBehaviorsContainer
    {
        #region Properties
        /// <summary>
        /// Business Behaviors for a given Cell Id.
        /// </summary>
        public BusinessActivityBehaviorDictionary BusinessBehaviors
        {
            // The live dictionary is returned, so changes the caller makes are visible to the
            // container.
            get { return _business; }
        }

        /// <summary>
        /// Presentation Behaviors for a given Cell Id.
        /// </summary>
        public PresentationActivityBehaviorDictionary PresentationBehaviors
        {
            get { return _presentation; }
        }
        #endregion Properties

        #region Local Fields
        /// <summary>
        /// Business Behavior dictionnary containing behaviors for a given Cell Id and Type of Behaviour.
        /// </summary>
        private BusinessActivityBehaviorDictionary _business;

        /// <summary>
        /// Presentation Behavior dictionnary containing behaviors for a given Cell Id and Type of Behaviour.
        /// </summary>
        private PresentationActivityBehaviorDictionary _presentation;
        #endregion Local Fields

        #region Methods
        /// <summary>
        /// Add a Behavior to the container.
        /// </summary>
        /// <param name="type">The type of the Behavior</param>
        /// <param name="value">The value of the Behavior</param>
        public void Add(BusinessActivityBehaviorType type, int value)
        {
            _business.Add(type, value);
        }

        /// <summary>
        /// Add a Behavior to the container.
        /// </summary>
        /// <param name="type">The type of the Behavior</param>
        /// <param name="value">The value of the Behavior</param>
        public void Add(PresentationActivityBehaviorType type, int value)
        {
            _presentation.Add(type, value);
        }
        #endregion Methods

        #region Constructor
        /// <summary>
        /// Constructor which instanciate all the containers contained in this class.
        /// </summary>
        public DaCellBehaviorsContainer()
        {
            _presentation = new PresentationActivityBehaviorDictionary();
            _business = new BusinessActivityBehaviorDictionary();
        }
        #endregion Constructor
    }
}
