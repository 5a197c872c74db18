/*
 * Lists the display states a global navigation element can take.
 */
namespace Selvivik.TellMeMore.WebControls.Common 
{
    public enum GlobalNavigationElementState
    {
        Normal,
        Rollover,
        Highlight,
        Selected,
        Disable,
        Unavailable,
        New,
        Available
    }
}
