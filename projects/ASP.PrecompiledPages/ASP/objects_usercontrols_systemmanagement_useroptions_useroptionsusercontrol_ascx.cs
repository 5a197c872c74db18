/*
 * Builds the user options control and writes its full HTML layout. It covers an account block
 * (user name, personal information, licence placeholder) and a configuration block (speech
 * recognition, rules, interface language, tunnel mode). Each __BuildControl method creates one
 * control, stores it in its inherited field, applies the page skin, sets the ID and any fixed
 * properties, and panel builders call the builders of their own children. __BuildControlTree, run
 * from FrameworkInitialize, appends thirty-four top-level children in a fixed order and installs
 * __Render__control1, which renders each child by its position in Controls. Four sections each
 * pair a header and content panel through an AjaxControlToolkit CollapsiblePanelExtender.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Selvivik.TellMeMore.Web.Common;
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.Web.SystemManagement;
    
    
    /// <summary>
    /// UserOptionsUserControl class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx : UserOptionsUserControl {
        
        /// <summary>
        /// One flag shared by every instance of this control; the constructor turns it on the first
        /// time and nothing here turns it off.
        /// </summary>
        private static bool @__initialized;
        
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx() {
            // The path of the .ascx this class builds, relative to the application root.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/UserOptions/UserOptionsUserControl.ascx";
            // True only for the first instance constructed; later instances skip the assignment.
            if ((global::ASP.objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property, Type <see cref="T:System.Web.Profile.DefaultProfile" />.
        /// </remarks>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The profile is cast to DefaultProfile, so it only works while that is the
                // profile type in use.
                return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property, Type <see cref="T:global_asax" />.
        /// </remarks>
        protected global_asax ApplicationInstance {
            get {
                // The application instance is cast to global_asax, the application class of this
                // site.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the callback extender, which becomes Controls[0]. The render method writes it
        /// first, ahead of the inline script and outside every layout div. Only the skin and the ID
        /// are set on it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.Web.Common.BasePageExtender @__BuildControltmmCallbackExtender() {
            global::Selvivik.TellMeMore.Web.Common.BasePageExtender @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.Web.Common.BasePageExtender();
            // Storing the control in the field before setting its properties lets code in
            // UserOptionsUserControl reach it by that field. The same pattern is used in each
            // builder below.
            this.tmmCallbackExtender = @__ctrl;
            // The page's skin is applied before the ID is set and before any explicit property.
            // Properties set after this line override the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmCallbackExtender";
            return @__ctrl;
        }
        
        /// <summary>
        /// Becomes Controls[1]; the render method places it inside the &lt;h2&gt; of the title div.
        /// Like every label builder here, it sets no text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[2], written as the &lt;h1&gt; heading of the first information block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblInfoTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInfoTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInfoTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[3]. The render method writes it at the top of &lt;ul class="question1"&gt;,
        /// before any list item. It is appended ahead of the two panels it controls and knows them
        /// only by ID strings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::AjaxControlToolkit.CollapsiblePanelExtender @__BuildControlcpeUserName() {
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl;
            @__ctrl = new global::AjaxControlToolkit.CollapsiblePanelExtender();
            this.cpeUserName = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "cpeUserName";
            // TargetControlID, ExpandControlID and CollapseControlID name sibling panels by server
            // ID. They must match the IDs given in __BuildControlpnlUserNameContent and
            // __BuildControlpnlUserNameHeader, or the extender cannot find its panels.
            @__ctrl.TargetControlID = "pnlUserNameContent";
            // One header panel serves as both expand and collapse trigger, so each click on it
            // flips the section between open and closed.
            @__ctrl.ExpandControlID = "pnlUserNameHeader";
            @__ctrl.CollapseControlID = "pnlUserNameHeader";
            // ScrollContents false leaves the panel without a scroll bar.
            @__ctrl.ScrollContents = false;
            // The section starts collapsed. SuppressPostBack keeps a click on the header on the
            // client instead of posting the page back.
            @__ctrl.Collapsed = true;
            // The section opens and closes in height, not width.
            @__ctrl.ExpandDirection = global::AjaxControlToolkit.CollapsiblePanelExpandDirection.Vertical;
            @__ctrl.SuppressPostBack = true;
            // Empty text settings mean the extender does not swap any label text when the section
            // expands or collapses.
            @__ctrl.TextLabelID = "";
            @__ctrl.CollapsedText = "";
            @__ctrl.ExpandedText = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[4], written inside a &lt;span&gt; and followed by a colon between non-breaking
        /// spaces.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblIdTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblIdTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblIdTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[5], written right after that span in the same list item, so title and user name
        /// read as one line.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblUserName() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblUserName = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblUserName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Not a top-level child. __BuildControlpnlUserNameHeader appends it to the header panel,
        /// so it has no index in this control's Controls and the render method never reaches it
        /// directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblModifyUserName() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblModifyUserName = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblModifyUserName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[6], written in &lt;li class="answer"&gt;. The panel has no render delegate of
        /// its own, so its three children render in the order appended: whitespace,
        /// lblModifyUserName, whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlUserNameHeader() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlUserNameHeader = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlUserNameHeader";
            // The "modifier" CSS class styles the header that toggles the user name section.
            @__ctrl.CssClass = "modifier";
            // This accessor fills the panel's own Controls collection, not the user control's, so
            // nothing added here shifts the indexes used by __Render__control1.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblModifyUserName();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// Label shown before the colon and the user name input, as the first control inside the
        /// content panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblNewUserNameTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblNewUserNameTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblNewUserNameTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// The save button of the user name section. __Render__control1 reads this field to write
        /// the button's ClientID into enableUserNameSaveButton, so the field has to be set before
        /// rendering, which FrameworkInitialize ensures.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControltmmSaveUserName() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSaveUserName = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSaveUserName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[7], written inside &lt;li class="vessel"&gt;, which is hidden with
        /// display:none. The save button is appended between the literal that opens &lt;div
        /// class="buttonArea"&gt; and the literal that closes it, and it has to stay there to
        /// remain inside that div.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlUserNameContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlUserNameContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlUserNameContent";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblNewUserNameTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            // The plain input named "username" is not a server control. Client script reads its
            // value through getElementsByName("username")[0], so the name must stay unique on the
            // page. maxlength caps the entry at 40 characters in the browser only.
            // onpropertychange calls enableUserNameSaveButton to enable the save button as the
            // text changes.
            @__ctrl3 = new global::System.Web.UI.LiteralControl("&nbsp;:<input type=\"text\" id=\"username\"\r\n                                name=\"username\" maxlength=40 onpropertychange=\"enableUserNameSaveButton()\"/>\r\n                            <div class=\"buttonArea\">");
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl4;
            @__ctrl4 = this.@__BuildControltmmSaveUserName();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new global::System.Web.UI.LiteralControl("</div>\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl5);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[8], written in the fieldset legend just before the registration link.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblPersonalInfoTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblPersonalInfoTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblPersonalInfoTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[9], written inside &lt;div class="text"&gt; under that legend.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblPersonalInfoDesc() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblPersonalInfoDesc = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblPersonalInfoDesc";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[10], the only content of the list item in &lt;ul class="question2"&gt;.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblLicenceNoTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblLicenceNoTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblLicenceNoTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[11]. The render method writes it after the closing &lt;/li&gt; but still inside
        /// &lt;ul class="question2"&gt;. Controls added to it at run time therefore appear directly
        /// in that list, not in a list item.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlphLicenceNo() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.phLicenceNo = @__ctrl;
            // No skin is applied here, unlike the other children. The placeholder is a slot for
            // content added at run time.
            @__ctrl.ID = "phLicenceNo";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[12], the &lt;h1&gt; heading of the second information block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblConfigurationTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblConfigurationTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblConfigurationTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[13], written at the top of &lt;ul class="question3"&gt; in the same way
        /// cpeUserName opens its list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::AjaxControlToolkit.CollapsiblePanelExtender @__BuildControlcpeSpeechReco() {
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl;
            @__ctrl = new global::AjaxControlToolkit.CollapsiblePanelExtender();
            this.cpeSpeechReco = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "cpeSpeechReco";
            // Panel IDs must match pnlSpeechRecoContent and pnlSpeechRecoHeader. The header both
            // expands and collapses the section.
            @__ctrl.TargetControlID = "pnlSpeechRecoContent";
            @__ctrl.ExpandControlID = "pnlSpeechRecoHeader";
            @__ctrl.CollapseControlID = "pnlSpeechRecoHeader";
            // Apart from the IDs, this block repeats the settings of cpeUserName: no scroll bar,
            // starts collapsed, vertical, no postback and no label text swap.
            @__ctrl.ScrollContents = false;
            @__ctrl.Collapsed = true;
            @__ctrl.ExpandDirection = global::AjaxControlToolkit.CollapsiblePanelExpandDirection.Vertical;
            @__ctrl.SuppressPostBack = true;
            @__ctrl.TextLabelID = "";
            @__ctrl.CollapsedText = "";
            @__ctrl.ExpandedText = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[14], alone in the first list item of the speech recognition block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechReco() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechReco = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechReco";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[15]; the render method joins it to Controls[16], lblSpeechRecoDifficultyLevel,
        /// with a colon between non-breaking spaces.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoDifficultyLevelTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoDifficultyLevelTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoDifficultyLevelTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoDifficultyLevel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoDifficultyLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoDifficultyLevel";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[17], joined to Controls[18] by a plain colon inside a list item styled
        /// display:none. Both labels are sent to the browser, but that style keeps them out of
        /// view.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoStatusTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoStatusTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoStatusTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoStatus() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoStatus = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoStatus";
            return @__ctrl;
        }
        
        /// <summary>
        /// Child of pnlSpeechRecoHeader, so it takes no index in this control's Controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblModifySpeechReco() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblModifySpeechReco = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblModifySpeechReco";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[19], written in the answer list item of the speech recognition block; it
        /// toggles pnlSpeechRecoContent through cpeSpeechReco.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlSpeechRecoHeader() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSpeechRecoHeader = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSpeechRecoHeader";
            @__ctrl.CssClass = "modifier";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblModifySpeechReco();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// First label inside pnlSpeechRecoContent, above the level choice.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoDifficultyLevelDesc() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoDifficultyLevelDesc = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoDifficultyLevelDesc";
            return @__ctrl;
        }
        
        /// <summary>
        /// Holds the level choice and stays visible, unlike the status container built below it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__BuildControltmmSpeechRecoLevelContainer() {
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer();
            this.tmmSpeechRecoLevelContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSpeechRecoLevelContainer";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblSpeechRecoStatusModifyTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblSpeechRecoStatusModifyTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSpeechRecoStatusModifyTitle";
            // Hidden from the start, together with tmmSpeechRecoStatusContainer. A hidden control
            // renders nothing, so only the level choice shows unless something makes these
            // visible.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__BuildControltmmSpeechRecoStatusContainer() {
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer();
            this.tmmSpeechRecoStatusContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSpeechRecoStatusContainer";
            // Starts hidden. See lblSpeechRecoStatusModifyTitle.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControltmmSaveSpeechReco() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSaveSpeechReco = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSaveSpeechReco";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[20], written in &lt;li class="vesselSpecial1"&gt;, hidden with display:none. It
        /// appends the description, level container, status title, status container and save
        /// button, with whitespace literals between them. The two status controls keep their places
        /// in the panel's Controls but render nothing while Visible is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlSpeechRecoContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSpeechRecoContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSpeechRecoContent";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            // Whitespace only; it keeps the panel's HTML laid out as in the markup and carries no
            // content.
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            \r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblSpeechRecoDifficultyLevelDesc();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl4;
            @__ctrl4 = this.@__BuildControltmmSpeechRecoLevelContainer();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new global::System.Web.UI.LiteralControl("\r\n                            \r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.Label @__ctrl6;
            @__ctrl6 = this.@__BuildControllblSpeechRecoStatusModifyTitle();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl7);
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl8;
            @__ctrl8 = this.@__BuildControltmmSpeechRecoStatusContainer();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = new global::System.Web.UI.LiteralControl("\r\n                            <div class=\"buttonArea\">");
            @__parser.AddParsedSubObject(@__ctrl9);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl10;
            @__ctrl10 = this.@__BuildControltmmSaveSpeechReco();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = new global::System.Web.UI.LiteralControl("</div>\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl11);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[21], written at the top of &lt;ul class="question4"&gt;. It uses the same
        /// settings as the other three extenders; only the IDs differ.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::AjaxControlToolkit.CollapsiblePanelExtender @__BuildControlcpeRules() {
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl;
            @__ctrl = new global::AjaxControlToolkit.CollapsiblePanelExtender();
            this.cpeRules = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "cpeRules";
            // Panel IDs must match pnlRulesContent and pnlRulesHeader. The markup also gives the
            // surrounding list item the id rulesContent.
            @__ctrl.TargetControlID = "pnlRulesContent";
            @__ctrl.ExpandControlID = "pnlRulesHeader";
            @__ctrl.CollapseControlID = "pnlRulesHeader";
            @__ctrl.ScrollContents = false;
            @__ctrl.Collapsed = true;
            @__ctrl.ExpandDirection = global::AjaxControlToolkit.CollapsiblePanelExpandDirection.Vertical;
            @__ctrl.SuppressPostBack = true;
            @__ctrl.TextLabelID = "";
            @__ctrl.CollapsedText = "";
            @__ctrl.ExpandedText = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[22], alone in a list item; Controls[23], lblRules, follows in the next one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblRulesTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblRulesTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblRulesTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblRules() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblRules = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblRules";
            return @__ctrl;
        }
        
        /// <summary>
        /// Child of pnlRulesHeader, not of this control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblModifyRules() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblModifyRules = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblModifyRules";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[24], in the answer list item; it toggles pnlRulesContent through cpeRules.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlRulesHeader() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlRulesHeader = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlRulesHeader";
            @__ctrl.CssClass = "modifier";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblModifyRules();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// Description above the rules choice, the first label in pnlRulesContent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblModifyRulesDesc() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblModifyRulesDesc = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblModifyRulesDesc";
            return @__ctrl;
        }
        
        /// <summary>
        /// The rules choice; the save button follows it inside the buttonArea div.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__BuildControltmmRulesRadioButtonItemContainer() {
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer();
            this.tmmRulesRadioButtonItemContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmRulesRadioButtonItemContainer";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControltmmSaveRules() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSaveRules = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSaveRules";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[25], written in the list item with id rulesContent and class vesselSpecial2,
        /// hidden with display:none. Its children render in order: whitespace, description, choice
        /// container, buttonArea opening, save button, closing literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlRulesContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlRulesContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlRulesContent";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblModifyRulesDesc();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl4;
            @__ctrl4 = this.@__BuildControltmmRulesRadioButtonItemContainer();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new global::System.Web.UI.LiteralControl("\r\n                            <div class=\"buttonArea\">");
            @__parser.AddParsedSubObject(@__ctrl5);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl6;
            @__ctrl6 = this.@__BuildControltmmSaveRules();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = new global::System.Web.UI.LiteralControl("</div>\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl7);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[26], written at the top of &lt;ul class="question6"&gt;, with the same settings
        /// as the other extenders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::AjaxControlToolkit.CollapsiblePanelExtender @__BuildControlcpeInterfaceLanguage() {
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl;
            @__ctrl = new global::AjaxControlToolkit.CollapsiblePanelExtender();
            this.cpeInterfaceLanguage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "cpeInterfaceLanguage";
            // Panel IDs must match pnlInterfaceLanguageContent and pnlInterfaceLanguageHeader.
            @__ctrl.TargetControlID = "pnlInterfaceLanguageContent";
            @__ctrl.ExpandControlID = "pnlInterfaceLanguageHeader";
            @__ctrl.CollapseControlID = "pnlInterfaceLanguageHeader";
            @__ctrl.ScrollContents = false;
            @__ctrl.Collapsed = true;
            @__ctrl.ExpandDirection = global::AjaxControlToolkit.CollapsiblePanelExpandDirection.Vertical;
            @__ctrl.SuppressPostBack = true;
            @__ctrl.TextLabelID = "";
            @__ctrl.CollapsedText = "";
            @__ctrl.ExpandedText = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[27]; Controls[28], lblInterfaceLanguage, follows in the next list item.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblInterfaceLanguageTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInterfaceLanguageTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInterfaceLanguageTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblInterfaceLanguage() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblInterfaceLanguage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInterfaceLanguage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Child of pnlInterfaceLanguageHeader, not of this control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblModifyInterfaceLanguage() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblModifyInterfaceLanguage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblModifyInterfaceLanguage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[29], in the answer list item; it toggles pnlInterfaceLanguageContent through
        /// cpeInterfaceLanguage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlInterfaceLanguageHeader() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlInterfaceLanguageHeader = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlInterfaceLanguageHeader";
            @__ctrl.CssClass = "modifier";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblModifyInterfaceLanguage();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// The language choice, the first control in pnlInterfaceLanguageContent; no description
        /// label precedes it, unlike the rules and speech recognition panels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__BuildControltmmInterfaceLanguageContainer() {
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl;
            @__ctrl = new global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer();
            this.tmmInterfaceLanguageContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmInterfaceLanguageContainer";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControltmmSaveInterfaceLanguage() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmSaveInterfaceLanguage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSaveInterfaceLanguage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[30], written in &lt;li class="vesselSpecial4"&gt;, hidden with display:none.
        /// Its children: whitespace, language container, buttonArea opening, save button, closing
        /// literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlInterfaceLanguageContent() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlInterfaceLanguageContent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlInterfaceLanguageContent";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl("\r\n                            ");
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer @__ctrl2;
            @__ctrl2 = this.@__BuildControltmmInterfaceLanguageContainer();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl("\r\n                            <div class=\"buttonArea\">");
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl4;
            @__ctrl4 = this.@__BuildControltmmSaveInterfaceLanguage();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new global::System.Web.UI.LiteralControl("</div>\r\n                        ");
            @__parser.AddParsedSubObject(@__ctrl5);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[31], written in the legend of the tunnel mode fieldset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblTunnelModeTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblTunnelModeTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTunnelModeTitle";
            // The "text" CSS class is set here only; the other labels take their look from the
            // skin.
            @__ctrl.CssClass = "text";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[32], written in the same legend right after its title. Tunnel mode has no
        /// extender or panels, so this button always sits in the page rather than in a collapsible
        /// section.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton @__BuildControltmmActivateTunnelMode() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.tmmActivateTunnelMode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmActivateTunnelMode";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[33], the last top-level child, inside &lt;div class="text"&gt; of the tunnel
        /// mode fieldset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblTunnelModeDesc() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblTunnelModeDesc = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTunnelModeDesc";
            return @__ctrl;
        }
        
        /// <summary>
        /// Appends the thirty-four top-level children in the order __Render__control1 expects, then
        /// installs that method as the renderer. Labels and buttons that sit inside panels are not
        /// appended here; each panel builder appends its own.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx @__ctrl) {
            global::Selvivik.TellMeMore.Web.Common.BasePageExtender @__ctrl1;
            // The extender is built before the accessor is obtained. The order does not matter,
            // because a control joins the tree only when AddParsedSubObject is called.
            @__ctrl1 = this.@__BuildControltmmCallbackExtender();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // First append, so this control is Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.@__BuildControllblInfoTitle();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Each collapsible section is appended as its extender, then its labels, then its
            // header panel, and last its content panel.
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl4;
            @__ctrl4 = this.@__BuildControlcpeUserName();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.Label @__ctrl5;
            @__ctrl5 = this.@__BuildControllblIdTitle();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.Label @__ctrl6;
            @__ctrl6 = this.@__BuildControllblUserName();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.Panel @__ctrl7;
            @__ctrl7 = this.@__BuildControlpnlUserNameHeader();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.Panel @__ctrl8;
            @__ctrl8 = this.@__BuildControlpnlUserNameContent();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.Label @__ctrl9;
            @__ctrl9 = this.@__BuildControllblPersonalInfoTitle();
            @__parser.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.Label @__ctrl10;
            @__ctrl10 = this.@__BuildControllblPersonalInfoDesc();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.WebControls.Label @__ctrl11;
            @__ctrl11 = this.@__BuildControllblLicenceNoTitle();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl12;
            @__ctrl12 = this.@__BuildControlphLicenceNo();
            @__parser.AddParsedSubObject(@__ctrl12);
            global::System.Web.UI.WebControls.Label @__ctrl13;
            @__ctrl13 = this.@__BuildControllblConfigurationTitle();
            @__parser.AddParsedSubObject(@__ctrl13);
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl14;
            @__ctrl14 = this.@__BuildControlcpeSpeechReco();
            @__parser.AddParsedSubObject(@__ctrl14);
            global::System.Web.UI.WebControls.Label @__ctrl15;
            @__ctrl15 = this.@__BuildControllblSpeechReco();
            @__parser.AddParsedSubObject(@__ctrl15);
            global::System.Web.UI.WebControls.Label @__ctrl16;
            @__ctrl16 = this.@__BuildControllblSpeechRecoDifficultyLevelTitle();
            @__parser.AddParsedSubObject(@__ctrl16);
            global::System.Web.UI.WebControls.Label @__ctrl17;
            @__ctrl17 = this.@__BuildControllblSpeechRecoDifficultyLevel();
            @__parser.AddParsedSubObject(@__ctrl17);
            global::System.Web.UI.WebControls.Label @__ctrl18;
            @__ctrl18 = this.@__BuildControllblSpeechRecoStatusTitle();
            @__parser.AddParsedSubObject(@__ctrl18);
            global::System.Web.UI.WebControls.Label @__ctrl19;
            @__ctrl19 = this.@__BuildControllblSpeechRecoStatus();
            @__parser.AddParsedSubObject(@__ctrl19);
            global::System.Web.UI.WebControls.Panel @__ctrl20;
            @__ctrl20 = this.@__BuildControlpnlSpeechRecoHeader();
            @__parser.AddParsedSubObject(@__ctrl20);
            global::System.Web.UI.WebControls.Panel @__ctrl21;
            @__ctrl21 = this.@__BuildControlpnlSpeechRecoContent();
            @__parser.AddParsedSubObject(@__ctrl21);
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl22;
            @__ctrl22 = this.@__BuildControlcpeRules();
            @__parser.AddParsedSubObject(@__ctrl22);
            global::System.Web.UI.WebControls.Label @__ctrl23;
            @__ctrl23 = this.@__BuildControllblRulesTitle();
            @__parser.AddParsedSubObject(@__ctrl23);
            global::System.Web.UI.WebControls.Label @__ctrl24;
            @__ctrl24 = this.@__BuildControllblRules();
            @__parser.AddParsedSubObject(@__ctrl24);
            global::System.Web.UI.WebControls.Panel @__ctrl25;
            @__ctrl25 = this.@__BuildControlpnlRulesHeader();
            @__parser.AddParsedSubObject(@__ctrl25);
            global::System.Web.UI.WebControls.Panel @__ctrl26;
            @__ctrl26 = this.@__BuildControlpnlRulesContent();
            @__parser.AddParsedSubObject(@__ctrl26);
            global::AjaxControlToolkit.CollapsiblePanelExtender @__ctrl27;
            @__ctrl27 = this.@__BuildControlcpeInterfaceLanguage();
            @__parser.AddParsedSubObject(@__ctrl27);
            global::System.Web.UI.WebControls.Label @__ctrl28;
            @__ctrl28 = this.@__BuildControllblInterfaceLanguageTitle();
            @__parser.AddParsedSubObject(@__ctrl28);
            global::System.Web.UI.WebControls.Label @__ctrl29;
            @__ctrl29 = this.@__BuildControllblInterfaceLanguage();
            @__parser.AddParsedSubObject(@__ctrl29);
            global::System.Web.UI.WebControls.Panel @__ctrl30;
            @__ctrl30 = this.@__BuildControlpnlInterfaceLanguageHeader();
            @__parser.AddParsedSubObject(@__ctrl30);
            global::System.Web.UI.WebControls.Panel @__ctrl31;
            @__ctrl31 = this.@__BuildControlpnlInterfaceLanguageContent();
            @__parser.AddParsedSubObject(@__ctrl31);
            global::System.Web.UI.WebControls.Label @__ctrl32;
            @__ctrl32 = this.@__BuildControllblTunnelModeTitle();
            @__parser.AddParsedSubObject(@__ctrl32);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl33;
            @__ctrl33 = this.@__BuildControltmmActivateTunnelMode();
            @__parser.AddParsedSubObject(@__ctrl33);
            global::System.Web.UI.WebControls.Label @__ctrl34;
            @__ctrl34 = this.@__BuildControllblTunnelModeDesc();
            // Last append, Controls[33]; the render method uses no index above this one.
            @__parser.AddParsedSubObject(@__ctrl34);
            // Rendering of this control is handed to __Render__control1, which interleaves literal
            // markup with the children by index rather than rendering them in sequence.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Once installed, this replaces the default rendering of the children; parameterContainer
        /// is this control. Literal markup is written directly, and only Controls[0] through
        /// Controls[33] are rendered, so a control appended at index 34 or later never reaches the
        /// HTML. Content added to phLicenceNo does render, because the placeholder itself is
        /// Controls[11].
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Each Controls[n] index must match the order in which __BuildControlTree adds
            // children: 0 is tmmCallbackExtender, 1 lblTitle, 2 lblInfoTitle, and so on up to 33
            // lblTunnelModeDesc. Inserting, removing or reordering a child there shifts every
            // later index here, so the markup would render the wrong control in each slot.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
            // The script defines enableUserNameSaveButton and calls $get and $find from the
            // ASP.NET AJAX client library, so that library must be loaded on the page before the
            // function runs.
            @__w.Write("<script type=\"text/javascript\" id=\"spt_userOptions_UserOptionsUserContro" +
                    "l\" defer>\r\n    function enableUserNameSaveButton()\r\n    {\r\n        var ok" +
                    "ButtonId = \"");
            // The button's ClientID is written into the script, so the client code can find the
            // save button even though naming containers change its rendered id.
            @__w.Write(this.tmmSaveUserName.ClientID);
            @__w.Write("\";\r\n        var okButton = $get(okButtonId);\r\n        var userName = doc" +
                    "ument.getElementsByName(\"username\")[0].value;\r\n        var userOptions" +
                    " = $find(\"");
            // This control's ClientID is passed to $find, so the client-side component is looked
            // up under the id this control renders with.
            @__w.Write(this.ClientID);
            // If the button or the client component is not found, the function returns and leaves
            // the button as it was. Otherwise the button is disabled exactly when the input is
            // empty. For example, '' gives length 0 and disables it, while a single space gives
            // length 1 and leaves it enabled, because nothing trims the value.
            @__w.Write("\");\r\n        if (okButton == null || userOptions == null)\r\n            return;\r\n" +
                    "        okButton.disabled = (userName.length == 0);\r\n    }\r\n</script>\r\n<div class=\"learning\">\r\n" +
                    "    <div class=\"userOptions\">\r\n        <div class=\"title\">\r\n            <h2>\r\n                ");
            // Controls[1], lblTitle, inside the <h2>.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n            </h2>\r\n        </div>\r\n        <div class=\"contentArea\">\r\n " +
                    "           <div class=\"vosInformation\">\r\n                <h1>\r\n           " +
                    "         ");
            // Controls[2], lblInfoTitle, the first <h1>.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                </h1>\r\n                <ul class=\"question1\">\r\n        " +
                    "            ");
            // Controls[3], cpeUserName, written inside the <ul> before its first <li>.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                    <li><span>\r\n                        ");
            // Controls[4] and Controls[5], the ID title and the user name, share one list item
            // with a colon between them.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("&nbsp;:&nbsp;</span>");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li class=\"answer\">\r\n                        ");
            // Controls[6], the user name header panel, in the answer list item.
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                    <li class=\"vessel\" style=" +
                    "\"display:none\">\r\n                        ");
            // The content panel sits in a list item hidden with display:none. The collapsible
            // extender shows and hides it on the client.
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                </ul>\r\n                <ul cl" +
                    "ass=\"personalinfo\">\r\n                    <li>\r\n                        <f" +
                    "ieldset>\r\n                            <legend>\r\n                              " +
                    "  ");
            // Controls[8], lblPersonalInfoTitle, in the legend before the link.
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("\r\n                                <a target=\"_blank\" href=\"");
            // OnlineRegistration is written as the link target and opens in a new window. The link
            // text comes from Modify.
            @__w.Write(this.OnlineRegistration);
            // OnlineRegistration and Modify are read from the base class when the control renders,
            // so the values they hold at that moment are the ones written.
            @__w.Write("\"><span id=\"modifyPersonalInfo\">");
            @__w.Write(this.Modify);
            @__w.Write("</span></a>\r\n                                \r\n                           " +
                    " </legend>\r\n                            \r\n                            <div " +
                    "class=\"text\">\r\n                                ");
            // Controls[9], the personal information description.
            parameterContainer.Controls[9].RenderControl(@__w);
            @__w.Write("\r\n                            </div>\r\n                        </fieldset>\r\n" +
                    "                    </li>\r\n                </ul>\r\n                <ul cl" +
                    "ass=\"question2\">\r\n                    <li>\r\n                        ");
            // Controls[10] sits in its list item; Controls[11], the placeholder, follows outside
            // any list item.
            parameterContainer.Controls[10].RenderControl(@__w);
            @__w.Write("</li>\r\n                        ");
            parameterContainer.Controls[11].RenderControl(@__w);
            @__w.Write("\r\n                </ul>\r\n            </div>\r\n            <div class=\"vosInfor" +
                    "mation\">\r\n                <h1>\r\n                    ");
            // Controls[12], the configuration heading, opens the second information block.
            parameterContainer.Controls[12].RenderControl(@__w);
            @__w.Write("\r\n                </h1>\r\n                <ul class=\"question3\">\r\n        " +
                    "            ");
            // Controls[13] to [20] fill <ul class="question3">: extender, speech recognition
            // label, difficulty title and level, hidden status title and status, header and hidden
            // content panel.
            parameterContainer.Controls[13].RenderControl(@__w);
            @__w.Write("\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[14].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[15].RenderControl(@__w);
            @__w.Write("\r\n                        &nbsp;:&nbsp;");
            parameterContainer.Controls[16].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li style=\"display:none\">\r\n                    " +
                    "    ");
            parameterContainer.Controls[17].RenderControl(@__w);
            @__w.Write(":");
            parameterContainer.Controls[18].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li class=\"answer\"> \r\n                        ");
            parameterContainer.Controls[19].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                    <li class=\"vesselSpecial1" +
                    "\" style=\"display:none\">\r\n                        ");
            parameterContainer.Controls[20].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                </ul>\r\n                <ul cl" +
                    "ass=\"question4\">\r\n                    ");
            // Controls[21] to [25], the rules section, follow the speech recognition pattern
            // without the status items.
            parameterContainer.Controls[21].RenderControl(@__w);
            @__w.Write("\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[22].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[23].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li class=\"answer\">\r\n                        ");
            parameterContainer.Controls[24].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                    <li id=\"rulesContent\" cla" +
                    "ss=\"vesselSpecial2\" style=\"display:none\">\r\n                        ");
            parameterContainer.Controls[25].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                </ul>\r\n                <ul cl" +
                    "ass=\"question6\">\r\n                    ");
            // Controls[26] to [30], the interface language section, follow the same pattern.
            parameterContainer.Controls[26].RenderControl(@__w);
            @__w.Write("\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[27].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li>\r\n                        ");
            parameterContainer.Controls[28].RenderControl(@__w);
            @__w.Write("</li>\r\n                    <li class=\"answer\">\r\n                        ");
            parameterContainer.Controls[29].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                    <li class=\"vesselSpecial4" +
                    "\" style=\"display:none\">\r\n                        ");
            parameterContainer.Controls[30].RenderControl(@__w);
            @__w.Write("\r\n                    </li>\r\n                </ul>\r\n                <ul cl" +
                    "ass=\"question7\">\r\n                    <li>\r\n                        <f" +
                    "ieldset>\r\n                            <legend>\r\n                              " +
                    "  ");
            // Controls[31] and [32], the tunnel mode title and button, share the legend;
            // Controls[33] follows in the text div.
            parameterContainer.Controls[31].RenderControl(@__w);
            @__w.Write("\r\n                                ");
            parameterContainer.Controls[32].RenderControl(@__w);
            @__w.Write("\r\n                            </legend>\r\n                            <div " +
                    "class=\"text\">\r\n                                ");
            parameterContainer.Controls[33].RenderControl(@__w);
            // Closes the last list, the second information block, and the contentArea, userOptions
            // and learning divs opened at the start of the layout.
            @__w.Write("\r\n                            </div>\r\n                        </fieldset>\r\n" +
                    "                    </li>\r\n                </ul>\r\n            </div>\r\n   " +
                    "     </div>\r\n    </div>\r\n</div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base runs before the tree is built. Until __BuildControlTree returns, the
            // inherited fields are null and no render delegate is set.
            base.FrameworkInitialize();
            // Builds the child tree on this instance. The order of the children here fixes the
            // Controls indexes that the render method relies on.
            this.@__BuildControlTree(this);
        }
    }
}
