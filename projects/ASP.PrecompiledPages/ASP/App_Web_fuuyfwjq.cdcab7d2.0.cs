/*
 * Builds and renders a master page. The constructor sets its virtual path and registers one
 * content placeholder named "c", and FrameworkInitialize then builds the control tree once per
 * instance. Each builder method creates one control, stores it in a field where one exists, sets
 * its ID and attributes, and returns it; parent builders call child builders and add the results
 * in markup order. Two render delegates, one for the page and one for the form, write static
 * markup around the children and pick each child by its index in Controls, so the add order in a
 * builder and the indexes in its render method must stay in step.
 */
namespace ASP {
    using System;
    
    
    /// <summary>
    ///objects_masterpages_default_master 的源代码 
    ///</summary>
    ///<remarks>
    ///仅供辅助文件支持，请勿直接使用。
    ///</remarks>
    public class objects_masterpages_default_master : Selvivik.TellMeMore.Web.DefaultMasterPage {
        
        /// <summary>
        ///Template_c 实例的目标类型是 ITemplate 的控件属性。
        ///TemplateControl(System.Type)
        ///</summary>
        private System.Web.UI.ITemplate __Template_c;
        
        /// <summary>
        /// Static, so every instance shares it; the first constructor call sets it to true and no
        /// shown code sets it back.
        /// </summary>
        private static bool __initialized;
        
        
        /// <summary>
        ///开始构建类型实例所需的信息。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_masterpages_default_master() {
            // Ties this instance to its master markup file, so paths written relative to the
            // master resolve against its folder.
            this.AppRelativeVirtualPath = "~/Objects/MasterPages/Default.master";
            if ((global::ASP.objects_masterpages_default_master.__initialized == false)) {
                global::ASP.objects_masterpages_default_master.__initialized = true;
            }
            // Registers "c" as the only placeholder name, so a content page's Content control must
            // target "c". Its template is looked up under that key when the placeholder is built.
            this.ContentPlaceHolders.Add("c");
        }
        
