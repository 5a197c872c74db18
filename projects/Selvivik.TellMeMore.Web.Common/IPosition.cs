/*
 * A span given by a begin and an end index, both settable.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public interface IPosition
    {
        int BeginIndex { get; set; }
        int EndIndex { get; set; }
    }
}
