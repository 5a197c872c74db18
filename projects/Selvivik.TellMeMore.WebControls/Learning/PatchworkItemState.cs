/*
 * Display states of a patchwork item: initial, good, bad or hidden.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum PatchworkItemState
    {
        Initial,
        Good,
        Bad,
        Hidden
    }
}