        /// <summary>
        ///属性遮蔽的 Profile 属性。
        ///</summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            // Casts the request's profile to DefaultProfile. A profile of another type makes the
            // cast throw InvalidCastException, and a null profile comes back as null.
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///属性遮蔽的 ApplicationInstance 属性。
        ///</summary>
        protected new global_asax ApplicationInstance {
            get {
                // Gives typed access to the running application object; the cast throws if that
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Template_c 控件的 property Template_c。
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(Selvivik.TellMeMore.Web.DefaultMasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_c {
            get {
                return this.__Template_c;
            }
            // A template set here survives only if ContentTemplates is null when the placeholder
            // is built; otherwise __BuildControlc overwrites the field with the content page's
            // entry for "c".
            set {
                this.__Template_c = value;
            }
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control2'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            // The http-equiv attribute has no typed property on this path, so it is set through
            // IAttributeAccessor and rendered as written.
            __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Content-Type");
            
            #line 8 "/Objects/MasterPages/Default.master"
            // This declares UTF-8 to the browser. It must agree with the response encoding,
            // or non-ASCII text is garbled.
            __ctrl.Content = "text/html; charset=utf-8";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control3'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            
            #line 9 "/Objects/MasterPages/Default.master"
            // Tells Internet Explorer to use its IE7 standards rendering mode whatever its own
            // version; other browsers ignore this value.
            __ctrl.Content = "IE=7";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control4'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            // The title's only child is one literal, so the rendered title element holds exactly
            // that text.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 10 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("TellMeMore v10.0"));
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlHead'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead() {
            System.Web.UI.HtmlControls.HtmlHead __ctrl;
            
            #line 7 "/Objects/MasterPages/Default.master"
            // The head is created with tag name "head" and is stored in the Head field before its
            // children are added.
            __ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            
            #line default
            #line hidden
            
            #line 7 "/Objects/MasterPages/Default.master"
            this.Head = __ctrl;
            
            #line default
            #line hidden
            
            #line 7 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "Head";
            
            #line default
            #line hidden
            // Children go in as Content-Type meta, X-UA-Compatible meta, then title. The head has
            // no render delegate, so they render in this collection order.
            System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 7 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlMeta __ctrl3 = this.__BuildControl__control3();
            
            #line 7 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl3);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlTitle __ctrl4 = this.__BuildControl__control4();
            
            #line 7 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl4);
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlsmMain'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.ScriptManager __BuildControlsmMain() {
            System.Web.UI.ScriptManager __ctrl;
            
            #line 263 "/Objects/MasterPages/Default.master"
            // The ScriptManager becomes the form's first child, index 0 in __Render__control5, so
            // it renders before every other control in the form. ASP.NET AJAX controls on the page
            // need a ScriptManager present.
            __ctrl = new System.Web.UI.ScriptManager();
            
            #line default
            #line hidden
            
            #line 263 "/Objects/MasterPages/Default.master"
            this.smMain = __ctrl;
            
            #line default
            #line hidden
            
            #line 263 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "smMain";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control6'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_common_globalnavigationheader_ascx __BuildControl__control6() {
            objects_usercontrols_common_globalnavigationheader_ascx __ctrl;
            
            #line 266 "/Objects/MasterPages/Default.master"
            // Created with new rather than LoadControl, so InitializeAsUserControl is needed to
            // bind it to this page and build its own markup. No server ID is set, so the framework
            // assigns one automatically when one is needed.
            __ctrl = new objects_usercontrols_common_globalnavigationheader_ascx();
            
            #line default
            #line hidden
            
            #line 266 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlGlobalNavigationBar'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar __BuildControlGlobalNavigationBar() {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar __ctrl;
            
            #line 267 "/Objects/MasterPages/Default.master"
            // The theme's stylesheet skin is applied right after creation. Any property set after
            // that call wins over the skin; here only the ID follows.
            __ctrl = new Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar();
            
            #line default
            #line hidden
            
            #line 267 "/Objects/MasterPages/Default.master"
            this.GlobalNavigationBar = __ctrl;
            
            #line default
            #line hidden
            
            #line 267 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 267 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ID = "GlobalNavigationBar";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControltmmBreadcrumb'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.Common.Breadcrumb __BuildControltmmBreadcrumb() {
            Selvivik.TellMeMore.WebControls.Common.Breadcrumb __ctrl;
            
            #line 271 "/Objects/MasterPages/Default.master"
            // Built as the second child of udpBreadcrumb, after one whitespace literal, and
            // skinned the same way as the navigation bar.
            __ctrl = new Selvivik.TellMeMore.WebControls.Common.Breadcrumb();
            
            #line default
            #line hidden
            
            #line 271 "/Objects/MasterPages/Default.master"
            this.tmmBreadcrumb = __ctrl;
            
            #line default
            #line hidden
            
            #line 271 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 271 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ID = "tmmBreadcrumb";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControltmmHeartbeat'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.Web.Common.BasePageExtender __BuildControltmmHeartbeat() {
            Selvivik.TellMeMore.Web.Common.BasePageExtender __ctrl;
            
            #line 272 "/Objects/MasterPages/Default.master"
            // The heartbeat extender sits in the same panel as the breadcrumb, after it, and is
            // kept in tmmHeartbeat.
            __ctrl = new Selvivik.TellMeMore.Web.Common.BasePageExtender();
            
            #line default
            #line hidden
            
            #line 272 "/Objects/MasterPages/Default.master"
            this.tmmHeartbeat = __ctrl;
            
            #line default
            #line hidden
            
            #line 272 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 272 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ID = "tmmHeartbeat";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControludpBreadcrumb'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Panel __BuildControludpBreadcrumb() {
            System.Web.UI.WebControls.Panel __ctrl;
            
            #line 269 "/Objects/MasterPages/Default.master"
            // The panel renders as a div. Its five children are literal, breadcrumb, literal,
            // heartbeat extender and literal, in that order, because the panel has no render
            // delegate.
            __ctrl = new System.Web.UI.WebControls.Panel();
            
            #line default
            #line hidden
            
            #line 269 "/Objects/MasterPages/Default.master"
            this.udpBreadcrumb = __ctrl;
            
            #line default
            #line hidden
            
            #line 269 "/Objects/MasterPages/Default.master"
            __ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 269 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "udpBreadcrumb";
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 269 "/Objects/MasterPages/Default.master"
            // Whitespace literals keep the markup's line breaks and indentation. They still count
            // as children, which matters to any code that indexes the panel's Controls.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            \r\n            "));
            
            #line default
            #line hidden
            Selvivik.TellMeMore.WebControls.Common.Breadcrumb __ctrl2 = this.__BuildControltmmBreadcrumb();
            
            #line 271 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            
            #line 271 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            
            #line default
            #line hidden
            Selvivik.TellMeMore.Web.Common.BasePageExtender __ctrl3 = this.__BuildControltmmHeartbeat();
            
            #line 272 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl3);
            
            #line default
            #line hidden
            
            #line 272 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControltmmMessageBar'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikMessageBar __BuildControltmmMessageBar() {
            Selvivik.Web.WebControls.SelvivikMessageBar __ctrl;
            
            #line 275 "/Objects/MasterPages/Default.master"
            // View state is switched off on this bar further down, so text set on it lasts only
            // for the request that set it and is not restored on postback.
            __ctrl = new Selvivik.Web.WebControls.SelvivikMessageBar();
            
            #line default
            #line hidden
            
            #line 275 "/Objects/MasterPages/Default.master"
            this.tmmMessageBar = __ctrl;
            
            #line default
            #line hidden
            
            #line 275 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 275 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ID = "tmmMessageBar";
            
            #line default
            #line hidden
            
            #line 275 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).EnableViewState = false;
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlc'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlc() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            
            #line 280 "/Objects/MasterPages/Default.master"
            // The placeholder receives either the content page's template or its own default
            // content.
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line default
            #line hidden
            
            #line 280 "/Objects/MasterPages/Default.master"
            this.c = __ctrl;
            
            #line default
            #line hidden
            
            #line 280 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "c";
            
            #line default
            #line hidden
            
            #line 280 "/Objects/MasterPages/Default.master"
            // ContentTemplates holds the templates supplied by the content page. When it is null,
            // __Template_c keeps whatever was set through Template_c.
            if ((this.ContentTemplates != null)) {
                
                #line default
                #line hidden
                
                #line 280 "/Objects/MasterPages/Default.master"
                // If the dictionary has no entry for "c", the field becomes null and the default
                // content below is used. An entry that is not an ITemplate makes the cast throw.
                this.__Template_c = ((System.Web.UI.ITemplate)(this.ContentTemplates["c"]));
                
                #line default
                #line hidden
            }
            
            #line 280 "/Objects/MasterPages/Default.master"
            if ((this.__Template_c != null)) {
                
                #line default
                #line hidden
                
                #line 280 "/Objects/MasterPages/Default.master"
                // Instantiating the template adds the content page's controls as the placeholder's
                // children, which puts them under the master's form and its settings.
                this.__Template_c.InstantiateIn(__ctrl);
                
                #line default
                #line hidden
            }
            else {
                // Default content when no template is found: a single whitespace literal, so the
                // placeholder renders as empty space.
                System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
                
                #line 281 "/Objects/MasterPages/Default.master"
                __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
                
                #line default
                #line hidden
            }
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControllanguageSwitch'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx __BuildControllanguageSwitch() {
            objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx __ctrl;
            
            #line 285 "/Objects/MasterPages/Default.master"
            // Initialized as a user control, then given the CSS class "languageBar". It also gets
            // an "Id" attribute in its attribute collection, which is separate from the server ID;
            // the server ID is not set here.
            __ctrl = new objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx();
            
            #line default
            #line hidden
            
            #line 285 "/Objects/MasterPages/Default.master"
            this.languageSwitch = __ctrl;
            
            #line default
            #line hidden
            
            #line 285 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            
            #line 289 "/Objects/MasterPages/Default.master"
            ((Selvivik.TellMeMore.Web.LanguageSwitchUserControl)(__ctrl)).CssClass = "languageBar";
            
            #line default
            #line hidden
            
            #line 288 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Id", "languageSwitch");
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlpageFooterArea'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpageFooterArea() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            
            #line 284 "/Objects/MasterPages/Default.master"
            // A div with class "footerArea" that holds a literal, the language switch and another
            // literal, in that order.
            __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            
            #line default
            #line hidden
            
            #line 284 "/Objects/MasterPages/Default.master"
            this.pageFooterArea = __ctrl;
            
            #line default
            #line hidden
            
            #line 284 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "pageFooterArea";
            
            #line default
            #line hidden
            
            #line 286 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "footerArea");
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 286 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            
            #line default
            #line hidden
            objects_usercontrols_common_languageswitch_languageswitchusercontrol_ascx __ctrl2 = this.__BuildControllanguageSwitch();
            
            #line 285 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            
            #line 290 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control7'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_common_legalinformation_legalinformationbar_ascx __BuildControl__control7() {
            objects_usercontrols_common_legalinformation_legalinformationbar_ascx __ctrl;
            
            #line 293 "/Objects/MasterPages/Default.master"
            // The legal information bar is set up as a user control with an automatic ID and is
            // not stored in any field here.
            __ctrl = new objects_usercontrols_common_legalinformation_legalinformationbar_ascx();
            
            #line default
            #line hidden
            
            #line 293 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlversionInfoBar'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikMessageBar __BuildControlversionInfoBar() {
            Selvivik.Web.WebControls.SelvivikMessageBar __ctrl;
            
            #line 296 "/Objects/MasterPages/Default.master"
            __ctrl = new Selvivik.Web.WebControls.SelvivikMessageBar();
            
            #line default
            #line hidden
            
            #line 296 "/Objects/MasterPages/Default.master"
            // View state is off here too, so the bar's content must be set again on every request.
            this.versionInfoBar = __ctrl;
            
            #line default
            #line hidden
            
            #line 296 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 296 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).ID = "versionInfoBar";
            
            #line default
            #line hidden
            
            #line 297 "/Objects/MasterPages/Default.master"
            __ctrl.MessageBarClientId = "versionInformationbar";
            
            #line default
            #line hidden
            
            #line 298 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.Control)(__ctrl)).EnableViewState = false;
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlversionInfoArea'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlversionInfoArea() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            
            #line 300 "/Objects/MasterPages/Default.master"
            // A div whose inline style gives a fixed height, a border and padding. Its only server
            // child is the version bar, placed between two literals.
            __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            
            #line default
            #line hidden
            
            #line 300 "/Objects/MasterPages/Default.master"
            this.versionInfoArea = __ctrl;
            
            #line default
            #line hidden
            
            #line 300 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "versionInfoArea";
            
            #line default
            #line hidden
            
            #line 300 "/Objects/MasterPages/Default.master"
            // While Visible is false, neither the div nor the version bar inside it renders at
            // all. Other code must set versionInfoArea.Visible to true to show it.
            __ctrl.Visible = false;
            
            #line default
            #line hidden
            
            #line 301 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 99%; height: 30px;\r\n            line-height: 30px; text-align: left; margin-top: 5px; border: solid 1px #7FD1FF;\r\n            padding-left: 5px;");
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 301 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            
            #line default
            #line hidden
            Selvivik.Web.WebControls.SelvivikMessageBar __ctrl2 = this.__BuildControlversionInfoBar();
            
            #line 301 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            
            #line 307 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlRecoMode'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControlRecoMode() {
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl;
            
            #line 310 "/Objects/MasterPages/Default.master"
            // A hidden input stored in RecoMode, with the ID "RecoMode".
            __ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            
            #line default
            #line hidden
            
            #line 310 "/Objects/MasterPages/Default.master"
            this.RecoMode = __ctrl;
            
            #line default
            #line hidden
            
            #line 310 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "hidden");
            
            #line default
            #line hidden
            
            #line 310 "/Objects/MasterPages/Default.master"
            __ctrl.Name = "RecoMode";
            
            #line default
            #line hidden
            
            #line 310 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "RecoMode";
            
            #line default
            #line hidden
            
            #line 310 "/Objects/MasterPages/Default.master"
            // Starts as "NotSet"; on postback the value posted by the browser replaces this
            // default.
            __ctrl.Value = "NotSet";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlhdDisciplineId'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControlhdDisciplineId() {
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl;
            
            #line 311 "/Objects/MasterPages/Default.master"
            __ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            
            #line default
            #line hidden
            
            #line 311 "/Objects/MasterPages/Default.master"
            this.hdDisciplineId = __ctrl;
            
            #line default
            #line hidden
            
            #line 311 "/Objects/MasterPages/Default.master"
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "hidden");
            
            #line default
            #line hidden
            
            #line 311 "/Objects/MasterPages/Default.master"
            __ctrl.Name = "hdDisciplineId";
            
            #line default
            #line hidden
            
            #line 311 "/Objects/MasterPages/Default.master"
            __ctrl.ID = "hdDisciplineId";
            
            #line default
            #line hidden
            
            #line 311 "/Objects/MasterPages/Default.master"
            // Starts as "0". __Render__control5 writes this field's client id, not this value,
            // into targetDisciplineId.
            __ctrl.Value = "0";
            
            #line default
            #line hidden
            return __ctrl;
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControl__control5'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            
            #line 258 "/Objects/MasterPages/Default.master"
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line default
            #line hidden
            
            #line 258 "/Objects/MasterPages/Default.master"
            // With multipart/form-data, postbacks from this form can carry file uploads as well as
            // field values.
            __ctrl.Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            // The add order fixes the indexes: 0 smMain, 1 navigation header, 2
            // GlobalNavigationBar, 3 udpBreadcrumb, 4 tmmMessageBar, 5 placeholder c, 6
            // pageFooterArea, 7 legal bar, 8 versionInfoArea, 9 RecoMode, 10 hdDisciplineId.
            // __Render__control5 renders by these numbers, so inserting or removing a child here
            // shifts every later index.
            System.Web.UI.ScriptManager __ctrl2 = this.__BuildControlsmMain();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 263 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            objects_usercontrols_common_globalnavigationheader_ascx __ctrl3 = this.__BuildControl__control6();
            
            #line 266 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl3);
            
            #line default
            #line hidden
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar __ctrl4 = this.__BuildControlGlobalNavigationBar();
            
            #line 267 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl4);
            
            #line default
            #line hidden
            System.Web.UI.WebControls.Panel __ctrl5 = this.__BuildControludpBreadcrumb();
            
            #line 269 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl5);
            
            #line default
            #line hidden
            Selvivik.Web.WebControls.SelvivikMessageBar __ctrl6 = this.__BuildControltmmMessageBar();
            
            #line 275 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl6);
            
            #line default
            #line hidden
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl7 = this.__BuildControlc();
            
            #line 280 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl7);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl8 = this.__BuildControlpageFooterArea();
            
            #line 284 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl8);
            
            #line default
            #line hidden
            objects_usercontrols_common_legalinformation_legalinformationbar_ascx __ctrl9 = this.__BuildControl__control7();
            
            #line 293 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl9);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl10 = this.__BuildControlversionInfoArea();
            
            #line 300 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl10);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl11 = this.__BuildControlRecoMode();
            
            #line 310 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl11);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl12 = this.__BuildControlhdDisciplineId();
            
            #line 311 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl12);
            
            #line default
            #line hidden
            // Once a render delegate is set, the form renders its children only through
            // __Render__control5. A child that the delegate never indexes is built but not
            // rendered.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control5));
            return __ctrl;
        }
        
        /// <summary>
        ///呈现方法 '__Render__control5'。
        ///</summary>
        private void __Render__control5(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // parameterContainer is the form, and each Controls[i] below is the child added at
            // that position in __BuildControl__control5.
            __w.Write("\r\n    ");
            
            #line 308 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            // Static markup between the script manager and the header: a hidden
            // __HttpRequestAttachment input, a hidden LaunchTestOnClick anchor, and the opening
            // wrapper div that closes after versionInfoArea.
            __w.Write("\r\n    <input id=\"__HttpRequestAttachment\" name=\"__HttpRequestAttachment\" type=\"hidden" +
                    "\" />\r\n    <a id=\"LaunchTestOnClick\" style=\"display: none\"></a>\r\n    <div class=\"wra" +
                    "per\">\r\n        ");
            
            #line 314 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <noscript>\r\n            <div class=\"scriptDetection\">\r\n                <p>");
            
            #line 316 "/Objects/MasterPages/Default.master"
            // The three NoScript properties fill a noscript block, which browsers display only
            // when scripting is disabled.
            __w.Write(this.NoScriptMessage);
            
            #line default
            #line hidden
            __w.Write("<br /><a href=\"");
            
            #line 316 "/Objects/MasterPages/Default.master"
            __w.Write(this.NoScriptLink);
            
            #line default
            #line hidden
            __w.Write("\">");
            
            #line 316 "/Objects/MasterPages/Default.master"
            __w.Write(this.NoScriptLinkText);
            
            #line default
            #line hidden
            __w.Write("</a></p>\r\n            </div>\r\n        </noscript>\r\n        ");
            
            #line 319 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 322 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            // The placeholder content at index 5 is wrapped in the pageBody div, after the message
            // bar's own messageBarArea div.
            __w.Write("\r\n        <div class=\"pageBody\" id=\"_pageBody\">\r\n            <div class=\"messageBarArea\"" +
                    ">\r\n                ");
            
            #line 325 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[4].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            </div>\r\n            ");
            
            #line 327 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[5].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        </div>\r\n        ");
            
            #line 329 "/Objects/MasterPages/Default.master"
            // Footer, legal bar and version area, indexes 6 to 8, are the last children inside the
            // wrapper div.
            parameterContainer.Controls[6].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 330 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[7].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 331 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[8].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n    </div>\r\n    <a id=\"hlPdaLink\" target=\'_blank\' rel=\'pdf\'></a>\r\n    ");
            
            #line 334 "/Objects/MasterPages/Default.master"
            // The two hidden inputs at indexes 9 and 10 render after the wrapper closes and after
            // the hlPdaLink anchor.
            parameterContainer.Controls[9].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n    ");
            
            #line 335 "/Objects/MasterPages/Default.master"
            parameterContainer.Controls[10].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n    <input type=\"hidden\" name=\"targetDisciplineId\" id=\"targetDisciplineId\" value=\"");
            
            #line 336 "/Objects/MasterPages/Default.master"
            // Writes the hidden field's ClientID, not its value, so targetDisciplineId carries the
            // rendered id of hdDisciplineId. Because the master is a naming container, that id
            // carries a prefix and differs from the plain server ID.
            __w.Write(this.hdDisciplineId.ClientID);
            
            #line default
            #line hidden
            __w.Write("\" />\r\n    <input type=\"text\" style=\"visibility: hidden; display: none;\" />\r\n    ");
        }
        
