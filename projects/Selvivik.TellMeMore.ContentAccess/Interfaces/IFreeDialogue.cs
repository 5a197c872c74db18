/*
 * Contract for free dialogue content, adding lookup of one item by sub-activity index and item
 * index.
 */
namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;

    public interface IFreeDialogue : IActivityReader
    {
        SubActivityItemFreeDialogue GetSubActivityItem(int subActivityIndex, int subActivityItemIndex);
    }
}
