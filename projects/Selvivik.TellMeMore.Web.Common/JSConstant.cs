/*
 * Inline scripts: ElementClick clicks element {0} on Enter (key 13); the others switch the mouse
 * cursor.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct JSConstant
    {
        public const string ElementClick = "if (event.keyCode == 13) document.getElementById('{0}').click();";
        public const string ChangeCursorToHand = "this.style.cursor='pointer';";
        public const string ChangeCursorToDefault = "this.style.cursor='default';";
    }
}
