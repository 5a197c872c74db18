/*
 * Builds the fixed child controls of the free-mode audio export user control on top of its
 * code-behind base class. The constructor only records the control's path. FrameworkInitialize
 * calls __BuildControlTree, which appends, in document order, a heading literal, a localized
 * description, a repeater of topics, two skinned buttons and a hidden tips area. The builders for
 * named controls assign each new control to the inherited field of the same name, so base-class
 * code that reads rptData, tmmExport and the others works on the instances that render. Repeater
 * rows come from an item template whose DataBinding handler fills in each topic's icon URL, text
 * and id.
 */
namespace ASP {
    /// <summary>
    /// "Objects/UserControls/Learning/Training/AudioAndPDAExports/FreeModeAudio.ascx.cs"
    /// </summary>
    public class objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx : Selvivik.TellMeMore.Web.Learning.FreeModeAudio {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Localize __BuildControllocDescription() {
            // No text is set here, so the heading shows whatever is assigned to locDescription
            // before render, or nothing if nothing is assigned.
            System.Web.UI.WebControls.Localize locDescription = new System.Web.UI.WebControls.Localize();
            // Storing the instance in the inherited field lets the base class reach this exact
            // Localize; without the assignment, the field would not point at the rendered control.
            this.locDescription = locDescription;
            locDescription.ID = "locDescription";
            return locDescription;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control3() {
            // One literal holds four static strings and three data-bound strings, interleaved as
            // static 0, bound 0, static 1, bound 1, static 2, bound 2, static 3.
            System.Web.UI.DataBoundLiteralControl @__ctrl = new System.Web.UI.DataBoundLiteralControl(4, 3);
            // TemplateControl is set to this user control so the literal resolves against it
            // rather than against the repeater item that holds it.
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "                                    \r\n                             <li>\r\n                                <q class=\"audioBtn\">\r\n\r\n                                        <img src='");
            @__ctrl.SetStaticString(1, "' />\r\n                                  \r\n                                    \r\n                                    <b>");
            // The checkbox has an empty name, so browsers leave it out of a normal form post; its
            // value, the topic id, is only available to client script.
            @__ctrl.SetStaticString(2, "</b>\r\n                                    <i></i>\r\n                                    <input name=\"\" type=\"checkbox\" value=\"");
            // The progress bar starts hidden and is only shown by something outside this markup.
            @__ctrl.SetStaticString(3, "\" />\r\n                                    <span style=\"visibility:hidden\">\r\n                                        <span class=\"progressBar\"><div class=\"loading\"></div></span>\r\n                                    </span>\r\n                                </q>\r\n                                <DIV class=\"shade\"></DIV>\r\n                            </li>\r\n                           ");
            // Nothing is filled in when the literal is created; the bound strings get their values
            // only when DataBind reaches the repeater item, through this handler.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control3);
            return @__ctrl;
        }
        /// <summary>
        /// Runs for each repeater item when it is data-bound; the item's DataItem must be a
        /// TopicItem, or the cast throws.
        /// </summary>
        public void __DataBind__control3(object sender, System.EventArgs e) {
            // The sender is the literal whose DataBinding event fired, so the cast holds for the
            // handler attached in __BuildControl__control3.
            System.Web.UI.DataBoundLiteralControl @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            // The cast works only while the literal sits directly in a RepeaterItem built from
            // rptData's item template; if the literal is placed in any other container, it throws
            // InvalidCastException.
            System.Web.UI.WebControls.RepeaterItem Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // The icon URL comes from GetMediumUrlAddress with the icon and the fixed argument
            // "0", and goes into the img src between static strings 0 and 1.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(Selvivik.TellMeMore.Web.Common.MediumUtility.GetMediumUrlAddress(((Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem)(Container.DataItem)).Icon, "0"), System.Globalization.CultureInfo.CurrentCulture));
            // The topic text is written as is, with no HTML encoding, into the bold element.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(((Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem)(Container.DataItem)).Text, System.Globalization.CultureInfo.CurrentCulture));
            // Id.Value throws InvalidOperationException if Id is a nullable with no value, so
            // every bound topic needs an id.
            @__ctrl.SetDataBoundString(2, System.Convert.ToString(((Selvivik.TellMeMore.BusinessData.Navigation.FreeMode.TopicItem)(Container.DataItem)).Id.Value, System.Globalization.CultureInfo.CurrentCulture));
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control2(System.Web.UI.Control __ctrl) {
            System.Web.UI.DataBoundLiteralControl @__ctrl1 = this.__BuildControl__control3();
            // __ctrl is the container that the repeater passes when it instantiates the template,
            // and the literal becomes its parsed child so it renders inside that item.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(@__ctrl1);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Repeater __BuildControlrptData() {
            // Only an item template is set, with no header, footer or separator, so the li rows
            // sit directly inside the ul that the surrounding literals open and close.
            System.Web.UI.WebControls.Repeater rptData = new System.Web.UI.WebControls.Repeater();
            this.rptData = rptData;
            // The item template is built fresh for each repeater item through
            // __BuildControl__control2, so every row gets its own literal and its own DataBinding
            // handler.
            rptData.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control2));
            rptData.ID = "rptData";
            return rptData;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControltmmExport() {
            // Export and Cancel are built in the same way and differ only in ID and field; their
            // text and click handling must be set somewhere else, since none is set here.
            Selvivik.Web.WebControls.SelvivikButton tmmExport = new Selvivik.Web.WebControls.SelvivikButton();
            this.tmmExport = tmmExport;
            // The skin comes from the page's style-sheet theme and is applied before the ID is
            // assigned.
            tmmExport.ApplyStyleSheetSkin(this.Page);
            tmmExport.ID = "tmmExport";
            return tmmExport;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControltmmCancel() {
            Selvivik.Web.WebControls.SelvivikButton tmmCancel = new Selvivik.Web.WebControls.SelvivikButton();
            this.tmmCancel = tmmCancel;
            tmmCancel.ApplyStyleSheetSkin(this.Page);
            tmmCancel.ID = "tmmCancel";
            return tmmCancel;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // This literal opens the dt and the h1, and the next literal closes them, so the
            // Localize must stay between the two for the heading to wrap it.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n                <dl class=\"tablist\">\r\n                    <dt class=\"title\"><h1>"));
            System.Web.UI.WebControls.Localize __ctrl1 = this.__BuildControllocDescription();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1></dt>\r\n                    <dd id=\"exports_list\">\r\n                        <ul>\r\n " +
                        "                           "));
            // The repeater goes between the literal that opens the ul and the one that closes it,
            // so with an empty data source the list renders as an empty ul.
            System.Web.UI.WebControls.Repeater __ctrl2 = this.__BuildControlrptData();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                         </ul>\r\n                    </dd>\r\n                   " +
                        " <dd class=\"buttonList\" id=\"exports_buttons\">\r\n                        "));
            // Both buttons go inside the exports_buttons dd, separated only by a whitespace
            // literal.
            Selvivik.Web.WebControls.SelvivikButton __ctrl3 = this.__BuildControltmmExport();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl4 = this.__BuildControltmmCancel();
            __parser.AddParsedSubObject(__ctrl4);
            // The tips area starts hidden, with an empty span and an empty link, so it shows
            // nothing until its visibility style is changed.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </dd>\r\n" +
                    "                    <dd class=\"text\" id=\"exports_tips\" style=\"visibility:hidden\"><span>&nbsp;</span><a></a></dd>\r\n" +
                    "                </dl>\r\n"));
        }
        /// <summary>
        /// Casts the request's profile to DefaultProfile; an InvalidCastException is thrown if
        /// Context.Profile holds some other type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax so members of that class can be
        /// reached; an InvalidCastException is thrown if the instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        private static bool @__initialized;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx() {
            // The app-relative path is what the control uses to resolve relative URLs and its
            // template source directory.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/AudioAndPDAExports/FreeModeAudio.ascx";
            // The static flag is set on the first construction and is read only here, so every
            // later instance skips the assignment.
            if ((objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx.@__initialized == false)) {
                objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx.@__initialized = true;
            }
        }
    }
}
