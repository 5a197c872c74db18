/*
 * A drag-and-drop panel that adds two client values. Index is sent as index and defaults to -1;
 * CorrectionButtonId is sent as correctionButtonId and is null until set. Nothing here reads
 * either value on the server.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Utility;
using AjaxControlToolkit;
namespace Selvivik.TellMeMore.WebControls.Learning
{
	[ClientScriptResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior",
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationPanel.Script.WordAssociationPanelBehavior.js"
    )]
    [ToolboxData("<{0}:WordAssociationPanel runat=server></{0}:WordAssociationPanel>")]
    [HtmlTemplateResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationPanel.Html.WordAssociationPanel.htm",
		"Selvivik.TellMeMore.WebControls"
    )]  
    public class WordAssociationPanel : DragAndDropPanel
    {
		private int _index = -1;

        [PartialSerializable, ExtenderControlProperty, ClientPropertyName("index")]
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}

        /// <summary>
        /// Holds an ID string exactly as given; no lookup or ClientID conversion happens here.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get;
            set;
        }
	}
}
