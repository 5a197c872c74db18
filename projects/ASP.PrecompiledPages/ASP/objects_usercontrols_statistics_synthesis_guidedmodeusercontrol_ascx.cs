/*
 * Builds the fixed control tree for a guided-mode summary panel: a title with the current time, a
 * header with a level picker, elapsed time, two pie charts and finished/correct counts, then a
 * paged two-column list framed by a top and a bottom pager. FrameworkInitialize calls
 * __BuildControlTree once per instance, and that method calls one small builder per named control,
 * splicing each between literal HTML fragments in document order. Each header builder stores its
 * control in a field the base class declares, so the base class can fill it later. Each list row
 * is built by a template method whose controls are not stored in fields and are reached per item
 * through the base class's ItemDataBound handler.
 */
namespace ASP {
    using System.Drawing;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Code-behind control for the guided-mode summary. This class only builds the markup tree;
    /// data loading, the level change and the item handler come from the base class.
    /// </summary>
    public class objects_usercontrols_statistics_synthesis_guidedmodeusercontrol_ascx : Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.GuidedModeUserControl {
        
        /// <summary>
        /// Static, so one flag is shared by every instance of this control for the life of the
        /// application domain; the constructor moves it from false to true on the first
        /// construction and later constructions leave it as it is.
        /// </summary>
        private static bool @__initialized;


        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_statistics_synthesis_guidedmodeusercontrol_ascx() {
            // Ties this class to its markup file, so app-relative paths and resources used by the
            // control resolve against that file's folder.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Statistics/Synthesis/GuidedModeUserControl.ascx";
            // Only an instance that still sees false enters the block; once set, the flag is never
            // reset in this class.
            if ((global::ASP.objects_usercontrols_statistics_synthesis_guidedmodeusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_statistics_synthesis_guidedmodeusercontrol_ascx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed access to the current profile. The cast assumes the default profile provider
        /// class.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Reads the profile from the current HTTP context on each access, so the value
                // follows the request being served and is not cached on the control.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// The cast assumes the application type is ASP.global_asax; any other type throws
        /// InvalidCastException.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Fetched from the current context on every access, with no caching on the
                // control.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each header builder follows the same steps: create the control, store it in the
        /// inherited field, set its ID, and return it to __BuildControlTree, which adds it to the
        /// tree. The field is assigned before the control joins the tree, so base-class code that
        /// runs later finds a live control and not null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllblTitle() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // A Literal renders its Text with no wrapping tag, so the title text sits directly
            // inside the h2. No skin is applied to it here, unlike the Label builders.
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.lblTitle = @__ctrl;
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllblCurrentTime() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // Rendered inside a span after the title, so the time shares the h2 line.
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.lblCurrentTime = @__ctrl;
            @__ctrl.ID = "lblCurrentTime";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblHeader_Levels() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // Unlike the Literals, a Label renders its own span and takes the page theme's skin,
            // which is applied on the next line.
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblHeader_Levels = @__ctrl;
            // ApplyStyleSheetSkin runs before the ID is set, so theme values can be overridden by
            // properties assigned later.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblHeader_Levels";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.StyledDropDownListWithButton @__BuildControlddlHeader_Levels() {
            global::Selvivik.Web.WebControls.StyledDropDownListWithButton @__ctrl;
            // A custom dropdown that is stored in a field like the labels, so the base class can
            // read the chosen level and fill the options.
            @__ctrl = new global::Selvivik.Web.WebControls.StyledDropDownListWithButton();
            this.ddlHeader_Levels = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ddlHeader_Levels";
            // Picking a level posts the page back at once, so the base class can rebind the header
            // and list for that level.
            @__ctrl.UsePostBack = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllblHeader_TimePast_Prefix() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // The prefix is a bare Literal and the content beside it is a skinned Label; the two
            // sit in adjacent li elements of the same time list.
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.lblHeader_TimePast_Prefix = @__ctrl;
            @__ctrl.ID = "lblHeader_TimePast_Prefix";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblHeader_TimePast_Content() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // Holds the elapsed-time value shown in the header, next to the prefix built just
            // above.
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblHeader_TimePast_Content = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblHeader_TimePast_Content";
            return @__ctrl;
        }
        
        /// <summary>
        /// The header charts are stored in fields so the base class can fill them directly. The
        /// chart instances built for each list item are not stored, because there is one pair per
        /// row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__BuildControlchartHeader_Done() {
            // Header charts use the same pie chart user control class as the per-row charts; only
            // these two are kept in fields.
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
            this.chartHeader_Done = @__ctrl;
            // A nested user control must be tied to the page before it is added to the tree, or
            // its own children and resources are not set up.
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "chartHeader_Done");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__BuildControlchartHeader_Correct() {
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl;
            // Same steps as the Done chart, differing only in the field it fills and the ID it
            // gets.
            @__ctrl = new global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
            this.chartHeader_Correct = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "chartHeader_Correct");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblHeader_ActivitiesFinished() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // Rendered in the dd with class finished, under the two header charts.
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblHeader_ActivitiesFinished = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblHeader_ActivitiesFinished";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblHeader_FinishedAndCorrect() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // Rendered in the dd with class correct, beside the finished count.
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblHeader_FinishedAndCorrect = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblHeader_FinishedAndCorrect";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.Pagination @__BuildControlpgnTop() {
            global::Selvivik.Web.WebControls.Pagination @__ctrl;
            // The same Pagination type is built again for the bottom pager; the two instances are
            // independent controls with their own IDs.
            @__ctrl = new global::Selvivik.Web.WebControls.Pagination();
            this.pgnTop = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pgnTop";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a control for each list item. It is not stored in a field, because every row gets
        /// its own copy. The base handler has to find it by ID inside the item.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image @__BuildControl__control3() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            // Created anew each time the template runs, so a list of ten items holds ten separate
            // icon images.
            @__ctrl = new global::System.Web.UI.WebControls.Image();
            // Binding to this control lets relative paths and skins inside the template resolve
            // against this control rather than against the DataList item.
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "imgListTemplate_Icon";
            // Fixed alt text. The icon image itself is set per item when the item is bound.
            @__ctrl.AlternateText = "Icon";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControl__control4() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            // Like the icon, this control is bound to the outer user control and gets a skin, then
            // is given an ID that repeats in every row.
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblListTemplate_Title";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControl__control5() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            // No skin is applied to this Literal; it only carries the time prefix text for its
            // row.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "lblListTemplate_Time_Prefix";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControl__control6() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            // Holds the per-row time value beside the prefix Literal in the same ul.
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblListTemplate_Time_Content";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__BuildControl__control7() {
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl;
            // Unlike the header chart builders, this one keeps no field, so each row's chart can
            // only be reached through its item.
            @__ctrl = new global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "chartDone");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__BuildControl__control8() {
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl;
            // The second chart of each row, built the same way as the first and reached the same
            // way.
            @__ctrl = new global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "chartCorrect");
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body that DataList runs once per item, filling the item container passed in.
        /// Literals and controls must be added in this exact order so each tag opens and closes
        /// around the right control: topicList div, pic div holding the icon, dl with the title in
        /// dt, a time list in dd, then two chart dd cells.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            // AddParsedSubObject appends to the container's Controls collection, so the call order
            // here is the render order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Opens the topicList and pic divs that close in the next literal, after the icon.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <div class=\"topicList\">\r\n                                <div c" +
                        "lass=\"pic\">\r\n                                    "));
            System.Web.UI.WebControls.Image @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Closes the pic div and opens the dl and dt that wrap the title label.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </div>\r\n                                <dl>\r\n        " +
                        "                            <dt>"));
            System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Closes the dt, then opens the dd and the time list whose first li holds the prefix.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dt>\r\n                                    <dd>\r\n                                        <" +
                        "ul class=\"time\">\r\n                                            <li>"));
            System.Web.UI.WebControls.Literal @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                            <li>"));
            System.Web.UI.WebControls.Label @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the time list and its dd, then opens the first chart cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                        </ul>\r\n                                    </dd>\r\n" +
                    "                                    <dd class=\"chart\">\r\n                                        "));
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl5;
            // The chart IDs chartDone and chartCorrect repeat in every row. They stay unique on
            // the page because each DataList item is its own naming container.
            @__ctrl5 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Closes the first chart cell and opens the second.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </dd>\r\n                                    <dd class=\"chart\">\r\n" +
                    "                                        "));
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Closes the second chart cell, the dl and the topicList div, leaving the item
            // container balanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </dd>\r\n                                </dl>\r\n" +
                    "                            </div>\r\n                        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DataList @__BuildControllistMain() {
            // Stored in a field so the base class can set its data source and bind it; the item
            // template below decides what each row contains.
            global::System.Web.UI.WebControls.DataList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DataList();
            this.listMain = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The template is built fresh for each bound item. The chart IDs inside it therefore
            // stay unique only through the item's naming container.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "listMain";
            // With Vertical and 2 columns, items fill the first column top to bottom before the
            // second. For example, 5 items give a left column of 1–3 and a right column of 4–5.
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            @__ctrl.RepeatColumns = 2;
            // Flow layout renders spans and line breaks instead of a table, leaving the two-column
            // look to the topicList CSS.
            @__ctrl.RepeatLayout = System.Web.UI.WebControls.RepeatLayout.Flow;
            // The base handler fills each row's icon, title, time and charts. Without this wiring
            // the rows render empty.
            @__ctrl.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(base.listMain_ItemDataBound);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.Pagination @__BuildControlpgnBottom() {
            global::Selvivik.Web.WebControls.Pagination @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.Pagination();
            this.pgnBottom = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pgnBottom";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills this control with the whole panel in document order: title heading, header info
        /// with the level picker and elapsed time, header charts and counts, top pager, list,
        /// bottom pager. The parameter is the instance itself, passed from FrameworkInitialize, so
        /// the controls land in this control's own Controls collection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_statistics_synthesis_guidedmodeusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Opens the synthesis, guidedMode and contentArea divs and the h2; those three divs
            // stay open until the final literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div class=\"synthesis\">\r\n        <div class=\"guidedMode\">\r\n" +
                    "            <div class=\"contentArea\">\r\n                <h2>\r\n                "));
            System.Web.UI.WebControls.Literal @__ctrl1;
            @__ctrl1 = this.@__BuildControllblTitle();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Opens the span that wraps the current time and is closed in the literal after it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <span>"));
            System.Web.UI.WebControls.Literal @__ctrl2;
            @__ctrl2 = this.@__BuildControllblCurrentTime();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Closes the span and h2, then opens the header div, the headerInfo div, a dl and the
            // dt for the level label.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span>\r\n                </h2>\r\n                <div class=\"header\">\r\n" +
                    "                    <div class=\"headerInfo\">\r\n                                <dl>\r\n" +
                    "                                    <dt>"));
            System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.@__BuildControllblHeader_Levels();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Closes the dt opened in the previous literal. The level label and picker must
            // stay in this order to keep the dl well formed.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dt>\r\n                                    <dd>"));
            global::Selvivik.Web.WebControls.StyledDropDownListWithButton @__ctrl4;
            @__ctrl4 = this.@__BuildControlddlHeader_Levels();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the picker's dd and opens a second dd holding a time list, whose first li
            // takes the prefix.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dd>\r\n                                    <dd>\r\n" +
                    "                                            <ul class=\"time\">\r\n" +
                    "                                                <li>"));
            System.Web.UI.WebControls.Literal @__ctrl5;
            @__ctrl5 = this.@__BuildControllblHeader_TimePast_Prefix();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Closes the prefix li and opens the one for the elapsed-time value.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                                <li>"));
            System.Web.UI.WebControls.Label @__ctrl6;
            @__ctrl6 = this.@__BuildControllblHeader_TimePast_Content();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Closes the time list, its dd, the dl and the headerInfo div, then opens the
            // headerCharts div, a dl and the first chart cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                            </ul>\r\n                                    </dd>\r\n" +
                    "                                </dl>\r\n                    </div>\r\n" +
                    "                    <div class=\"headerCharts\">\r\n                                <dl>\r\n" +
                    "                                    <dd class=\"chart\">\r\n                                        "));
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl7;
            @__ctrl7 = this.@__BuildControlchartHeader_Done();
            @__parser.AddParsedSubObject(@__ctrl7);
            // Closes the Done chart cell and opens the one for the Correct chart.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </dd>\r\n                                    <dd class=\"chart\">\r\n" +
                    "                                        "));
            global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl8;
            @__ctrl8 = this.@__BuildControlchartHeader_Correct();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Closes the chart dl and opens a second dl inside headerCharts, with a dd of class
            // finished for the first count.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </dd>\r\n                                </dl>\r\n" +
                    "                                <dl>\r\n                                    <dd class=\"finished\">"));
            System.Web.UI.WebControls.Label @__ctrl9;
            @__ctrl9 = this.@__BuildControllblHeader_ActivitiesFinished();
            @__parser.AddParsedSubObject(@__ctrl9);
            // Closes the finished dd and opens the correct dd for the second count.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dd>\r\n                                    <dd class=\"correct\">"));
            System.Web.UI.WebControls.Label @__ctrl10;
            @__ctrl10 = this.@__BuildControllblHeader_FinishedAndCorrect();
            @__parser.AddParsedSubObject(@__ctrl10);
            // Closes the headerCharts and header divs, then opens the top paginationArea and its
            // inner pagination div around the top pager.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</dd>\r\n                                </dl>\r\n                    </div>\r\n                </div>\r\n" +
                    "                <div class=\"paginationArea\">\r\n                    <!-- Top Pagination Begins -->\r\n" +
                    "                    <div class=\"pagination\">"));
            global::Selvivik.Web.WebControls.Pagination @__ctrl11;
            // The top and bottom pagers are separate controls. The base class has to keep their
            // page state in step.
            @__ctrl11 = this.@__BuildControlpgnTop();
            @__parser.AddParsedSubObject(@__ctrl11);
            // Closes both top pager divs and opens the topicArea div that wraps the list.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                    <!-- Top Pagination Ends -->\r\n                    " +
                        "\r\n                </div>\r\n                <div class=\"topicArea\">\r\n       " +
                        "             \r\n                    <!-- Data List Begins -->\r\n             " +
                        "       "));
            System.Web.UI.WebControls.DataList @__ctrl12;
            // The list sits between the two pagers, so paging changes what is bound here and not
            // the header totals.
            @__ctrl12 = this.@__BuildControllistMain();
            @__parser.AddParsedSubObject(@__ctrl12);
            // Closes topicArea and opens the bottom paginationArea and pagination divs, mirroring
            // the top pager.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <!-- Data List Ends -->\r\n                </div>\r\n" +
                    "                <div class=\"paginationArea\">\r\n                    <!-- Bottom Pagination Begins -->\r\n" +
                    "                    <div class=\"pagination\">"));
            global::Selvivik.Web.WebControls.Pagination @__ctrl13;
            // Built after the list, so the bottom pager renders below it even though it is a
            // separate instance from the top one.
            @__ctrl13 = this.@__BuildControlpgnBottom();
            @__parser.AddParsedSubObject(@__ctrl13);
            // Closes the bottom pagination and paginationArea divs, then contentArea, guidedMode
            // and synthesis, the three opened by the first literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                    <!-- Bottom Pagination Ends -->\r\n                 " +
                        "   \r\n                </div>\r\n                \r\n            </div>\r\n        <" +
                        "/div>\r\n    </div>\r\n    "));
        }
        
        /// <summary>
        /// Framework hook that runs while the control is being constructed into the page, before
        /// Init; the base call is kept ahead of the tree build.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The base initialisation runs first so the control is ready before children are
            // added. The tree is built here, not in Load, so the child controls exist in time for
            // view state and postback data.
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
