using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Categories controls.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.VocabularyCategoriesControl.htm",
        "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl",
    "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.VocabularyCategoriesControl.js")]
    public class VocabularyCategoriesControl : AjaxScriptControlBase
    {
        /// <summary>
        /// CssClassName structure.
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// Represents the drop down menu normal state css.
            /// </summary>
            public const string DropMenuNormal = "styledDropDownList_DefaultNormalState";

            /// <summary>
            /// Represents the drop down menu rollover state css.
            /// </summary>
            public const string DropMenuRollover = "styledDropDownList_DefaultRolloverState";

            /// <summary>
            /// Represents the drop down menu selected state css.
            /// </summary>
            public const string DropMenuSelected = "styledDropDownList_DefaultSelectedState";
        }
        /// <summary>
        /// Gets or sets the parent control id.
        /// </summary>
        /// <value>The panel in which the VocabularyCategoriesControl is contained.</value>
        [ClientPropertyName("categoriesTopicsPanelId")]
        [ExtenderControlProperty]
        public string CategoriesTopicsPanelId { get; set; }

        /// <summary>
        /// Gets or sets the category item id.
        /// </summary>
        /// <value>Represents the id of the category item control.</value>
        [ClientPropertyName("categoryItemId")]
        [ExtenderControlProperty]
        public string CategoryItemId { get; set; }

        /// <summary>
        /// Gets the normal css style of the drop down menu.
        /// </summary>
        /// <value>Represents the normal css style of the drop down menu.</value>
        [ClientPropertyName("dropMenuNormalCss")]
        [ExtenderControlProperty]
        public string DropMenuNormalCss
        {
            get 
            { 
                // The class names are fixed constants sent to the client script, so the stylesheet
                // must define these exact names.
                return CssClassName.DropMenuNormal; 
            }
        }

        /// <summary>
        /// Gets the rollover css style of the drop down menu.
        /// </summary>
        /// <value>Represents the rollover css style of the drop down menu rollover.</value>
        [ClientPropertyName("dropMenuRolloverCss")]
        [ExtenderControlProperty]
        public string DropMenuRolloverCss
        {
            get
            {
                // The client behaviour switches to this class on hover. Renaming it here also
                // requires a matching change in the CSS.
                return CssClassName.DropMenuRollover;
            }
        }

        /// <summary>
        /// Gets the selected css style of the drop down menu.
        /// </summary>
        /// <value>Represents the selected css style of the drop down menu.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuSelectedCss")]
        public string DropMenuSelectedCss
        {
            get 
            { 
                // This class is applied to the selected entry, and it must stay in step with the
                // stylesheet.
                return CssClassName.DropMenuSelected; 
            }
        }

        /// <summary>
        /// Gets the client drop down menu id.
        /// </summary>
        /// <value>Represents the client id of the drop down menu.</value>
        [ClientPropertyName("dropdownMenuId")]
        [ExtenderControlProperty]
        public string DropDownMenuId
        {
            get 
            { 
                // This returns ClientID, so its value depends on the naming container, and it is
                // only stable once the control sits in its final place in the page tree.
                return ClientID; 
            }
        }
        /// <summary>
        /// Gets or sets the drop down menu id.
        /// </summary>
        /// <value>represents the drop down menu id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuId")]
        public string DropMenuId { get; set; }

        /// <summary>
        /// Gets or sets the title of CategoriesControls.
        /// </summary>
        /// <value>Represents the text of the Categories control title.</value>
        public string Title { get; set; }

        /// <summary>
        /// On pre render.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected override void OnPreRender(System.EventArgs e)
        {
            // The base pre-render runs first. Registering the descriptors then passes the CSS
            // names and ids to VocabularyCategoriesControl.js.
            base.OnPreRender(e);

            // If this call is left out, the client drop-down script receives none of its
            // configured properties.
            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
} // Selvivik.TellMeMore.WebControls.Learning
