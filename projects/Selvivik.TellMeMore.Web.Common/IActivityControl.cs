/*
 * Contract between pages and an activity control: a caller starts the activity with a
 * StartActivityParameter and gets back an id, sets its presentation from a NavigationMode or from
 * one of four explicit modes, then moves on through the Next methods, each returning a bool, or
 * leaves with ExitFromActivity. Read-only members expose the activity's identity, tracking id,
 * links, course, recognition and translation languages, and the current sub-activity index and
 * count; sub-activity controls hold a reference to it through their ActivityControl property.
 */
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Web.Common
{
    public interface IActivityControl
    {
        ActivityType ActivityType { get; }
        SelvivikId ActivityId { get; }
        string ActivityTitle { get; set; }
        string ActivityDescription { get; set; }
        StartActivityParameter StartActivityParameter { get; set; }
        SelvivikId TrackingId { get; }
        Collection<Link> Links { get; }
        string CourseLanguage { get; }
        int RecoLanguageId { get; }

        string TranslationLanguage { get; }

        bool TranslationEnabled { get; }

        bool IsDialoge { get; set; }

        int CurrentSubActivityIndex { get; }
        Collection<string> AllSubActivityClientId { get; }
        int SubActivityCount { get; }
        PresentationActivityBehaviour PresentationActivityBehaviour { get; }
        ActivityExtender ActivityExtender { get; }
    	SelvivikId StartActivity(StartActivityParameter parameter);
        void SetPresentationByNavigationMode(NavigationMode mode);
        void SetLinkModePresentation();
        void SetGuidedModePresentation();
        void SetFreeModePresentation();
        void SetLibraryModePresentation();
        bool NextActivity();
        bool NextDifferentActivity();
        bool NextIncompleteActivity();
        bool NextSubActivity();
        bool NextSubActivity(int subActivityIndex);
        bool NextInstance();
        PublicActivityPageData GetActivityPageData();
        void ExitFromActivity(bool gotoSequence);

    }
}
