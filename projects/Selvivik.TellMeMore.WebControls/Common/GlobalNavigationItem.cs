/*
 * Represents one entry in a button's submenu. GlobalNavigationBar fills its title, description,
 * link and site-map key from a site-map node, and its SetButtonState sets State from the current
 * path and discovery items. The template reads the text, the attribute properties and the class
 * for the current state. ToJsonString passes the client only what it needs to restyle the entry.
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
    /// A second-level menu entry, rendered from an embedded template.
    /// </summary>
    [
    HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.GlobalNavigationItem.htm", "Selvivik.TellMeMore.WebControls"),
    Themeable(true)
    ]
    public class GlobalNavigationItem: Control
    {
        /// <summary>
        /// 菜单一般情况下的样式
        /// </summary>
        public string NormalCss
        {
            get;
            set;
        }

        /// <summary>
        /// 菜单高亮的样式
        /// </summary>
        public string HighlightCss
        {
            get;
            set;
        }

        /// <summary>
        /// 菜单鼠标悬停的样式
        /// </summary>
        public string RolloverCss
        {
            get;
            set;
        }

        public string DisableCss
        {
            get;
            set;
        }
        
        /// <summary>
        /// 菜单选中的样式
        /// </summary>
        public string SelectedCss
        {
            get;
            set;
        }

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

        /// <summary>
        /// Holds the plain URL, unlike the button's Href, which wraps it in an attribute. The bar
        /// fills it with an already resolved URL.
        /// </summary>
        public string Href
        {
            get;
            set;
        }

        public string Target
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the whole attribute with surrounding spaces. Target "_blank" gives '
        /// target="_blank" ', and an empty or null Target adds nothing.
        /// </summary>
        public string TargetAttribute
        {
            get
            {
                if (String.IsNullOrEmpty(Target))
                {
                    return String.Empty;
                }
                return String.Format(CultureInfo.InvariantCulture, " target=\"{0}\" ", Target);
            }
        }

        /// <summary>
        /// Unlike the button, Normal and any unlisted state give an empty class rather than
        /// NormalCss.
        /// </summary>
        public string CurrentStateCss
        {
            get
            {
                switch (State)
                {
                    case GlobalNavigationElementState.Disable:
                        return DisableCss;
                    case GlobalNavigationElementState.Highlight:
                        return HighlightCss;
                    case GlobalNavigationElementState.Rollover:
                        return RolloverCss;
                    case GlobalNavigationElementState.Selected:
                        return SelectedCss;            
                    default:
                        return String.Empty;
                }
            }
        }

        public GlobalNavigationElementState State
        {
            get;
            set;
        }

        /// <summary>
        /// The bar compares this key with the keys on the current site-map path and with the
        /// discovery dictionary to choose State.
        /// </summary>
        public string SiteMapNodeKey
        {
            get;
            set;
        }

        /// <summary>
        /// 返回当前控件的json字符串
        /// </summary>
        public string ToJsonString()
        {
            // Only the client id and the highlight class go to the client. The other CSS values
            // and the link are not included.
            JsonInstanceDictionary jsonInstance = new JsonInstanceDictionary();

            jsonInstance.Add("ClientId", ClientID);
            jsonInstance.Add("HighlightCss", HighlightCss);
            return jsonInstance.ToString();
        }
    }
}
