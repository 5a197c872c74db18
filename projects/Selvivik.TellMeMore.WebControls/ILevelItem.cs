/*
 * Contract for level items: two activation flags and a settable CSS class.
 */
namespace Selvivik.TellMeMore.WebControls 
{
    public interface ILevelItem
    {
        bool IsActivated { get; set; }
        bool IsToBeActivated { get; set; }
        string CssClass { get; set; }
    }
}
