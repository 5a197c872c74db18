/*
 * A draggable map-placement item that renders as a single div. The div carries its client id,
 * every entry from Attributes and its Text written as is. It also exposes two cursor-path
 * properties to its client-side behavior.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl", "Selvivik.TellMeMore.WebControls.Learning.MapPlacement.MapPlacementItem.MapPlacementItemControl.js")]
    public class MapPlacementItem : DragAndDropItem
    {
        protected override void Render(HtmlTextWriter writer)
        {

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);

            foreach (string key in Attributes.Keys)
            {
                writer.AddAttribute(key, Attributes[key]);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Text);
            writer.RenderEndTag();

        }

        /// <summary>
        /// Both cursor properties return this constant and have no setter, so the client always
        /// receives this same fixed string for either cursor path.
        /// </summary>
        private const string PATH_NOT_AVAILABLE = "PathNotAvailable";

        [ExtenderControlProperty,
        ClientPropertyName("openHandCursorPath")]
        public string OpenHandCursorPath
        {
            get
            {
                return PATH_NOT_AVAILABLE;
            }
        }

        [ExtenderControlProperty,
        ClientPropertyName("closedHandCursorPath")]
        public string ClosedHandCursorPath
        {
            get
            {
                return PATH_NOT_AVAILABLE;
            }
        }
    }
}