        /// <summary>
        ///controlBuilder 方法 '__BuildControlTree'。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(objects_masterpages_default_master __ctrl) {
            // Turning view state off on the master turns it off for every control beneath it,
            // including content page controls instantiated into "c".
            __ctrl.EnableViewState = false;
            // The head is added at index 0 and the form at index 1, the two indexes
            // __Render__control1 renders.
            System.Web.UI.HtmlControls.HtmlHead __ctrl2 = this.__BuildControlHead();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 7 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl2);
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlForm __ctrl3 = this.__BuildControl__control5();
            
            #line 258 "/Objects/MasterPages/Default.master"
            __parser.AddParsedSubObject(__ctrl3);
            
            #line default
            #line hidden
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        ///呈现方法 '__Render__control1'。
        ///</summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // This writes the whole page: doctype and html root, then the head, then the body and
            // the reco-mode script, then the form, and finally the closing markup.
            __w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                    ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/199" +
                    "9/xhtml\">\r\n");
            
            #line 1 "/Objects/MasterPages/Default.master"
            // Index 0 is the head, so it lands between the opening html tag and body.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden

            #line 28 "/Objects/MasterPages/Default.master"
__w.Write("\r\n<body>\r\n    <script type=\"text/javascript\" language=\"javascript\">\r\n" +
        "        // Called by the speech recognition component script (ComponentsDeployment.js) once the\r\n" +
        "        // component is found on the client: the server then serves the DLL reco mode.\r\n" +
        "        function setRecoModeDll()\r\n        {\r\n            try\r\n            {\r\n" +
        "                var obj = document.getElementById(\"");
            
            #line default
            #line hidden
            // Written into the script as the element id that setRecoModeDll looks up. If no
            // element has that id, getElementById returns null, reading value throws, and the
            // empty catch swallows the error.
            __w.Write(recoId);
            __w.Write("\");\r\n                if (obj.value != \"DLL\")\r\n                    obj.value = \"DL" +
                    "L\";\r\n            }\r\n            catch (ex)\r\n            {\r\n            }\r\n        }" +
                    "\r\n    </script>\r\n\r\n    ");
            
            #line 42 "/Objects/MasterPages/Default.master"
            // The form at index 1 renders after the first script block, so setRecoModeDll is
            // already defined when the browser parses the form.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            // If the AJAX client library loaded, the init handler starts a timer that runs every
            // HeartbeatInterval milliseconds. Each tick finds the client component with id
            // HeartbeatCallbackID and, if it exists, calls its callback with HeartbearEventName.
            // For example, an interval of 60000 fires once a minute. Without Sys, no timer is set.
            __w.Write("\r\n\r\n    <script type=\"text/javascript\" language=\"javascript\" id=\"spt_master\">\r\n        " +
                    "if(typeof(Sys) !== \'undefined\')\r\n        {\r\n            Sys.Application.add_init(" +
                    "function()\r\n            {\r\n                setInterval(function(){cb = $find(\'");
            
            #line 48 "/Objects/MasterPages/Default.master"
            __w.Write(this.HeartbeatCallbackID);
            
            #line default
            #line hidden
            __w.Write("\');if (cb == null) return;cb.callback(\'");
            
            #line 48 "/Objects/MasterPages/Default.master"
            __w.Write(this.HeartbearEventName);
            
            #line default
            #line hidden
            __w.Write("\',null,null);} ,");
            
            #line 48 "/Objects/MasterPages/Default.master"
            __w.Write(this.HeartbeatInterval);
            
            #line default
            #line hidden
            __w.Write(");\r\n            });\r\n        }        \r\n        \r\n        var _isTmmBrowser =" +
                    " ");
            
            #line 50 "/Objects/MasterPages/Default.master"
            // bool.ToString gives "True" or "False"; lowering it yields the JavaScript literals
            // true and false, so _isTmmBrowser is a real boolean in script.
            __w.Write(this.IsTmmBrowser.ToString().ToLower());
            
            #line default
            #line hidden
            __w.Write(";\r\n        var _enableWaitingVisual = ");
            
            #line 51 "/Objects/MasterPages/Default.master"
            // Lowered the same way, so _enableWaitingVisual becomes the script literal true or
            // false.
            __w.Write(this.EnableWaitingVisual.ToString().ToLower());
            
            #line default
            #line hidden

            #line 51 "/Objects/MasterPages/Default.master"
__w.Write(";\r\n    </script>\r\n</body>\r\n</html>\r\n");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///FrameworkInitialize 的方法。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the whole tree is built, so every control field
            // is assigned before later page events use it.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
