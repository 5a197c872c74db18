/*
 * Builds a user control that holds one 3D pie chart and gives that chart to the page framework.
 * When the framework calls FrameworkInitialize, the base setup runs first and then the control
 * tree is built: a newline literal, then the chart. The chart is created and stored in
 * MainPieChart. Its tooltips, pie appearance, color model and legend are then each set by their
 * own helper method. Profile and ApplicationInstance cast the current request's profile and
 * application objects to typed forms.
 */
namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Statistics/Synthesis/Charts/PieChartUserControl.ascx
    /// (markup: that path in Selvivik.TellMeMore.Web): one 3D pie chart, MainPieChart, with the markup's
    /// chart settings. The markup's axis settings are left out: every axis there is hidden and a
    /// pie chart draws none.
    /// </summary>
    public class objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx : global::Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts.PieChartUserControl {
        
        /// <summary>
        /// Shared by every instance of this control. The first constructor call sets it to true,
        /// and nothing else in this code reads it.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx() {
            // Records the app-relative path of the markup this control corresponds to. It is set
            // on every instance, not only the first.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Statistics/Synthesis/Charts/PieChartUserControl.ascx";
            if ((global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // This is a direct cast, so it throws an InvalidCastException if the context's
                // profile is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(Infragistics.UltraChart.Resources.Appearance.WebTooltipAppearance @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.White;
            @__ctrl.BorderColor = System.Drawing.Color.DarkGray;
            @__ctrl.Font.Bold = false;
            @__ctrl.Font.Italic = false;
            @__ctrl.Font.Overline = false;
            @__ctrl.Font.Strikeout = false;
            @__ctrl.Font.Underline = false;
            @__ctrl.FormatString = "<CUSTOM_TOOLTIP>";
            @__ctrl.Padding = 10;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control3(Infragistics.UltraChart.Resources.Appearance.PieChart3DAppearance @__ctrl) {
            @__ctrl.RadiusFactor = 100;
            @__ctrl.Labels.Visible = false;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(Infragistics.UltraChart.Resources.Appearance.ColorAppearance @__ctrl) {
            // An alpha of 255 is fully opaque, so slices blend with nothing behind them.
            @__ctrl.AlphaLevel = ((byte)(255));
            @__ctrl.ColorBegin = System.Drawing.Color.Blue;
            @__ctrl.ColorEnd = System.Drawing.Color.Silver;
            // With LinearRange, slice colors are taken from the range that runs from ColorBegin
            // (blue) to ColorEnd (silver).
            @__ctrl.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.LinearRange;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control5(Infragistics.UltraChart.Resources.Appearance.LegendAppearance @__ctrl) {
            @__ctrl.BorderThickness = 0;
            @__ctrl.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Bottom;
            @__ctrl.Visible = true;
            // Each legend entry shows the item label and then its value with two decimals and a
            // literal percent sign. For example, a value of 12.5 reads "(12.50%)" and 0.5 reads
            // "(0.50%)".
            @__ctrl.FormatString = " <ITEM_LABEL> (<DATA_VALUE:#0.00>%)";
            @__ctrl.SpanPercentage = 40;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Infragistics.WebUI.UltraWebChart.UltraChart @__BuildControlMainPieChart() {
            global::Infragistics.WebUI.UltraWebChart.UltraChart @__ctrl;
            @__ctrl = new global::Infragistics.WebUI.UltraWebChart.UltraChart();
            // The field is assigned before configuration so that MainPieChart and the configured
            // chart are the same object.
            this.MainPieChart = @__ctrl;
            // The skin is applied before the explicit settings below. Any property set afterwards
            // overrides the skin's value for that property.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "MainPieChart";
            @__ctrl.BackgroundImageFileName = "";
            @__ctrl.BorderColor = System.Drawing.Color.Black;
            @__ctrl.BorderWidth = new System.Web.UI.WebControls.Unit(1D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart3D;
            @__ctrl.EmptyChartText = "Data Not Available. Please call UltraChart.Data.DataBind() after setting valid Dat" +
                "a.DataSource";
            @__ctrl.Transform3D.XRotation = 50F;
            @__ctrl.Transform3D.Scale = 100F;
            @__ctrl.Version = "8.3";
            @__ctrl.ImagePipePageName = "~/ImagePipe.aspx";
            // Each helper configures an existing sub-object of the chart in place rather than
            // replacing it.
            this.@__BuildControl__control2(@__ctrl.Tooltips);
            @__ctrl.Border.Thickness = 0;
            // Works together with ImagePipePageName above, which names the page the chart image is
            // served through.
            @__ctrl.DeploymentScenario.Scenario = Infragistics.UltraChart.Shared.Styles.ImageDeploymentScenario.Session;
            this.@__BuildControl__control3(@__ctrl.PieChart3D);
            this.@__BuildControl__control4(@__ctrl.ColorModel);
            // A new chart is built on every call, so exactly one gradient effect is added per
            // chart.
            @__ctrl.Effects.Effects.Add(new Infragistics.UltraChart.Resources.Appearance.GradientEffect());
            this.@__BuildControl__control5(@__ctrl.Legend);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Keeps the newline that comes before the chart in the markup, so the rendered output
            // matches it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::Infragistics.WebUI.UltraWebChart.UltraChart @__ctrl1 = this.@__BuildControlMainPieChart();
            // Children are added in order, so the literal renders before the chart.
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization must run before the tree is built, so that the children are
            // added to a control that is fully set up.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
