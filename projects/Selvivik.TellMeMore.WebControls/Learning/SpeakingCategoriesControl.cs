/*
 * Hosts speaking category item lists in a placeholder attached at construction. It passes the
 * caller-set category item id list, owning panel id and category item id to its client script, and
 * registers script descriptors in pre-render after the base handling. Lists are appended in call
 * order.
 */
using System;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using System.Web.UI;
using Selvivik.Web;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.SpeakingCategoriesControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SpeakingCategoriesControl",
        "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SpeakingCategoriesControl.js")]
    public class SpeakingCategoriesControl : AjaxScriptControlBase
    {
        private PlaceHolder _categoryItemListContainer = new PlaceHolder();

        #region Constructor

        /// <summary>
        /// Attaching here puts the container into the control tree before any AddCategoriesItemList
        /// call or child-control creation.
        /// </summary>
        public SpeakingCategoriesControl()
        {
           this.Controls.Add(_categoryItemListContainer);
        }

        #endregion

        #region Properties

        
        public PlaceHolder CategoryItemListContainer { get { return _categoryItemListContainer; } }

            /// <summary>
            /// Passed to the client as the caller set it. Nothing in this class derives it from the
            /// lists added to the placeholder.
            /// </summary>
            [ExtenderControlProperty]
        [ClientPropertyName("categoryItemIdArray")]
        public string CategoryItemIdArray { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoryItemId")]
        public string CategoryItemId { get; set; }
        #endregion

        #region Methods
        //Add category item list to the container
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
