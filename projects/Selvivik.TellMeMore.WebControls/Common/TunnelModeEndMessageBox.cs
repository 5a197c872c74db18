namespace Selvivik.TellMeMore.WebControls.Common
{
    using System;
    using System.Globalization;
    using System.Web.UI;

    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.BusinessProcesses.Product;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// This is a PopupWindow wich allows to client to confirm when he wants to quit the tunnel mode
    /// Tunnel Mode is the fact that a non logged-in in user can quit a given product
    /// </summary>
    [ToolboxData("<{0}:TunnelModeEndMessageBox runat=server></{0}:TunnelModeEndMessageBox>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.TunnelModeEndMessageBox.htm", "Selvivik.TellMeMore.WebControls")]
    [Themeable(true)]
    public class TunnelModeEndMessageBox : Control, IPostBackEventHandler
    {
        #region CSSClasses
        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CssClass { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CloseRegionCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CloseButtonCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string TitleCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string ButtonCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string MainRegionCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string LogoRegionCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string LogoCss { get; set;}

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string TextRegionCss { get; set;}

        #endregion

        #region Display bindings
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                // The title comes from the resource table on each read, so it follows the
                // interface language of the current request rather than any value stored on the
                // control.
                return LocalizationUtility.GetResourceString("STR_USER_PROFIL_END_POPUP_TITLE");
            }
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <value>The button text.</value>
        public string ButtonText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_CLOSE");
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                string coursName = string.Empty;
                // The product id is read from the user session on every call; when no product has
                // been chosen it equals SelvivikId.Empty and the course name stays empty.
                SelvivikId productId = new SelvivikId(UserSession.GetSession(SessionType.ProductId));
                if (!productId.Equals(SelvivikId.Empty))
                {
                    // Product settings are looked up in the interface culture, so the course name
                    // shown is the one localized for the learner's interface language.
                    ProductSettings settings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, productId);
                    coursName = settings.CourseName;
                }

                // The resource text is used as a format string with the course name as argument
                // {0}; with no product in session the placeholder is filled with an empty string.
                return String.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_USER_PROFIL_END_POPUP_TEXT"), coursName);
            }
        }
        #endregion

        #region PostBackId Property
        /// <summary>
        /// Gets the post back id.
        /// </summary>
        /// <value>The post back id.</value>
        public string PostBackId
        {
            get
            {
                // The template posts back to UniqueID so that ASP.NET routes the event to
                // RaisePostBackEvent on this control.
                return UniqueID;
            }
        }
        #endregion

        #region RaisePostBackEvent Members
        /// <summary>
        /// When implemented by a class, enables a server control to process an event raised when a form is posted to the server.
        /// </summary>
        /// <param name="eventArgument">A <see cref="T:System.String"/> that represents an optional event argument to be passed to the event handler.</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Leaving tunnel mode is stored for the current user first, and the event argument is
            // ignored: any postback to this control ends tunnel mode.
            CommonUtility.UpdateTunnelModeState(new SelvivikId(UserContext.UserId), false);
            // The parent is updated only when it is a GlobalNavigationBar, so the bar reflects the
            // new state in the same request; with any other parent only the stored state changes.
            GlobalNavigationBar control = this.Parent as GlobalNavigationBar;

            if (control != null)
            {
                control.IsTunnelMode = false;
            }
        }
        #endregion

    }
}
