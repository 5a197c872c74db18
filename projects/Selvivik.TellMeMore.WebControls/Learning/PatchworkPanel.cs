using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// WebControl PatchworkPanel
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior", "Selvivik.TellMeMore.WebControls.Learning.Patchwork.Script.PatchworkPanelBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Patchwork.Html.PatchworkPanel.htm", "Selvivik.TellMeMore.WebControls")]
    public class PatchworkPanel : DragAndDropPanel
    {
        /// <summary>
        /// Css name
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// notmal item
            /// </summary>
            public const string WordItemNormal = "item normal initialText";

            /// <summary>
            /// drag item
            /// </summary>
            public const string WordItemDrag = "item drag chooseText";

            /// <summary>
            /// catch item
            /// </summary>
            public const string WordItemCatch = "item catch chooseText";

            /// <summary>
            /// drop item
            /// </summary>
            public const string WordItemDrop = "item drop initialText";

            /// <summary>
            /// drag hover item
            /// </summary>
            public const string WordItemHover = "item hover hoverText";

            /// <summary>
            /// disable item
            /// </summary>
            public const string WordItemDisable = "item disable initialText";
        }        

        /// <summary>
        /// Gets or sets the drag in drop panel id.
        /// </summary>
        /// <value>The drag in drop panel id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("dragInDropContainerId")]
        [IDReferenceProperty]
        public string DragInDropPanelId { get; set; }

        /// <summary>
        /// Gets or sets the drag out drop panel id.
        /// </summary>
        /// <value>The drag out drop panel id.</value>
        [ClientPropertyName("dragOutDropContainerId")]
        [IDReferenceProperty]
        [ExtenderControlProperty]
        public string DragOutDropPanelId { get; set; }    

        /// <summary>
        /// Gets or sets the subactivity id.
        /// </summary>
        /// <value>The subactivity id.</value>
        [ClientPropertyName("subactivityId")]
        [IDReferenceProperty]
        [ExtenderControlProperty]
        public string SubactivityId { get; set; }

        /// <summary>
        /// Gets resource word item normal css.
        /// </summary>
        [ExtenderControlProperty]
        [IDReferenceProperty]
        [ClientPropertyName("wordItemNormalCss")]
        public string WordItemNormalCss
        {
            // These six class strings are exposed read-only to the panel's browser script and must
            // stay in step with the stylesheet. The drag and catch strings are the same as the
            // ones PatchworkItem sends.
            get { return CssClassName.WordItemNormal; }
        }

        /// <summary>
        /// Gets resource word item drag css.
        /// </summary>
        [ClientPropertyName("wordItemDragCss")]
        [IDReferenceProperty]
        [ExtenderControlProperty]
        public string WordItemDragCss
        {
            get { return CssClassName.WordItemDrag; }
        }

        /// <summary>
        /// Gets resource word item catch css.
        /// </summary>
        [ExtenderControlProperty]
        [IDReferenceProperty]
        [ClientPropertyName("wordItemCatchCss")]
        public string WordItemCatchCss
        {
            get { return CssClassName.WordItemCatch; }
        }

        /// <summary>
        /// Gets resource word item drop css.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("wordItemDropCss")]
        [IDReferenceProperty]
        public string WordItemDropCss
        {
            get { return CssClassName.WordItemDrop; }
        }

        /// <summary>
        /// Gets resource word item hover css.
        /// </summary>
        [IDReferenceProperty]
        [ExtenderControlProperty]
        [ClientPropertyName("wordItemHoverCss")]
        public string WordItemHoverCss
        {
            // Hover uses "hoverText" while every other state uses either "initialText" or
            // "chooseText"; the script chooses among them by name.
            get { return CssClassName.WordItemHover; }
        }        

        /// <summary>
        /// Gets resource word item disable css.
        /// </summary>
        [ExtenderControlProperty]
        [IDReferenceProperty]
        [ClientPropertyName("wordItemDisableCss")]
        public string WordItemDisableCss
        {
            // The disabled style keeps "initialText", so a disabled item differs from a normal one
            // only in "disable" versus "normal".
            get { return CssClassName.WordItemDisable; }
        }
    }
}
