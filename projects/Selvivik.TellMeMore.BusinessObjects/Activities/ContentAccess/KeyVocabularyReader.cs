/*
 * Describes a key-vocabulary activity built from a sequence of content ids. The base reader is
 * given ActivityType.GlossaryKeyVocabulary. The overrides send the internal reader to the course
 * language's glossary activity with type Glossary. GetActivity wraps the base class's id list and
 * course language in an ActivityKeyVocabulary.
 */
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    internal class KeyVocabularyReader : ActivityOfSequenceReader
    {
        internal KeyVocabularyReader(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages)
            : base(activityId, Selvivik.TellMeMore.Types.ActivityType.GlossaryKeyVocabulary, translationLanguages)
        {
        }

        protected override Activity GetActivity()
        {
            ActivityKeyVocabulary activity = new ActivityKeyVocabulary();
            activity.ContentReferences = ListOfIds;
            activity.CourseLanguage = CourseLanguage;
            // Items and sub-activities are both counted as one per id, so 3 ids give 3 of each.
            activity.NumberOfItems = ListOfIds.Count;
            activity.NumberOfSubActivities = ListOfIds.Count;
            return activity;
        }

        protected override SelvivikId GetActivityIdForInternalActivityReader()
        {
            return ContentReaderFactory.GetGlossaryActivityId(CourseLanguage);
        }

        protected override Selvivik.TellMeMore.Types.ActivityType GetInternalActivityType()
        {
            return Selvivik.TellMeMore.Types.ActivityType.Glossary;
        }
    }
}
