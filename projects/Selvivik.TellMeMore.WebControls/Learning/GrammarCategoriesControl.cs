/*
 * Describes a grammar category drop-down. Its client script receives this control's own client id,
 * and the caller-set ids of the category item, button, menu and owning panel. It also receives
 * three fixed CSS class names for the menu's normal, rollover and selected states. Only the
 * caller-set ids vary per instance; the class names come from private constants shared by every
 * instance. Script descriptors are registered in pre-render, after the base handling.
 */
using System;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using System.Web.UI;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.GammarCategoriesControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl",
        "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.GrammarCategoriesControl.js")]
    public class GrammarCategoriesControl : AjaxScriptControlBase
    {
        #region Custom Structure

        /// <summary>
        /// Serves only as a holder for const strings, and nothing in this class creates an instance
        /// of it. Changing a value here changes what the three Css properties send to the client
        /// for every instance.
        /// </summary>
        private struct CssClassName
        { 
            public const string DropMenuNormal = "styledDropDownList_DefaultNormalState";
            public const string DropMenuRollover = "styledDropDownList_DefaultRolloverState";
            public const string DropMenuSelected = "styledDropDownList_DefaultSelectedState";
        }
        #endregion

        #region Properties

        [ExtenderControlProperty]
        [ClientPropertyName("dropdownMenuId")]
        public string DropDownMenuId
        {
            // Returns ClientID, so the dropdownMenuId client value is always this control's own
            // rendered id. It is separate from the caller-set DropMenuId sent as dropMenuId.
            get { return ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoryItemId")]
        public string CategoryItemId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoryButtonId")]
        public string CategoryButtonId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuId")]
        public string DropMenuId { get; set; }

        public string Title { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuNormalCss")]
        public string DropMenuNormalCss { get { return CssClassName.DropMenuNormal; } }

        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuRolloverCss")]
        public string DropMenuRolloverCss { get { return CssClassName.DropMenuRollover; } }

        [ExtenderControlProperty]
        [ClientPropertyName("dropMenuSelectedCss")]
        public string DropMenuSelectedCss { get { return CssClassName.DropMenuSelected; } }

        #endregion

        #region Base Property Override

        //Add the ClientScriptResource to the script manager.
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }
        #endregion

    }

    
}
