namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Disconnection User Control layout
    /// </summary>
    public partial class DisconnectionUserControl
    {
        /// <summary>
        /// Disconnect link button
        /// </summary>
        protected LinkButton lbnDisconnect;

        /// <summary>
        /// Builds the control tree
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            this.lbnDisconnect = new LinkButton();
            this.lbnDisconnect.ApplyStyleSheetSkin(this.Page);
            this.lbnDisconnect.ID = "lbnDisconnect";
            this.lbnDisconnect.CausesValidation = false;
            this.lbnDisconnect.Click += new EventHandler(this.LinkButtonDisconnect_Click);

            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl("\r\n<ul class=\"topNav\">\r\n    <li class=\"EBank\"><a href=\"#\"><span>Boutique TELL ME MORE</span></a></li>\r\n    <li>\r\n        "));
            parser.AddParsedSubObject(this.lbnDisconnect);
            parser.AddParsedSubObject(new LiteralControl("\r\n    </li>\r\n    <li><a href=\"javascript:void(0)\">Help</a></li>\r\n</ul>\r\n"));
        }
    }
}
