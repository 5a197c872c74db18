/*
 * Renders a four-column HTML table: a caption row with three Localize headings, one repeater item
 * per bound data item, and a closing row that spans all four columns. The repeater's item template
 * is a builder method that runs once per item and creates fresh controls each time. Each item gets
 * a row with the sequence title, a select check box, a hidden field and two progress-bar spans,
 * plus a hidden spacer row. The title reaches its cell through a DataBinding handler on a literal,
 * so rows carry text only after the repeater is data bound.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Learning/Training/AudioAndPDAExports/DataControls/GuidedModeDataList.ascx
    /// (markup: Selvivik.TellMeMore.Web/GuidedModeDataList.ascx, whose Inherits names the code-behind under the
    /// Web.Learning namespace; the class is Selvivik.TellMeMore.Web.GuidedModeDataList). One table
    /// row per sequence, from the rptData item template.
    /// </summary>
    public class objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx : global::Selvivik.TellMeMore.Web.GuidedModeDataList {
        
        /// <summary>
        /// Set by the first instance constructed, and not read anywhere else in this class.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/AudioAndPDAExports/DataControls/GuidedModeDa" +
                "taList.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates a Localize with only its ID set. No Text is assigned here, so each caption cell
        /// stays empty until its Text is set elsewhere.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Localize @__BuildControlLocalize(string id) {
            global::System.Web.UI.WebControls.Localize @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Localize();
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlProgressBar(string id) {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Both bars share this shape: a span with CSS class progressBar around an empty b
            // element. The id is what tells the done bar from the success bar within one row.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            @__ctrl.ID = id;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "progressBar");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<b></b>"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlplhNormalRow() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            @__ctrl.ID = "plhNormalRow";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The control holds two static strings and one bound string, which render interleaved
            // as static 0, bound 0, static 1. The title therefore lands between the opening lesson
            // cell tag and its closing tag.
            System.Web.UI.DataBoundLiteralControl @__ctrl1 = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl1.SetStaticString(0, "\r\n        <tr>    \r\n          <td class=\"lesson\">");
            @__ctrl1.SetStaticString(1, "</td>\r\n          <td>\r\n              ");
            // The bound slot is filled only when DataBind reaches this literal. Until then the
            // lesson cell renders empty.
            @__ctrl1.DataBinding += new System.EventHandler(this.@__DataBind__control1);
            @__parser.AddParsedSubObject(@__ctrl1);
            // The check box, hidden field and progress bars are not kept in fields and are found
            // by ID inside each repeater item. Each item is a naming container, so the same IDs
            // repeat in every row without clashing.
            global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl2 = new global::System.Web.UI.HtmlControls.HtmlInputCheckBox();
            @__ctrl2.ID = "cbxSelect";
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.HiddenField @__ctrl3 = new global::System.Web.UI.WebControls.HiddenField();
            @__ctrl3.ID = "hidFiles";
            // A control with Visible false is left out of the rendered HTML, so hidFiles never
            // reaches the browser as an input element.
            @__ctrl3.Visible = false;
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n          </td>\r\n          <td class=\"done\"><div>"));
            @__parser.AddParsedSubObject(this.@__BuildControlProgressBar("progressDone"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" </div></td>\r\n          <td class=\"success\"><div>"));
            @__parser.AddParsedSubObject(this.@__BuildControlProgressBar("progressSuccess"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" </div></td>\r\n        </tr>\r\n        "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void @__DataBind__control1(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl target = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container = ((System.Web.UI.WebControls.RepeaterItem)(target.BindingContainer));
            target.SetDataBoundString(0, System.Convert.ToString(System.Convert.ToString((Container.DataItem as global::Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.Sequence).Title, System.Globalization.CultureInfo.CurrentCulture), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// A spacer row with a non-breaking space in its first cell and an empty div in the success
        /// cell. It starts hidden, so as built each item shows only its normal row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlplhEmptyRow() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            @__ctrl.ID = "plhEmptyRow";
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <tr class=\"clearBorder\">\r\n          <td>&nbsp;</td>\r\n          <td></td>\r\n" +
                "          <td class=\"done\"></td>\r\n          <td class=\"success\"><div></div></td>\r\n        </tr>    \r\n        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// The template body, called once per repeater item with that item as the container. Each
        /// call builds a new normal row and a new empty row, so no control is shared between items.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            @__parser.AddParsedSubObject(this.@__BuildControlplhNormalRow());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n        "));
            @__parser.AddParsedSubObject(this.@__BuildControlplhEmptyRow());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Repeater @__BuildControlrptData() {
            global::System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Repeater();
            this.rptData = @__ctrl;
            // Only an item template is set, so the repeater renders nothing around its items. The
            // caption and last rows are plain text outside it. With zero data items the table has
            // just those two rows.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "rptData";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_audioandpdaexports_datacontrols_guidedmodedatalist_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each Localize is stored in its field before it is added, so the base class holds the
            // same instances that render in the caption cells.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<table>\r\n    <tr class=\"caption\">\r\n      <td class=\"lessonCap\">"));
            this.locLessons = this.@__BuildControlLocalize("locLessons");
            @__parser.AddParsedSubObject(this.locLessons);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n      <td>&nbsp;</td>\r\n      <td class=\"done\">"));
            this.locDone = this.@__BuildControlLocalize("locDone");
            @__parser.AddParsedSubObject(this.locDone);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n      <td class=\"success\">"));
            this.locSucess = this.@__BuildControlLocalize("locSucess");
            @__parser.AddParsedSubObject(this.locSucess);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n    </tr>\r\n    "));
            global::System.Web.UI.WebControls.Repeater @__ctrl1 = this.@__BuildControlrptData();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The caption and data rows each have four cells, which matches the colspan of 4 here.
            // Adding a column means changing both row layouts and this span.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <tr>\r\n      <td colspan=\"4\" class=\"lastRow\"></td>\r\n    </tr>\r\n</table>"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree. Only the template is attached here; repeater
            // items appear when the repeater is bound.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
