using System.Globalization;
using System.IO;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Types;
using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Represents an item in the WordsPanel control.
    /// </summary>
    [PartialSerializable("Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior", "Selvivik.TellMeMore.WebControls.Learning.Patchwork.Script.PatchworkItemBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Patchwork.Html.PatchworkItem.htm", "Selvivik.TellMeMore.WebControls")]
    public class PatchworkItem : DragAndDropItem
    {
        /// <summary>
        /// html for text item
        /// </summary>
        private const string TextItemHtml = "<div id='{1}' class='{2}' itemtype='text' itemindex='{3}' draggable='{4}' srcid='{5}'>\r\n" +
                                            "    <div class='firstPart'></div>\r\n" +
                                            "    <div class='middlePart'><div class='middlePartMiddle'>\r\n" +
              "\t<div class='middlePartInner'>{0}</div></div></div>\r\n" +
              "    <div class='lastPart'></div>\r\n" +
              "    <div class='botPart'><p>&nbsp;</p></div>\r\n" +
              "    </div>";

        /// <summary>
        /// html for image item
        /// </summary>
        private const string ImageItemHtml = "<div id='{1}' class='{2}' itemtype='image' itemindex='{3}' draggable='{4}' IsHighLight='0'>\r\n" +
              "    <div class='imagePart'><img src='{0}'/></div>\r\n" +
              "    </div>";

        /// <summary>
        /// css name
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// word item drag
            /// </summary>
            public const string WordItemDrag = "item drag chooseText";

            /// <summary>
            /// word item catch
            /// </summary>
            public const string WordItemCatch = "item catch chooseText";

            /// <summary>
            /// word item drop
            /// </summary>
            public const string WordItemDrop = "item normal initialText";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchworkItem"/> class.
        /// </summary>
        public PatchworkItem()
        {
            // Items are draggable unless a caller turns AllowDrag off; the flag reaches the markup
            // as "TRUE" or "FALSE" in the draggable attribute.
            AllowDrag = true;
        }

        /// <summary>
        /// Gets or sets the order index of the item.
        /// </summary>        
        [PartialSerializable]
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the image location.
        /// </summary>
        /// <value>The image location.</value>
        [PartialSerializable]
        public string ImageLocation { get; set; }

        /// <summary>
        /// Is allow drag word item
        /// </summary>
        [ClientPropertyName("allowDrag")]
        [ExtenderControlProperty]
        public bool AllowDrag { get; set; }

        /// <summary>
        /// temp source item client id
        /// </summary>
        public string SourceItemId { get; set; }

        /// <summary>
        /// html string
        /// </summary>
        protected string HtmlCode
        {
            get
            {
                // The writer is formatted with the invariant culture, so nothing written through
                // it depends on the server's culture.
                StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
                HtmlTextWriter writer = new HtmlTextWriter(sw);

                // set css class
                CssClass = "item";

                // The class is rebuilt from "item" on every read, so repeated reads never pile up
                // state suffixes. A state outside these four cases leaves the class as plain
                // "item".
                switch ((PatchworkItemState)base.State)
                {
                    case PatchworkItemState.Initial:
                        CssClass += " normal initialText";
                        break;
                    case PatchworkItemState.Good:
                        CssClass += " goodText";
                        break;
                    case PatchworkItemState.Bad:
                        CssClass += " badText";
                        break;
                    case PatchworkItemState.Hidden:
                        CssClass += " hiddenText";
                        break;
                }

                // set attr
                if (string.IsNullOrEmpty(ImageLocation))
                {
                    // The text item fills slots 0 to 5 of TextItemHtml, including srcid from
                    // SourceItemId. Text and SourceItemId go into the markup unencoded, so any
                    // quote or angle bracket in them becomes part of the HTML.
                    writer.Write(string.Format(CultureInfo.CurrentUICulture, TextItemHtml, Text, ItemClientId, CssClass, InitialIndex, AllowDrag.ToString(CultureInfo.InvariantCulture).ToUpperInvariant(), SourceItemId));
                }
                else
                {
                    // ImageItemHtml has no srcid slot, so SourceItemId is passed only for text
                    // items. The item index written to the markup is InitialIndex, not Index or
                    // CurrentIndex.
                    writer.Write(string.Format(CultureInfo.CurrentUICulture, ImageItemHtml, ImageLocation, ItemClientId, CssClass, InitialIndex, AllowDrag.ToString(CultureInfo.InvariantCulture).ToUpperInvariant()));
                }

                return sw.ToString();
            }
        }

        /// <summary>
        /// Gets resource word item drag css.
        /// </summary>        
        [IDReferenceProperty]
        [ClientPropertyName("wordItemDragCss")]
        [ExtenderControlProperty]
        public string WordItemDragCss
        {
            // The drag, catch and drop class strings are sent to the browser script, which swaps
            // them onto the element; they must match the classes used in the stylesheet.
            get { return CssClassName.WordItemDrag; }
        }

        /// <summary>
        /// Gets resource word  item drop css.
        /// </summary>
        [IDReferenceProperty]
        [ClientPropertyName("wordItemDropCss")]
        [ExtenderControlProperty]
        public string WordItemDropCss
        {
            // The drop class here equals the Initial state suffix used in HtmlCode, so a dropped
            // item looks the same as an untouched one.
            get { return CssClassName.WordItemDrop; }
        }

        /// <summary>
        /// Gets resource word item catch css.
        /// </summary>
        [IDReferenceProperty]
        [ClientPropertyName("wordItemCatchCss")]
        [ExtenderControlProperty]
        public string WordItemCatchCss
        {
            get { return CssClassName.WordItemCatch; }
        }

        /// <summary>
        /// subActivityID for subActivity
        /// </summary>
        [ClientPropertyName("subActivityID")]
        [ExtenderControlProperty]
        public string SubActivityId { get; set; }

        /// <summary>
        /// Render the behaviour
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // The item is its template (HtmlCode: the text or image div under the item's id), which base.Render
            // writes; RenderBase would write only an empty tag of the control.
            base.Render(writer);
        }

        /// <summary>
        /// Gets the copy.
        /// </summary>
        /// <returns></returns>
        public PatchworkItem GetCopy()
        {
            // The copy is a new control with the same ID, so only one of the pair can sit in a
            // given naming container at a time. AllowDrag and SourceItemId are not copied;
            // AllowDrag falls back to true from the constructor.
            PatchworkItem res = new PatchworkItem();

            res.ID = ID;
            res.Text = Text;
            res.ImageLocation = ImageLocation;
            res.State = State;
            res.Index = Index;
            res.InitialIndex = InitialIndex;
            res.CurrentIndex = CurrentIndex;
            res.InitialContainerClientId = InitialContainerClientId;
            res.ExtenderId = ExtenderId;

            return res;
        }
    }
}
