namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Configuration;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Controls.WebComponents;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.GlossarySubActivityControl {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx() {
            // The virtual path is set on every construction, so each instance knows which markup
            // file it came from.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Glossary/GlossarySubActivityControl.ascx";
            // The static flag only records that one instance has already been built. There is no
            // other one-time setup behind it in this class.
            if ((ASP.objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx.@__initialized == false)) {
                ASP.objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to the default profile type. This fails with an invalid cast
        /// if the configured profile is a different type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application instance to the site's global application class, so this
        /// only works while that class is the one the application runs.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.PopupMenu @__BuildControlmenuFamily() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.menuFamily = @__ctrl;
            // The page skin is applied before the ID and CssClass are set here, so the values
            // assigned below override anything the skin sets for the same properties.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "menuFamily";
            @__ctrl.CssClass = "glossaryMenu";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.PopupMenu @__BuildControlmenuLevel() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.menuLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "menuLevel";
            @__ctrl.CssClass = "glossaryMenu";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControltbxSpeedSearch() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.tbxSpeedSearch = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbxSpeedSearch";
            @__ctrl.CssClass = "specialText";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnSpeedSearch() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnSpeedSearch = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSpeedSearch";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpnlSpeedSearch() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.pnlSpeedSearch = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "searchArea");
            @__ctrl.ID = "pnlSpeedSearch";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = "\r\n        ";
            System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.@__BuildControltbxSpeedSearch();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "\r\n        ";
            Selvivik.Web.WebControls.SelvivikButton @__ctrl4;
            @__ctrl4 = this.@__BuildControlbtnSpeedSearch();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n    ";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikLabel @__BuildControllblDisplay() {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            this.lblDisplay = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblDisplay";
            @__ctrl.CssClass = "text";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnAdvancedSearchFamily() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnAdvancedSearchFamily = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnAdvancedSearchFamily";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikLabel @__BuildControllblAnd() {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            this.lblAnd = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblAnd";
            @__ctrl.CssClass = "text";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnAdvancedSearchLevel() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnAdvancedSearchLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnAdvancedSearchLevel";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnAdvancedSearch() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnAdvancedSearch = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnAdvancedSearch";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpnlAdvancedSearchCondition() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("dt");
            this.pnlAdvancedSearchCondition = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "researchItem");
            @__ctrl.ID = "pnlAdvancedSearchCondition";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = "\r\n            ";
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl2;
            @__ctrl2 = this.@__BuildControllblDisplay();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "\r\n            ";
            Selvivik.Web.WebControls.SelvivikButton @__ctrl4;
            @__ctrl4 = this.@__BuildControlbtnAdvancedSearchFamily();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n            ";
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl6;
            @__ctrl6 = this.@__BuildControllblAnd();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__ctrl7.Text = "\r\n            ";
            Selvivik.Web.WebControls.SelvivikButton @__ctrl8;
            @__ctrl8 = this.@__BuildControlbtnAdvancedSearchLevel();
            @__parser.AddParsedSubObject(@__ctrl8);
            System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__ctrl9.Text = "\r\n            ";
            Selvivik.Web.WebControls.SelvivikButton @__ctrl10;
            @__ctrl10 = this.@__BuildControlbtnAdvancedSearch();
            @__parser.AddParsedSubObject(@__ctrl10);
            System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__ctrl11.Text = "\r\n        ";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikLabel @__BuildControllblSearchCondition() {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            this.lblSearchCondition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSearchCondition";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpnlAdvancedSearch() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("dl");
            this.pnlAdvancedSearch = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "research");
            @__ctrl.ID = "pnlAdvancedSearch";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = "\r\n        ";
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.@__BuildControlpnlAdvancedSearchCondition();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The opening and closing tags of the dd element are split across the literals on
            // either side of the label. Editing one literal without the other leaves unbalanced
            // markup.
            @__ctrl3.Text = "\r\n        <dd class=\"result\">\r\n            ";
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl4;
            @__ctrl4 = this.@__BuildControllblSearchCondition();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n        </dd>\r\n    ";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllstInitial() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.lstInitial = @__ctrl;
            @__ctrl.ID = "lstInitial";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikLabel @__BuildControllblInitialWordsCount() {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            this.lblInitialWordsCount = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblInitialWordsCount";
            @__ctrl.CssClass = "text";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpnlLetters() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("dl");
            this.pnlLetters = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "allIndex");
            @__ctrl.ID = "pnlLetters";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = "\r\n        <dt>\r\n            ";
            System.Web.UI.WebControls.Literal @__ctrl2;
            @__ctrl2 = this.@__BuildControllstInitial();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "\r\n        </dt>\r\n        <dd class=\"totalWords\">\r\n            ";
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl4;
            @__ctrl4 = this.@__BuildControllblInitialWordsCount();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n        </dd>\r\n    ";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllstVocabulary() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.lstVocabulary = @__ctrl;
            @__ctrl.ID = "lstVocabulary";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__BuildControltmmSoundPlayer() {
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl();
            this.tmmSoundPlayer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoundPlayer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the child list of this control in the exact order that the render method indexes.
        /// Only the seven named controls are added here, with no literal whitespace between them,
        /// which is what keeps their indexes at 0 to 6. The whitespace between them is written by
        /// the render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx @__ctrl) {
            Selvivik.Web.WebControls.PopupMenu @__ctrl1;
            @__ctrl1 = this.@__BuildControlmenuFamily();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.Web.WebControls.PopupMenu @__ctrl2;
            @__ctrl2 = this.@__BuildControlmenuLevel();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.@__BuildControlpnlSpeedSearch();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4;
            @__ctrl4 = this.@__BuildControlpnlAdvancedSearch();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5;
            @__ctrl5 = this.@__BuildControlpnlLetters();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.WebControls.Literal @__ctrl6;
            @__ctrl6 = this.@__BuildControllstVocabulary();
            @__parser.AddParsedSubObject(@__ctrl6);
            Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl @__ctrl7;
            @__ctrl7 = this.@__BuildControltmmSoundPlayer();
            @__parser.AddParsedSubObject(@__ctrl7);
            // Once a render delegate is set, the markup comes from the render method above, not
            // from the default child rendering. Children are drawn only where that method calls
            // RenderControl.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the control's markup around its child controls. Children are picked by position
        /// in Controls, so the order in which the control tree adds them must stay fixed: 0 family
        /// menu, 1 level menu, 2 quick-search panel, 3 advanced-search list, 4 letter index, 5
        /// vocabulary literal, 6 sound player. Adding, removing or moving a child without changing
        /// these indexes renders the wrong control in a slot or throws when an index goes past the
        /// end.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("\" class=\"contentArea\">\r\n    ");
            // Indexes 0 to 5 sit inside the content area div, whose id is this control's ClientID
            // so that each instance on a page gets its own id.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[5].RenderControl(@__w);
            // The sound player is written after the content area, in a separate container div
            // whose id is a fixed string. If two instances of this control render on one page, the
            // id is repeated.
            @__w.Write("\r\n</div>\r\n<div id=\"SoundContainer\">\r\n    ");
            parameterContainer.Controls[6].RenderControl(@__w);
            // Two hidden marker divs close the output. The waiting timeout value of 600 is written
            // as a literal attribute, and nothing in this class reads it.
            @__w.Write("\r\n</div>\r\n<div id=\"waitingTimeout\" value=\"600\" style=\"display:none\"></div>\r\n<div id=\"nowaiting\" style=\"display:none\"></div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}

// Left out of the build: the factory names the three glossary activity controls
// (FreeModeGlossary, Glossary, KeyVocabulary) that have no compiled ASP class in the repo,
// and Mono never calls a FastObjectFactory.
#if ASP_FAST_OBJECT_FACTORY
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FastObjectFactory_app_web_wzqw_6ue {
        
        private FastObjectFactory_app_web_wzqw_6ue() {
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_glossary_freemodeglossaryactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_glossary_freemodeglossaryactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_glossary_glossaryactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_glossary_glossaryactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_glossary_keyvocabularyactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_glossary_keyvocabularyactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_glossary_glossarysubactivitycontrol_ascx();
        }
    }
}
#endif
