/*
 * Maps an activity type to its sequence reader, each built with the activity id and translation
 * languages: key vocabulary, key grammar explanations and free-mode glossary.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    static class BusinessReaderFactory
    {
        public static IActivityReader GetActivityReader(SelvivikId activityId, ActivityType typeOfActivity, Collection<string> translationLanguages)
        {
            switch (typeOfActivity)
            {
                case ActivityType.KeyVocabulary:
                    return new KeyVocabularyReader(activityId, translationLanguages);

                case ActivityType.KeyGrammarExplanations:
                    return new KeyGrammarExplanationsReader(activityId, translationLanguages);
 
                case ActivityType.FreeModeGlossary:
                    return new FreeModeGlossaryReader(activityId, translationLanguages);

                // Any other type is rejected with NotSupportedException naming the type.
                default:
                    throw new NotSupportedException("ActivityFactory has not been defined for activity " + typeOfActivity.ToString());
            }
        }
    }
}
