/*
 * SelvivikButton that also implements INavigationCell; NavigationBar creates one for each tab.
 */
namespace Selvivik.Web.WebControls
{
    class NavigationCell : SelvivikButton, INavigationCell
    {
    }
}
