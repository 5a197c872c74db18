/*
 * Server-side half of a speech balloon with a client-side script component. It sends the client
 * its object id, the id of the text element, the text and a visibility flag. VisibleString turns
 * that flag into a CSS visibility value for the server side. Descriptors are registered during
 * pre-render.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;

using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SpeechBalloon.SpeechBalloon.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:SpeechBalloon runat=server></{0}:SpeechBalloon>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SpeechBalloon.SpeechBalloon.js")]
    public class SpeechBalloon : AjaxScriptControlBase
    {
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return this.ClientID; }
        }

        #region ClientProperties
        /// <summary>
        /// Derived by appending _t to ClientID. For example, ClientID ctl00_b gives ctl00_b_t. It
        /// is sent to the client as textId.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("textId")]
        public string TextId
        {
            get { return this.ClientID + "_t"; }
        }

        [ClientPropertyName("text")]
        [ExtenderControlProperty()]
        public string Text { get; set; }


        /// <summary>
        /// Kept separate from the inherited Visible, so the balloon can be sent hidden to the
        /// client instead of being left out of the output.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("visible")]
        public bool VisibleControl { get; set; }

        /// <summary>
        /// Maps VisibleControl to a CSS visibility value: true gives visible, false gives hidden.
        /// </summary>
        public string VisibleString
        {
            get
            {
                if (this.VisibleControl)
                    return "visible";
                return "hidden";
            }
        }
        #endregion ClientProperties

        #region Overrides
        /// <summary>
        /// On PreRender
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Registers the descriptors after base pre-render, so text and visibility set earlier
            // in the page cycle reach the client.
            base.OnPreRender(e);
            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        #endregion Overrides
    }
}
