/*
 * Returns an activity's editorial content, trying the cache manager first. On a miss it
 * deserializes the .ai file located from the activity id and adds the result to the cache, so
 * later calls for the same id are served from the cache.
 */
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.Cache.Manager;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Content = Selvivik.TellMeMore.Cache.Manager.Content;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess
{
    public static class ActivityAccess
    {
        public static Selvivik.EditorialContent.Exploitation.AIBase GetActivityContent(SelvivikId activityId)
        {
            Selvivik.EditorialContent.Exploitation.AIBase returnContent = Selvivik.TellMeMore.Cache.Manager.Content.Activities.GetActivity(activityId);
            if (returnContent == null)
            {
                string contentFilePath = ActivityAccess.GetContentFilePath(activityId);
                returnContent = (Selvivik.EditorialContent.Exploitation.AIBase)Selvivik.EditorialContent.Exploitation.Serializer.DeserializeFromFile(contentFilePath);
                Content.Activities.AddActivity(activityId, returnContent);

                return returnContent;
            }
            else
            {
                return returnContent;
            }
        }


        private static string GetContentFilePath(SelvivikId activityId)
        {
            if (activityId == null || activityId.ToString() == null)
            {
                throw new ContentNotFoundException("Activity Id is null");
            }

            // Only 20-character ids map to a path; null ids and other lengths throw
            // ContentNotFoundException.
            if (activityId.ToString().Length == 20)
            {
                string disciplineId = activityId.ToString().Substring(0, 2);
                string sContent = activityId.ToString().Substring(2, 6);
                string sRight = activityId.ToString().Substring(8, 4);

                // Id "01234567890123456789" maps to D01\C234567\R8901\01234567890123456789.ai
                // beneath Paths.Content(true).
                return Paths.Content(true) + "D" + disciplineId + @"\C" + sContent + @"\R" + sRight + @"\" + activityId + ".ai";
            }

            throw new ContentNotFoundException("Activity Id is not well formed: " + activityId);
        }
    }
}
