/*
 * A drag-and-drop item for word ordering whose CSS class getters each ask the parent
 * WordOrderPanel for a class. Each lookup is keyed by a CssClassType value and the item's State.
 * The constructor enables dragging, which reaches the client as allowDrag, while the
 * correct-answer properties stay server-side.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Utility;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	[ClientScriptResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior",
		"Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderItem.Script.WordOrderItemBehavior.js"
	)]
    [ToolboxData("<{0}:WordOrderItem runat=server></{0}:WordOrderItem>")]
    [HtmlTemplateResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderItem.Html.WordOrderItem.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    [PartialSerializable("Selvivik.TellMeMore.WebControls")]
    public class WordOrderItem : DragAndDropItem
    {
		public WordOrderItem()
		{
			AllowDrag = true;
		}

        public Int32 CorrectAnswerIndex
        {
            get;
            set;
        }

        public String CorrectAnswerText
        {
            get;
            set;
        }

		[ExtenderControlProperty]
		[ClientPropertyName("allowDrag")]
		public bool AllowDrag
		{
			get;
			set;
		}

		/// <summary>
		/// Null when the parent is not a WordOrderPanel, and every Css getter below then throws
		/// NullReferenceException. Items must therefore be children of a WordOrderPanel before
		/// these are read.
		/// </summary>
		public WordOrderPanel WordOrderPanel
		{
			get
			{
				return Parent as WordOrderPanel;
			}
		}

        public string CssItem
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.item, State);
            }
        }

        public string CssItemFirst
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.itemFirst, State);
            }
		}
        
        public string CssItemMiddle
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.itemMiddle, State);
            }
		}

        /// <summary>
        /// Always asks for the Initial state, so this class does not follow the item's State.
        /// </summary>
        public string CssItemInnerMiddle
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.itemInnerMiddle, (int)StateType.Initial);
            }
        }

        public string CssItemLast
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.itemLast, State);
            }
        }

        /// <summary>
        /// Same lookup as CssItem, so both return the same class.
        /// </summary>
        public string CssItemText
        {
            get
            {
                return WordOrderPanel.GetFieldCssClass((int)CssClassType.item, State);
            }
        }
	}
}
