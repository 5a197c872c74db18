/*
 * Grammar practice reader that creates the grammar-specific business activity and sub-activity
 * objects and has the shared ActivityPractice mapping fill them, passing the GrammarPractice type,
 * whose number also appears in every sentence tag.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    internal sealed class GrammarPractice : ActivityPractice, IActivityPractice, IActivityReader
    {
        internal GrammarPractice(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId) : 
                        base(activityId, translationLanguages, sentenceId, ActivityType.GrammarPractice) {}

        #region IActivityReader-Specific

        /// <summary>
        /// Returns the same object the base method filled; the type number only shapes its sentence
        /// tags.
        /// </summary>
        Activity IActivityReader.GetActivity()
        {
            BusinessData.Content.GrammarPractice.ActivityGrammarPractice activityGrammarPractice = new BusinessData.Content.GrammarPractice.ActivityGrammarPractice();
            ActivityType activityTypeId = ActivityType.GrammarPractice;

            return GetActivity(activityGrammarPractice, (int)activityTypeId);
        }

        /// <summary>
        /// The base method fills the new object in place, so it is returned here after the call.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            BusinessData.Content.GrammarPractice.SubActivityGrammarPractice subActivityGrammarPractice = new BusinessData.Content.GrammarPractice.SubActivityGrammarPractice();
            ActivityType activityTypeId = ActivityType.GrammarPractice;
            
            GetSubActivity(subActivityIndex, (int)activityTypeId, subActivityGrammarPractice);

            return subActivityGrammarPractice;
        }
        #endregion
    }
}
