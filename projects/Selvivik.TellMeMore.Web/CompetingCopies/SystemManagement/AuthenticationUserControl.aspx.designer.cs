namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.Web.WebControls;

    /// <summary>
    /// Authentication User Control layout
    /// </summary>
    public partial class AuthenticationUserControl
    {
        /// <summary>
        /// Log on box
        /// </summary>
        protected SelvivikBox tmmBoxLogOn;

        /// <summary>
        /// User name label
        /// </summary>
        protected Label lblUserName;

        /// <summary>
        /// User name text box
        /// </summary>
        protected TextBox tbUserName;

        /// <summary>
        /// Password label
        /// </summary>
        protected Label lblPassword;

        /// <summary>
        /// Password text box
        /// </summary>
        protected TextBox tbPassword;

        /// <summary>
        /// Login button
        /// </summary>
        protected SelvivikButton btnLogin;

        /// <summary>
        /// Forgotten user name link
        /// </summary>
        protected HyperLink hlForgottenUserName;

        /// <summary>
        /// Forgotten password link
        /// </summary>
        protected HyperLink hlForgottenPassword;

        /// <summary>
        /// Builds the control tree
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            this.lblUserName = new Label();
            this.lblUserName.ApplyStyleSheetSkin(this.Page);
            this.lblUserName.ID = "lblUserName";

            this.tbUserName = new TextBox();
            this.tbUserName.ApplyStyleSheetSkin(this.Page);
            this.tbUserName.ID = "tbUserName";
            this.tbUserName.CssClass = "loginTextBox";

            this.lblPassword = new Label();
            this.lblPassword.ApplyStyleSheetSkin(this.Page);
            this.lblPassword.ID = "lblPassword";

            this.tbPassword = new TextBox();
            this.tbPassword.ApplyStyleSheetSkin(this.Page);
            this.tbPassword.ID = "tbPassword";
            this.tbPassword.CssClass = "loginTextBox";
            this.tbPassword.TextMode = TextBoxMode.Password;

            this.btnLogin = new SelvivikButton();
            ((Control)this.btnLogin).ApplyStyleSheetSkin(this.Page);
            ((Control)this.btnLogin).ID = "btnLogin";
            this.btnLogin.Click += new EventHandler(this.ButtonLogin_Click);

            this.hlForgottenUserName = new HyperLink();
            this.hlForgottenUserName.ApplyStyleSheetSkin(this.Page);
            this.hlForgottenUserName.ID = "hlForgottenUserName";
            this.hlForgottenUserName.NavigateUrl = "#";
            this.hlForgottenUserName.Text = "Forget user name";

            this.hlForgottenPassword = new HyperLink();
            this.hlForgottenPassword.ApplyStyleSheetSkin(this.Page);
            this.hlForgottenPassword.ID = "hlForgottenPassword";
            this.hlForgottenPassword.NavigateUrl = "#";
            this.hlForgottenPassword.Text = "Forget password";

            this.tmmBoxLogOn = new SelvivikBox();
            ((Control)this.tmmBoxLogOn).ApplyStyleSheetSkin(this.Page);
            ((Control)this.tmmBoxLogOn).ID = "tmmBoxLogOn";
            this.tmmBoxLogOn.Title = "Login";
            this.tmmBoxLogOn.BoxWidth = new Unit(300d, UnitType.Pixel);

            IParserAccessor boxParser = this.tmmBoxLogOn;
            boxParser.AddParsedSubObject(new LiteralControl("\r\n    <div class=\"loginContent\">\r\n        <div>"));
            boxParser.AddParsedSubObject(this.lblUserName);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n        <div>"));
            boxParser.AddParsedSubObject(this.tbUserName);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n        <div>"));
            boxParser.AddParsedSubObject(this.lblPassword);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n        <div>"));
            boxParser.AddParsedSubObject(this.tbPassword);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n        <div class=\"loginButton\">\r\n            "));
            boxParser.AddParsedSubObject(this.btnLogin);
            boxParser.AddParsedSubObject(new LiteralControl("\r\n        </div>\r\n        <div>"));
            boxParser.AddParsedSubObject(this.hlForgottenUserName);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n        <div>"));
            boxParser.AddParsedSubObject(this.hlForgottenPassword);
            boxParser.AddParsedSubObject(new LiteralControl("</div>\r\n    </div>\r\n"));

            IParserAccessor parser = this;
            parser.AddParsedSubObject(this.tmmBoxLogOn);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }
    }
}
