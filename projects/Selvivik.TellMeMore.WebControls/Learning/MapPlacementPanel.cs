/*
 * A map-placement drop panel that renders as a div with its client id and custom attributes, and
 * renders each held item inside that div. It registers its script descriptors during Render, so
 * its client properties, isSourcePanel and tagPosition, go out with the markup.
 */
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl", "Selvivik.TellMeMore.WebControls.Learning.MapPlacement.MapPlacementPanel.MapPlacementPanelControl.js")]
    public class MapPlacementPanel : DragAndDropPanel
    {
        public MapPlacementPanel()
        {
            // Starts false; the value reaches client script as isSourcePanel.
            IsSourcePanel = false;
        }

        protected override void Render(HtmlTextWriter writer)
        {

            ScriptManager.RegisterScriptDescriptors(this);



            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);

            foreach (string key in Attributes.Keys)
            {
                writer.AddAttribute(key, Attributes[key]);
            }
            
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Every entry in DragAndDropItems must be a MapPlacementItem; the cast in the foreach
            // throws InvalidCastException for any other type.
            foreach (MapPlacementItem item in DragAndDropItems)
            {
                item.RenderControl(writer);
            }
            
            writer.RenderEndTag();

        }

        [ExtenderControlProperty,
       ClientPropertyName("isSourcePanel")]
        public bool IsSourcePanel
        {
            get; set;
        }

        [ExtenderControlProperty,
        ClientPropertyName("tagPosition")]
        public string TagPosition
        {
            get; set;
        }
    }
}
