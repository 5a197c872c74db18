/*
 * Reads one activity and its sub-activities, each sub-activity fetched by position index.
 */
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ContentAccess
{
    public interface IActivityReader
    {
        Activity GetActivity();
        SubActivity GetSubActivity(int subActivityIndex);
    }
}
