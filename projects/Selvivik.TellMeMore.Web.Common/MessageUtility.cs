using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Utility class for using Selvivik message box.
    /// </summary>
    public static class MessageUtility
    {
        #region Tell message interface

        /// <summary>
        /// These message methods have empty bodies and do nothing.
        /// </summary>
        public static void Inform(Control control, string message)
        { }

        public static void Warn(Control control, string message)
        { }

        public static void Error(Control control, string message)
        { }
        #endregion Tell message interface

        #region Confirm interface
        /// <summary>
        /// Register a JavaScript confirm message box when the register object is clicked. If user click "cancel" button on message box, a server post back is canceled.
        /// </summary>
        /// <param name="message">will follow the register object</param>
        public static void RegisterConfirmScript(WebControl control, string message)
        {
            // The message is JavaScript-encoded before it goes inside single quotes. Returning
            // false from confirm stops the click and the postback. Attributes.Add with the same
            // key replaces any onclick set earlier.
            control.Attributes.Add("onclick", "return confirm('" + HttpUtility.JavaScriptStringEncode(message) + "');");
        }

        /// <summary>
        /// Register a JavaScript confirm message box when the register object is clicked. If user click "cancel" button on message box, a server post back is canceled.
        /// </summary>
        /// <param name="message">will follow the register object</param>
        public static void RegisterConfirmScript(HtmlControl control, string message)
        {
            control.Attributes.Add("onclick", "return confirm('" + HttpUtility.JavaScriptStringEncode(message) + "');");
        }
        #endregion Confirm interface

        #region Set Message Bar

        public static void SetMessageBar(Control control, SelvivikMessageBar messageBar)
        {
            // The page's master must implement IMasterPage. Otherwise the cast gives null and the
            // assignment throws.
            IMasterPage pageMaster = control.Page.Master as IMasterPage;
            pageMaster.MessageBar = messageBar;
        }
        #endregion
    }
}
