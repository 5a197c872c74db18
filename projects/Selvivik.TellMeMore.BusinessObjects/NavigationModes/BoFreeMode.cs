using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.Activities.Referential;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Navigation mode for free browsing. Behaviours are the ones the activity type's business object expects
    /// (BoMode), valued as BoMode's training by topic free mode values them, and the item count comes from the activity referential.
    /// </summary>
    internal class BoFreeMode : BoMode
    {
        private readonly NavigationContextFree _navigationContext;

        public BoFreeMode(NavigationContextFree navigationContext)
        {
            _navigationContext = navigationContext;
        }

        public override BusinessActivityBehaviorDictionary BusinessActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetExpectedBusinessActivityBehaviors(NavigationContext.ActivityType, BoMode.GetBusinessActivityBehaviors(ActivityType.TrainingByTopic, tellMeMoreOptions));
        }

        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetExpectedPresentationActivityBehaviors(NavigationContext.ActivityType, BoMode.GetPresentationActivityBehaviors(ActivityType.TrainingByTopic, tellMeMoreOptions));
        }

        /// <summary>
        /// The count is read from the data layer on every call and is never cached here.
        /// </summary>
        public override int ComputeNumberOfItems()
        {
            return DaRefActivityFactory.CreateFactory().GetActivityItemsCount(NavigationContext.ActivityId);
        }


        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }
    }
}
