/*
 * Sentence practice reader that creates the sentence-practice business activity and sub-activity
 * objects and has the shared ActivityPractice mapping fill them, passing the SentencePractice
 * type, whose number also appears in every sentence tag.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    internal sealed class SentencePractice : ActivityPractice, IActivityPractice, IActivityReader
    {
        internal SentencePractice(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId) : 
                        base(activityId, translationLanguages, sentenceId, ActivityType.SentencePractice) {}

        #region IActivityReader-Specific

        /// <summary>
        /// Returns the same object the base method filled; the type number only shapes its sentence
        /// tags.
        /// </summary>
        Activity IActivityReader.GetActivity()
        {
            ActivitySentencePractice activitySentencePractice = new ActivitySentencePractice();
            ActivityType activityTypeId = ActivityType.SentencePractice;

            return GetActivity(activitySentencePractice, (int)activityTypeId);
        }

        /// <summary>
        /// The base method fills the new object in place, so it is returned here after the call.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            SubActivitySentencePractice subActivitySentencePractice = new SubActivitySentencePractice();
            ActivityType activityTypeId = ActivityType.SentencePractice;

            GetSubActivity(subActivityIndex, (int)activityTypeId, subActivitySentencePractice);

            return subActivitySentencePractice;
        }
        #endregion
    }
}
