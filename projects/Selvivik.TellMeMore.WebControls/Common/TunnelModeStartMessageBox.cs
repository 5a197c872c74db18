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
    /// Class to provides a mesage when a client enters into a product via tunnel mode
    /// Tunnel Mode is the situation for a non logged-in user to run a product
    /// </summary>
    [ToolboxData("<{0}:TunnelModeStartMessageBox runat=server></{0}:TunnelModeStartMessageBox>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.TunnelModeStartMessageBox.htm", "Selvivik.TellMeMore.WebControls")]
    [Themeable(true)]
    public class TunnelModeStartMessageBox : Control, IPostBackEventHandler
    {
        #region Fields (1)

        /// <summary>
        /// This is the exact event argument the template sends when the check box is ticked; any
        /// other value, including null or empty, is treated as unticked.
        /// </summary>
        private const string CHECK_BOX_CHECKED_VALUE = "true";

        #endregion

        #region CSSProperties

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CssClass { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string TitleCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string ButtonCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string MainRegionCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string FooterCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string LogoCss { get; set; }
        
        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CheckBoxRegionCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>        
        public string CheckBoxTitleCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CheckBoxCss { get; set; }
 
        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CheckBoxTitleMiddleCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CheckBoxTitleInnerCss { get; set; }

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
                return LocalizationUtility.GetResourceString("STR_USER_PROFIL_START_POPUP_TITLE");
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
                return LocalizationUtility.GetResourceString("STR_START_IN_BEGINNER_MODE_BUTTON");
            }
        }

        /// <summary>
        /// Gets the check box title.
        /// </summary>
        /// <value>The check box title.</value>
        public string CheckBoxTitle
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_USER_PROFIL_EXPERT_MODE");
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
                // The product id is read from the user session; when no product is chosen it
                // equals SelvivikId.Empty and {0} in the text is filled with an empty string.
                SelvivikId productId = new SelvivikId(UserSession.GetSession(SessionType.ProductId));
                if (!productId.Equals(SelvivikId.Empty))
                {
                    ProductSettings settings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, productId);
                    coursName = settings.CourseName;
                }

                return String.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_USER_PROFIL_START_POPUP_TEXT"), coursName);
            }
        }

        /// <summary>
        /// Gets the name of the check box.
        /// </summary>
        /// <value>The name of the check box.</value>
        public string CheckBoxName
        {
            get
            {
                // The check box name is derived from ClientID, so it stays unique when several
                // message boxes appear on one page, for example "ctl00_box" gives "ctl00_box_c".
                return ClientID + "_c";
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
            // Tunnel mode is kept unless the check box value arrives, so a missing or unexpected
            // argument leaves the user in tunnel mode.
            bool isTunnelMode = true;
            if (eventArgument == CHECK_BOX_CHECKED_VALUE)
            {
                isTunnelMode = false;
            }

            // The new state is stored for the user before the parent bar is updated, so the stored
            // value and the bar agree within this request.
            CommonUtility.UpdateTunnelModeState(new SelvivikId(UserContext.UserId), isTunnelMode);
            GlobalNavigationBar control = this.Parent as GlobalNavigationBar;

            if (control != null)
            {
                control.IsTunnelMode = isTunnelMode;
            }
        }
        #endregion
    }
}
