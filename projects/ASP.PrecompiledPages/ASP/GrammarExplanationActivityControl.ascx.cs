/*
 * Builds the fixed child controls of the grammar explanation activity user control and renders
 * them inside its HTML layout. FrameworkInitialize runs the base setup and then
 * __BuildControlTree, which creates each child through its own builder method, stores it in an
 * inherited field, and adds it to the control collection in a set order. A render delegate then
 * writes static markup between the children, picking each one by its index in that collection, so
 * the add order and the render indexes must stay in step. A second namespace holds a
 * non-instantiable factory whose static methods each create one of four grammar explanation user
 * controls.
 */
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// This is the grammar explanation activity control.
    /// </summary>
    public class objects_usercontrols_learning_training_grammarexplanation_grammarexplanationactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.GrammarExplanationActivityControl
    {
        #region Declaration
        /// <summary>
        /// The profile of TellMeMore.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the request's profile is not a
            // DefaultProfile.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// The application instance.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            // Same rule as Profile: the cast fails if the running application instance is not
            // global_asax.
            get { return (global_asax)this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Static, so it is shared by every instance; the first construction sets it and later ones
        /// find it already true.
        /// </summary>
        private static bool __initialized;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_grammarexplanation_grammarexplanationactivitycontrol_ascx()
        {
            // Relative URLs resolved by this control, for example through ResolveUrl, are taken
            // from this path's folder.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationActivityControl.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        #endregion
  
        #region BuildControlTree

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private TooltipControl __BuildControltooltipOnButton()
        {

            // Each builder follows the same steps: create the control, store it in the field that
            // the base class reads, apply the page's stylesheet skin, then set its ID.
            TooltipControl __ctrl;

            #line 9 ".ascx"

            __ctrl = new TooltipControl();
            // Assigning the field before returning means the base class can reach the child as
            // soon as the tree is built.
            this.tooltipOnButton = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tooltipOnButton";

            #line default

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private SelvivikLabel __BuildControllblActivityTitle()
        {

            SelvivikLabel __ctrl;

            #line 15 ".ascx"

            __ctrl = new SelvivikLabel();
            this.lblActivityTitle = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblActivityTitle";

            #line default

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __BuildControltmmToolbar()
        {

            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx __ctrl;

            #line 21 ".ascx"

            // The toolbar is itself a user control, so it gets InitializeAsUserControl rather than
            // a stylesheet skin; that call builds its own child tree against this page.
            __ctrl = new objects_usercontrols_learning_training_common_toolbar_toolbar_ascx();
            this.tmmToolbar = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "tmmToolbar";

            #line default

            #line hidden

            #line 24 ".ascx"
            // The toolbar gets a collection holding only the Help button type.
            __ctrl.Buttons = new SelvivikButtonCollection(new ToolbarButtonType[] {
                        ToolbarButtonType.Help});

            #line default

            #line hidden

            #line 22 ".ascx"
            ((IAttributeAccessor)__ctrl).SetAttribute("style", "visibility:hidden");

            #line default

            #line hidden

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private SelvivikLabel __BuildControllblInstruction()
        {

            SelvivikLabel __ctrl;

            #line 32 ".ascx"

            __ctrl = new SelvivikLabel();
            this.lblInstruction = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblInstruction";

            #line default

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private ScreenHelperControl __BuildControlscreenHelper()
        {

            ScreenHelperControl __ctrl;

            #line 35 ".ascx"

            // Same create, assign, skin and ID steps as the other builders.
            __ctrl = new ScreenHelperControl();
            this.screenHelper = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "screenHelper";

            #line default

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private ActivityInformation __BuildControlactivityInformation()
        {

            ActivityInformation __ctrl;

            #line 39 ".ascx"

            __ctrl = new ActivityInformation();
            this.activityInformation = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "activityInformation";

            #line default

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Panel __BuildControlpnlSubActivity()
        {

            Panel __ctrl;

            #line 43 ".ascx"

            __ctrl = new Panel();
            this.pnlSubActivity = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "pnlSubActivity";

            #line default

            #line hidden
            // The panel starts with one whitespace literal as its only child.
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            return __ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(objects_usercontrols_learning_training_grammarexplanation_grammarexplanationactivitycontrol_ascx __ctrl)
        {

            #line 9 ".ascx"
            // The seven adds below give indexes 0 to 6: tooltip, title, toolbar, instruction,
            // screen helper, activity information, panel. __Render__control1 relies on exactly
            // these positions.
            TooltipControl tooltipOnButton1 = this.__BuildControltooltipOnButton();

            #line default

            #line hidden

            #line 14 ".ascx"
            // Children are added through IParserAccessor, so they enter the control collection in
            // the same way as parsed markup.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line default

            #line hidden

            #line 9 ".ascx"
            __parser.AddParsedSubObject(tooltipOnButton1);

            #line default

            #line hidden

            #line 15 ".ascx"
            SelvivikLabel lblActivityTitle1 = this.__BuildControllblActivityTitle();

            #line default

            #line hidden

            #line 21 ".ascx"
            __parser.AddParsedSubObject(lblActivityTitle1);

            #line default

            #line hidden
            objects_usercontrols_learning_training_common_toolbar_toolbar_ascx tmmToolbar1 = this.__BuildControltmmToolbar();
            __parser.AddParsedSubObject(tmmToolbar1);
            SelvivikLabel lblInstruction1 = this.__BuildControllblInstruction();
            __parser.AddParsedSubObject(lblInstruction1);
            ScreenHelperControl screenHelper1 = this.__BuildControlscreenHelper();
            __parser.AddParsedSubObject(screenHelper1);
            ActivityInformation activityInformation1 = this.__BuildControlactivityInformation();
            __parser.AddParsedSubObject(activityInformation1);
            Panel pnlSubActivity1 = this.__BuildControlpnlSubActivity();
            // If a control is inserted ahead of these before rendering, every index after it
            // shifts and the layout writes the wrong child into each slot.
            __parser.AddParsedSubObject(pnlSubActivity1);
            // With a render delegate set, this control writes its output through
            // __Render__control1 instead of rendering its children one after another.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // parameterContainer is the control this delegate was registered on, so its Controls
            // are the seven children added above.
            __w.Write("\r\n<div id=\"");

            #line 3 ".ascx"
            // ClientID includes any naming container prefixes, so the outer div's id matches the
            // id used in the rendered page.
            __w.Write(this.ClientID);

            #line default

            #line hidden
            __w.Write("\" class=\"grammarExplanations\">\r\n    ");

            #line 6 ".ascx"
            // Index 0 is the tooltip, rendered before the top area.
            parameterContainer.Controls[0].RenderControl(__w);

            #line default

            #line hidden
            __w.Write("\r\n    <div class=\"learningTop\">\r\n        <h2 class=\"activity\">\r\n            ");

            #line 23 ".ascx"
            // Index 1, the activity title label, goes inside the activity heading.
            parameterContainer.Controls[1].RenderControl(__w);

            #line default

            #line hidden
            __w.Write("\r\n        </h2>\r\n        ");

            #line 26 ".ascx"
            // Index 2 is the hidden toolbar, placed between the title and the instruction area.
            parameterContainer.Controls[2].RenderControl(__w);

            #line default

            #line hidden
            __w.Write("\r\n        <div class=\"instruction\" id=\"instructionArea\">\r\n            <h2>\r\n                ");

            #line 34 ".ascx"
            // Index 3, the instruction label, sits in the instruction heading next to an empty
            // span.
            parameterContainer.Controls[3].RenderControl(__w);

            #line default

            #line hidden
            __w.Write("\r\n                <span></span>\r\n            </h2>\r\n            ");
            // Index 4 is the screen helper, still inside the instruction area.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            // Index 5, the activity information, closes the top area.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    ");
            // Index 6, the sub-activity panel, comes before the empty footer div.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n    <div class=\"\" id=\"footerArea\">\r\n    </div>\r\n</div>\r\n");
        }
        #endregion
  

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // The base setup runs first, then the child tree is built, so the child fields are
            // filled before the Init event.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}

namespace __ASP
{
    // This class allows us to instantiate .ascx objects (by calling new).
    internal class FastObjectFactory_app_web_2meod__0
    {

        /// <summary>
        /// The private constructor means the class is only used through its static methods.
        /// </summary>
        private FastObjectFactory_app_web_2meod__0()
        {
        }

        /// <summary>
        /// Each method calls the parameterless constructor of one control type and returns it as
        /// object, so a caller must cast it to the expected type.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx()
        {
            return new global::ASP.objects_usercontrols_learning_training_grammarexplanation_keygrammarexplanationactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx()
        {
            return new global::ASP.objects_usercontrols_learning_training_grammarexplanation_freemodegrammarexplanationactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_grammarexplanation_grammarexplanationsubactivitycontrol_ascx()
        {
            return new global::ASP.objects_usercontrols_learning_training_grammarexplanation_grammarexplanationsubactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_grammarexplanation_grammarexplanationactivitycontrol_ascx()
        {
            return new global::ASP.objects_usercontrols_learning_training_grammarexplanation_grammarexplanationactivitycontrol_ascx();
        }
    }
}
