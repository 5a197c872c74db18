/*
 * Describes one did-you-know entry. Its workshop mode, item id and owning panel id are passed to
 * its client script, and its visibility is a CSS display value chosen from Display. Script
 * descriptors are registered in pre-render, after the base handling.
 */
using System;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using System.Web.UI;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.DidYouKnowItem.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem",
        "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.DidYouKnowItem.js")]
    public class DidYouKnowItem : AjaxScriptControlBase
    {
        #region Properties

        /// <summary>
        /// Only the text form of this value reaches the client, through WorkshopTitle. Enum
        /// ToString gives a defined member's name, and an undefined value's number as text.
        /// </summary>
        public WorkshopMode WorkshopType { get; set; }

        //Exposed to the client
        [ExtenderControlProperty]
        [ClientPropertyName("workshopTitle")]
        public string WorkshopTitle { get { return WorkshopType.ToString(); } }


        public string Title { get; set; }


        [ExtenderControlProperty]
        [ClientPropertyName("didYouKnowItemId")]
        public string DidYouKnowItemId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set; }

        public bool Display { get; set; }


        /// <summary>
        /// Yields "block" when Display is true and "none" otherwise. A new item has Display false,
        /// so it starts hidden.
        /// </summary>
        public string DisplayCss 
        {
            get {
                if (Display)
                    return "block";
                else
                    return "none";
            }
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
