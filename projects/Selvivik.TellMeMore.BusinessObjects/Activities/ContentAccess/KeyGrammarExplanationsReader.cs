/*
 * Describes a key-grammar-explanations activity built from a sequence of content ids. The base
 * ActivityOfSequenceReader is given ActivityType.GrammarKeyExplanations. The two overrides point
 * the internal reader at the course language's grammar activity, typed GrammarExplanation.
 * GetActivity then wraps the ids gathered by the base class, together with the course language, in
 * an ActivityKeyGrammarExplanations.
 */
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    internal class KeyGrammarExplanationsReader : ActivityOfSequenceReader
    {
        internal KeyGrammarExplanationsReader(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages)
            : base(activityId, Selvivik.TellMeMore.Types.ActivityType.GrammarKeyExplanations, translationLanguages)
        {
        }

        protected override Activity GetActivity()
        {
            ActivityKeyGrammarExplanations activity = new ActivityKeyGrammarExplanations();
            activity.ContentReferences = ListOfIds;
            activity.CourseLanguage = CourseLanguage;
            // Each referenced id counts as one item and one sub-activity, so a sequence of 6 ids
            // gives NumberOfItems 6 and NumberOfSubActivities 6.
            activity.NumberOfItems = ListOfIds.Count;
            activity.NumberOfSubActivities = ListOfIds.Count;
            return activity;
        }

        protected override SelvivikId GetActivityIdForInternalActivityReader()
        {
            return ContentReaderFactory.GetGrammarActivityId(CourseLanguage);
        }

        protected override Selvivik.TellMeMore.Types.ActivityType GetInternalActivityType()
        {
            return Selvivik.TellMeMore.Types.ActivityType.GrammarExplanation;
        }
    }
}
