/*
 * Drag-and-drop panel for word-order exercises that passes extra settings to its client behavior.
 * The separator image and the renewed item state are kept through the base class's state helpers.
 * The CSS lookup table is rebuilt from the inherited state CSS collection on every read. The
 * source panel is referenced by control ID.
 */
using System;
using System.Text;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:WordOrderPanel runat=server></{0}:WordOrderPanel>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior", "Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderPanel.Script.WordOrderPanelBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderPanel.Html.WordOrderPanel.htm", "Selvivik.TellMeMore.WebControls")]        
    public class WordOrderPanel : DragAndDropPanel
    {
        [ExtenderControlProperty]
        [ClientPropertyName("separatorImageUrl")]
        public string SeparatorImage
        {
            // Returns an empty string when no separator image has been set.
            get { return GetStateValue<string>("separatorImageUrl", String.Empty); }
            set { SetStateValue("separatorImageUrl", value); }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("renewedItemState")]
        public int RenewedItemState
        {
            // Returns -1 when no value has ever been set.
            get { return GetStateValue("renewedItemState", -1); }
            set { SetStateValue("renewedItemState", value); }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("stateCssList")]
        public string StateCssList
        {
            // Builds a JavaScript-style object literal keyed by field and state. For example,
            // entries (Item, Good, ok) and (Item, Bad, ko) give
            // {'Item_Good':'ok','Item_Bad':'ko'}. An empty collection gives {}, because the last
            // character is then the brace and not a comma.
            get
            {
                StringBuilder stateCssListText = new StringBuilder();
                stateCssListText.Append("{");
                foreach (StateCssClass stateCssClass in StateCssClassCollection)
                {
                    stateCssListText.AppendFormat(System.Globalization.CultureInfo.CurrentUICulture, "'{0}_{1}':'{2}',", stateCssClass.Field, stateCssClass.FieldState, stateCssClass.CssClass);
                }
                // clean the last coma, if any
                if (stateCssListText.Length > 0 && stateCssListText[stateCssListText.Length - 1] == ',')
                {
                    stateCssListText.Remove(stateCssListText.Length - 1, 1);
                }
                stateCssListText.Append("}");

                return stateCssListText.ToString();
            }
        }

        /// <summary>
        /// Marked as an ID reference, so it holds the ID of another control rather than a value
        /// computed here.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("sourcePanelId")]
        [IDReferenceProperty]
        public string SourcePanelId { get; set; }
    }
}
