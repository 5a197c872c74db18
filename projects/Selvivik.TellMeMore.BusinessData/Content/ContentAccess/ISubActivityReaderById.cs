/*
 * Looks up a single sub-activity by its SelvivikId rather than by position.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.ContentAccess
{
    public interface ISubActivityReaderById
    {
        SubActivity GetSubActivityById(SelvivikId subActivityId);
    }

}
