/*
 * A container control for one button's second-level items. GlobalNavigationBar adds each item to
 * both Items and Controls, copies the button's SecondLevelMenuCss into CssClass, and copies the
 * button's Index into Index to pair the two.
 */
using System;
using System.Web;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Utility;
using Selvivik.Web.WebControls;
using System.Collections.ObjectModel;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Common
{
	[
    HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.GlobalNavigationSecondLevelMenu.htm", "Selvivik.TellMeMore.WebControls"),
    Themeable(true)
    ]
    public class GlobalNavigationSecondLevelMenu: Control
    {
        /// <summary>
        /// Read by GlobalNavigationBar for states and JSON; rendering comes from Controls.
        /// </summary>
        private readonly Collection<GlobalNavigationItem> _items = new Collection<GlobalNavigationItem>();
        
        public Collection<GlobalNavigationItem> Items
        {
            get
            {
                return _items;
            }
        }

        //所在一级菜单的css. 用以动态控制菜单的位置.
        public string CssClass
        {
            get;
            set;
        }

        public string Index
        {
            get;
            set;
        }
    }
}
