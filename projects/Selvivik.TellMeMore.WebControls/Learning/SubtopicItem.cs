/*
 * Describes one subtopic entry whose subtopic id, parent topic id and owning panel id go to its
 * client script. Title is not marked for the client.
 */
using System;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.SubTopicItem.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SubTopicItem", "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItem.js")]
    public class SubtopicItem : AjaxScriptControlBase
    {
        #region Properties

        public string Title { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesTopicsPanelId")]
        public string CategoriesTopicsPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("subtopicItemId")]
        public string SubtopicItemId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("topicItemId")]
        public string TopicItemId { get; set; }
        
        #endregion

        #region Base Property Override

        //Add the ClientScriptResource to the script manager.
        protected override void OnPreRender(EventArgs e)
        {
            // The base pre-render runs first. The control is then registered with the page's
            // ScriptManager, so its descriptors carry the three ids to the client.
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }
        #endregion
    }
}
