/*
 * Hosts listening category item lists in a placeholder attached in the constructor. It passes the
 * caller-set category item id list, owning panel id and category item id to its client script, and
 * registers descriptors in pre-render. Lists added through AddCategoriesItemList appear in call
 * order.
 */
using System;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.ListeningCategoriesControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl",
        "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.ListeningCategoriesControl.js")]
    public class ListeningCategoriesControl : AjaxScriptControlBase
    {
        private PlaceHolder _categoryItemListContainer = new PlaceHolder();

        #region Constructor

        public ListeningCategoriesControl()
        {
            this.Controls.Add(_categoryItemListContainer);
        }

        #endregion
        #region Properties

        public PlaceHolder CategoryItemListContainer { get { return _categoryItemListContainer; } }

        /// <summary>
        /// Sent as one string exactly as the caller set it. Nothing in this class builds it from
        /// the added lists, unlike the topic panel id list in CategoriesTopicsPanel.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("categoryItemIdArray")]
        public string CategoryItemIdArray { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set;  }

        [ExtenderControlProperty]
        [ClientPropertyName("categoryItemId")]
        public string CategoryItemId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Accepts any control, not just a list type, and appends it to the placeholder's children.
        /// </summary>
        public void AddCategoriesItemList(Control itemList)
        {
            _categoryItemListContainer.Controls.Add(itemList);
        }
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
