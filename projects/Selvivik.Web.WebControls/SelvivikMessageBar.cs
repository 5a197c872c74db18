/*
 * Server control that shows a status message in a span it renders and fills on the client.
 * AddAttributesToRender colors the outer tag green for Inform and red for Warn or Error.
 * RenderContents writes an empty span with MessageBarClientId and registers a startup script that
 * sets that span's innerHTML to the JavaScript-encoded Text. Inform, Warn and Error set the text,
 * and the last two also set the type.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    public class SelvivikMessageBar : WebControl
    {
        /// <summary>
        /// Id of the span that the startup script looks up; two bars left with this default share
        /// the same id.
        /// </summary>
        private string _messageBarClientId = "selvivikMessageBar";

        #region constent string variables

        private const string STYLE_COLOR_GREEN = "green";

        private const string STYLE_COLOR_RED = "red";

        #endregion

        private string text = string.Empty;

        private MessageType messageType;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public MessageType MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }

        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // Any type other than Inform, Warn or Error adds no color.
            switch (messageType)
            {
                case MessageType.Inform:
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Color, STYLE_COLOR_GREEN);
                    break;
                case MessageType.Warn:
                case MessageType.Error:
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Color, STYLE_COLOR_RED);
                    break;
            }
        }

        #region System Event

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            writer.Write(String.Format(CultureInfo.CurrentCulture, "<span id=\"{0}\"></span>", _messageBarClientId));
            // JavaScriptStringEncode escapes quotes and backslashes so the text fits inside the
            // single-quoted literal; the leading semicolon separates this script from any script
            // before it.
            string wholeScript = string.Format(CultureInfo.CurrentCulture, ";document.getElementById('{0}').innerHTML='{1}';", _messageBarClientId, HttpUtility.JavaScriptStringEncode(text));
            // A new Guid key on each render means each call registers its own script instead of
            // replacing an earlier one.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), Guid.NewGuid().ToString(), wholeScript, true);
        }

        #endregion

        #region Client Method Section
        /// <summary>
        /// client Id will be retrieve at client side by GetElementById
        /// </summary>
        public string MessageBarClientId
        {
            get { return _messageBarClientId; }
            set { _messageBarClientId = value; }
        }

        public void Inform(string msg)
        {
            text = msg;
        }

        public void Warn(string msg)
        {
            text = msg;
            messageType = MessageType.Warn;
        }

        public void Error(string msg)
        {
            text = msg;
            messageType = MessageType.Error;
        }

        #endregion
    }
}
