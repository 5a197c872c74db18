/*
 * A first-level button control holding the button's title, link, per-state CSS and optional
 * second-level menu, all filled in by GlobalNavigationBar, which also sets its State.
 * CurrentStateCss picks the CSS that matches the state, and Href and BorderCssAttribute return
 * attribute text ready to drop into the HTML template. ToJsonString gives client script the
 * button's id, index, CSS names and whether it has a menu.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Utility;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Common
{
	/// <summary>
    /// 朝左一级菜单按钮
	/// </summary>
	[
    HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.GlobalNavigationButton.htm", "Selvivik.TellMeMore.WebControls"),
    Themeable(true)
    ]
	public class GlobalNavigationButton : Control
	{
        /// <summary>
        /// 菜单标题
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        private string _href=String.Empty;
        public string Href
        {
            get
            {
                if (String.IsNullOrEmpty(_href))
                {
                    return String.Empty;
                }
                // "/a.aspx" gives ` href="/a.aspx" `; an empty value yields nothing, so the anchor
                // has no href.
                return String.Format(CultureInfo.InvariantCulture, " href=\"{0}\" ", _href);
            }
            set
            {
                _href = value;
            }
        }

        public string NormalCss
        {
            get;
            set;
        }

        public string HighlightCss 
        {
            get;
            set;
        }

        public string RolloverCss
        {
            get;
            set;
        }     

        public string SelectedCss
        {
            get;
            set;
        }

        public string SecondLevelMenuCss
        {
            get;
            set;
        }

        public string CurrentStateCss
        {
            get
            {
                switch (State)
                {
                    case GlobalNavigationElementState.Highlight:
                        return HighlightCss;
                    case GlobalNavigationElementState.Normal:
                        return NormalCss;
                    case GlobalNavigationElementState.Rollover:
                        return RolloverCss;
                    case GlobalNavigationElementState.Selected:
                        return SelectedCss;
                    // Any other value falls back to the normal CSS.
                    default:
                        return NormalCss;
                }
            }
        }

        /// <summary>
        /// Shared with the paired second-level menu's Index so the client can match them.
        /// </summary>
        public string Index
        {
            get;
            set;
        }

        public GlobalNavigationElementState State 
        { 
            get; 
            set; 
        }

        public string SiteMapNodeKey
        {
            get;
            set;
        }

        public GlobalNavigationSecondLevelMenu SecondLevelMenu 
        { 
            get; 
            set; 
        }

        //第一级Link的边框CSS.
        public string BorderCss
        { 
            get; 
            set; 
        }

        public string BorderCssAttribute
        {
            get
            {
                if (String.IsNullOrEmpty(BorderCss))
                {
                    return String.Empty;
                }
                // "last" gives ` class="last" `; empty BorderCss yields no attribute.
                return " class=\"" + BorderCss + "\" ";
            }
        }

        public string ToJsonString()
        {
            JsonInstanceDictionary jsonInstance = new JsonInstanceDictionary();
            jsonInstance.Add("ClientId", ClientID);
            jsonInstance.Add("Index", Index);
            jsonInstance.Add("HighlightCss", HighlightCss);
            jsonInstance.Add("NormalCss", NormalCss);
            jsonInstance.Add("RolloverCss", RolloverCss);

            bool hasSecondLevelMenu = true;
            // Null and empty menus both report false; the flag is sent as the text "True" or
            // "False".
            if (SecondLevelMenu == null || SecondLevelMenu.Items.Count == 0)
            {
                hasSecondLevelMenu = false;
            }
            jsonInstance.Add("HasSecondLevelMenu", hasSecondLevelMenu.ToString(CultureInfo.InvariantCulture));
            return jsonInstance.ToString();
        }

        public GlobalNavigationButton(string skinId)
		{
            // Setting SkinID here lets the theme apply the skin to this Themeable control.
            SkinID = skinId;
		}
	}

}
