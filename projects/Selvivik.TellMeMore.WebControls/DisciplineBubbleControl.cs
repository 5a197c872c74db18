using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Security;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls
{
    /// <summary>
    /// This control defined the bubble control of basic disciplines
    /// can display disciplines as a cloud
    /// and originate animation for the disciplines
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior", "Selvivik.TellMeMore.WebControls.Common.TMMEntry.DisciplineBubble.Script.DisciplineBubbleBehavior.js")]
	[HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.DisciplineBubble.Html.DisciplineBubbleControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class DisciplineBubbleControl : AjaxScriptControlBase
    {
		/// <summary>
        /// Gets or sets the Text.
        /// </summary>
        /// <value>The Text.</value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        /// <value>The Title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the TargetId.
        /// </summary>
        /// <value>The TargetId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("targetPositionId")]
        public string TargetObjectId { get; set; }

        /// <summary>
        /// Gets the selfId.
        /// </summary>
        /// <value>The SelfId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("selfId")]
        public string SelfId
        {
            get
            {
                // The client behavior receives its own root element id through selfId.
                return ClientID;
            }
        }

        /// <summary>
        /// Gets the textAreaId.
        /// </summary>
        /// <value>The TextAreaId.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("textAreaId")]
        public string TextAreaId
        {
            get
            {
                // The text area id is derived from ClientID, for example "ctl00_bubble" gives
                // "ctl00_bubbletextArea"; the template has to use the same id.
                return ClientID + "textArea";
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
			base.OnLoad(e);
		}

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Don't forget to call the Script Manager
            ScriptManager.RegisterScriptDescriptors(this);

            base.Render(writer);
        }
	}
}
