namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Role Choosing User Control layout
    /// </summary>
    public partial class RoleChoosingUserControl
    {
        /// <summary>
        /// Title label
        /// </summary>
        protected Label lblTitle;

        /// <summary>
        /// Roles list
        /// </summary>
        protected RadioButtonList rblRoles;

        /// <summary>
        /// Confirm button
        /// </summary>
        protected Button btnConfirm;

        /// <summary>
        /// Builds the control tree
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            this.lblTitle = new Label();
            this.lblTitle.ApplyStyleSheetSkin(this.Page);
            this.lblTitle.ID = "lblTitle";
            this.lblTitle.Text = "Please choose a role";

            this.rblRoles = new RadioButtonList();
            this.rblRoles.ApplyStyleSheetSkin(this.Page);
            this.rblRoles.ID = "rblRoles";
            this.rblRoles.CssClass = "roleList";

            this.btnConfirm = new Button();
            this.btnConfirm.ApplyStyleSheetSkin(this.Page);
            this.btnConfirm.ID = "btnConfirm";
            this.btnConfirm.Click += new EventHandler(this.ButtonConfirm_Click);

            IParserAccessor parser = this;
            parser.AddParsedSubObject(this.lblTitle);
            parser.AddParsedSubObject(new LiteralControl("\r\n<fieldset class=\"roleChoosingArea\">\r\n    <legend>Role choose</legend>\r\n    "));
            parser.AddParsedSubObject(this.rblRoles);
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            parser.AddParsedSubObject(this.btnConfirm);
            parser.AddParsedSubObject(new LiteralControl("\r\n</fieldset>"));
        }
    }
}
