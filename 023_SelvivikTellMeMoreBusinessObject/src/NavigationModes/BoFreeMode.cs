using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.Activities.Referential;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// Navigation mode for free browsing. Behaviours come from the mode type of free mode, and
    /// the item count comes from the activity referential.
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
            return BoMode.GetBusinessActivityBehaviors(ModeType, tellMeMoreOptions);
        }

        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return BoMode.GetPresentationActivityBehaviors(ModeType, tellMeMoreOptions);
        }

        /// <summary>
        /// The count is read from the data layer on every call and is never cached here.
        /// </summary>
        public override int ComputeNumberOfItems()
        {
            return DaRefActivityFactory.CreateFactory().GetActivityItemsCount(NavigationContext.ActivityId);
        }


        /// <summary>
        /// The mode type BoMode switches over: free mode trains by topic, its dictations are dictation trainings
        /// (BoMode: "training by topic free mode", dictation trainings "both free mode and guided mode").
        /// </summary>
        private ActivityType ModeType
        {
            get { return NavigationContext.ActivityType == ActivityType.Dictation ? ActivityType.TrainingDictation : ActivityType.TrainingByTopic; }
        }

        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }
    }
}
