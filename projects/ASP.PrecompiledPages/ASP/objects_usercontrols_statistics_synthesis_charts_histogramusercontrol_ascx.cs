/*
 * Builds the histogram control's content: one chart, ucMainHistogram, followed by a line break.
 * The chart builder hands each part to a helper: tooltip fonts, a zero-thickness border, one
 * default gradient effect, and an axis grid of six axes, X, Y, Y2, X2, Z and Z2. Each axis has its
 * own major and minor gridlines, item labels and series labels. Most helpers create an object, set
 * fixed values and return it for the caller to assign. The effects and layout helpers instead fill
 * an object the caller passes in. The whole chain runs once per instance, from
 * FrameworkInitialize.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
    using System.Resources;
    using System.Drawing;
    using Infragistics.UltraChart.Shared.Styles;
    
    
    /// <summary>
    /// HistogramUserControl in its markup-backed form. It builds a single chart, ucMainHistogram,
    /// with fixed colours, fonts, gridlines and label formats. No data source is set anywhere in
    /// this class, so the chart has nothing to plot until other code gives it data.
    /// </summary>
    public class objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx : Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts.HistogramUserControl {
        
        /// <summary>
        /// Static, so one flag serves every instance in the AppDomain rather than one per control.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over these builder methods when only user
        /// code is debugged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx() {
            // This is the path of the markup file the class stands for. ASP.NET resolves
            // "~"-relative URLs and theme lookups for this control against it, so it must match
            // where the .ascx lives.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Statistics/Synthesis/Charts/HistogramUserControl.ascx";
            // The static flag is raised on the first construction in the AppDomain and is read for
            // nothing else in this class. Two threads racing here both just write true.
            if ((objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx.__initialized == false)) {
                objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// This gives typed access to the request's profile. The cast throws InvalidCastException
        /// if the profile is of another type, and yields null when Context.Profile is null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// This gives typed access to the application object. The cast throws if the running
        /// application instance is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets only the font style flags of the tooltip appearance, and every other tooltip
        /// property keeps the default of a new object. The chart builder assigns the result to
        /// Tooltips in place of whatever object the chart held.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.WebTooltipAppearance __BuildControl__control2() {
            Infragistics.UltraChart.Resources.Appearance.WebTooltipAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.WebTooltipAppearance();
            // Every font style flag is cleared explicitly, so tooltip text is plain whatever the
            // defaults are.
            __ctrl.Font.Bold = false;
            __ctrl.Font.Italic = false;
            __ctrl.Font.Overline = false;
            __ctrl.Font.Strikeout = false;
            __ctrl.Font.Underline = false;
            return __ctrl;
        }
        
        /// <summary>
        /// The result is assigned to the chart's Border as a whole. Any border property not set
        /// here takes the new object's default rather than an earlier value or a skin value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.BorderAppearance __BuildControl__control3() {
            Infragistics.UltraChart.Resources.Appearance.BorderAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.BorderAppearance();
            // Thickness 0 keeps the chart image free of an outline. The colour matters only if
            // that thickness is raised.
            __ctrl.Color = System.Drawing.Color.Empty;
            __ctrl.Thickness = 0;
            return __ctrl;
        }
        
        /// <summary>
        /// No property is set, so this gradient uses the defaults of a newly built GradientEffect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GradientEffect __BuildControl__control6() {
            Infragistics.UltraChart.Resources.Appearance.GradientEffect __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            return __ctrl;
        }
        
        /// <summary>
        /// Add appends to the collection the chart already owns, so entries already there are kept
        /// and this gradient follows them. Because the chain runs once per instance, each chart
        /// gets exactly one gradient from here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control5(Infragistics.UltraChart.Resources.Effects.EffectsCollection __ctrl) {
            Infragistics.UltraChart.Resources.Appearance.GradientEffect __ctrl1 = this.__BuildControl__control6();
            __ctrl.Add(__ctrl1);
        }
        
        /// <summary>
        /// Passes on only the Effects collection of the appearance it is given, and changes no
        /// other effects setting.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control4(Infragistics.UltraChart.Resources.Appearance.EffectsAppearance __ctrl) {
            this.__BuildControl__control5(__ctrl.Effects);
        }
        
        /// <summary>
        /// Paint settings that become the PE of the axis grid. Only ElementType and Fill are set;
        /// every other paint property keeps its default.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.PaintElement __BuildControl__control8() {
            Infragistics.UltraChart.Resources.Appearance.PaintElement __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            __ctrl.ElementType = Infragistics.UltraChart.Shared.Styles.PaintElementType.None;
            __ctrl.Fill = System.Drawing.Color.Cornsilk;
            return __ctrl;
        }
        
        /// <summary>
        /// Major gridlines for X. Alpha 255, Gainsboro, solid, thickness 1 and visible recur
        /// unchanged in the major gridline builder of every axis, each as a separate object, so a
        /// new grid colour has to be set in six places.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control10() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            // 255 is full opacity on the 0 to 255 alpha scale. A lower value lets the grid
            // background show through the line.
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control11() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            // Minor gridlines are configured but hidden, so only the Gainsboro major lines are
            // drawn. Every axis below follows this same pair.
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        /// <summary>
        /// Layout for X's series labels. Auto is the only value any layout helper here sets. There
        /// are twelve such helpers, one for the item labels and one for the series labels of each
        /// axis.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control14(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for X, DimGray and aligned Near. No FormatString is set, unlike the series
        /// labels of Y, Y2 and X2, which set it to an empty string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control13() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            // A new Font is created for every label object, so no Font instance is shared between
            // labels. All label text uses Verdana at 7 points.
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Series labels on X are turned vertical while the item labels above them stay
            // horizontal.
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            // Layout is not replaced but configured on the object this appearance already holds,
            // and only after the direct properties above are set.
            this.__BuildControl__control14(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control15(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for X: horizontal, DimGray and aligned Near.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control12() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Each tick is labelled with the item label of its data row, not with a number.
            __ctrl.ItemFormatString = "<ITEM_LABEL>";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            // The series label object is built fresh and replaces the one this label appearance
            // started with.
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control13();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control15(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// X axis. All six axis builders share line thickness 1 and the Smart tick style. They
        /// differ in TickmarkInterval (Y has 20, Y2 has 10 and the rest 0), in Visible (false only
        /// for Z and Z2), and in what their label helpers set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control9() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 0D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = true;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control10();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control11();
            __ctrl.MinorGridLines = __ctrl2;
            // Labels is assigned last, after its helper has already swapped in new series labels
            // and set the layout, so the axis receives a finished label object. MajorGridLines and
            // MinorGridLines are likewise replaced, not edited.
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control12();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        /// <summary>
        /// Major gridlines for Y, a fresh object with the same values as for X.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control17() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control18() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control21(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for Y are horizontal and aligned Far, while Y's item labels are vertical.
        /// FormatString is set to an empty string, the only format these labels get.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control20() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Far;
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            __ctrl.FormatString = "";
            this.__BuildControl__control21(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control22(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for Y: vertical, DimGray and aligned Far. Y is the value axis, so its ticks
        /// print DATA_VALUE numbers, while X prints ITEM_LABEL text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control19() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Far;
            // Value labels keep at least two integer digits and at most two decimals, with
            // trailing zeros dropped. For example, 5 reads "05", 7.5 reads "07.5", 12.346 reads
            // "12.35" and 100 reads "100".
            __ctrl.ItemFormatString = "<DATA_VALUE:00.##>";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control20();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control22(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// Y axis, visible, with a tick interval of 20, the largest in the grid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control16() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 20D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = true;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control17();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control18();
            __ctrl.MinorGridLines = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control19();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        /// <summary>
        /// From here to the end, the gridline builders of Y2, X2, Z and Z2 repeat X's major and
        /// minor pair unchanged; only labels and axis settings differ.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control24() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control25() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control28(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for Y2 are Gray where Y uses DimGray, and aligned Near where Y uses Far.
        /// The secondary axes Y2, X2 and Z2 all use Gray, while X, Y and Z use DimGray.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control27() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            __ctrl.FormatString = "";
            this.__BuildControl__control28(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control29(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for Y2 use Y's value format, so both vertical scales print numbers alike:
        /// 3.14159 reads 03.14 and -2.5 reads -02.5 on either side.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control26() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.ItemFormatString = "<DATA_VALUE:00.##>";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control27();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control29(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// Y2 axis, visible, with a tick interval of 10 against Y's 20.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control23() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 10D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = true;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control24();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control25();
            __ctrl.MinorGridLines = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control26();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control31() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control32() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control35(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for X2 are Gray, vertical and aligned Far, where X's series labels are
        /// DimGray and aligned Near.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control34() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Far;
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            __ctrl.FormatString = "";
            this.__BuildControl__control35(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control36(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for X2 print the row's item label as X does, but in Gray and aligned Far.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control33() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Far;
            __ctrl.ItemFormatString = "<ITEM_LABEL>";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control34();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control36(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// X2 axis, visible, with interval 0 like X.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control30() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 0D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = true;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control31();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control32();
            __ctrl.MinorGridLines = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control33();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control38() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control39() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control42(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for Z: DimGray, vertical and aligned Near, with no FormatString set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control41() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.__BuildControl__control42(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control43(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for Z are vertical and DimGray. Their ItemFormatString is an empty string,
        /// where X and Y give a label template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control40() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.DimGray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.ItemFormatString = "";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control41();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control43(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// Z axis: built with the same parts as the shown axes, but with Visible set to false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control37() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 0D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = false;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control38();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control39();
            __ctrl.MinorGridLines = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control40();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control45() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.Gainsboro;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __BuildControl__control46() {
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            __ctrl.AlphaLevel = 255;
            __ctrl.Color = System.Drawing.Color.LightGray;
            __ctrl.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            __ctrl.Thickness = 1;
            __ctrl.Visible = false;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control49(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Series labels for Z2 use the same settings as Z, but in Gray.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __BuildControl__control48() {
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.__BuildControl__control49(__ctrl.Layout);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control50(Infragistics.UltraChart.Resources.Appearance.AxisLabelLayoutAppearance __ctrl) {
            __ctrl.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
        }
        
        /// <summary>
        /// Item labels for Z2 match Z, including the empty ItemFormatString, but in Gray.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __BuildControl__control47() {
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance();
            __ctrl.Font = new System.Drawing.Font("Verdana", 7F);
            __ctrl.FontColor = System.Drawing.Color.Gray;
            __ctrl.HorizontalAlign = System.Drawing.StringAlignment.Near;
            __ctrl.ItemFormatString = "";
            __ctrl.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            __ctrl.VerticalAlign = System.Drawing.StringAlignment.Center;
            Infragistics.UltraChart.Resources.Appearance.AxisSeriesLabelAppearance __ctrl1 = this.__BuildControl__control48();
            __ctrl.SeriesLabels = __ctrl1;
            this.__BuildControl__control50(__ctrl.Layout);
            return __ctrl;
        }
        
        /// <summary>
        /// Z2 axis: hidden like Z, with interval 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.AxisAppearance __BuildControl__control44() {
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.AxisAppearance();
            __ctrl.LineThickness = 1;
            __ctrl.TickmarkInterval = 0D;
            __ctrl.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            __ctrl.Visible = false;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl1 = this.__BuildControl__control45();
            __ctrl.MajorGridLines = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance __ctrl2 = this.__BuildControl__control46();
            __ctrl.MinorGridLines = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance __ctrl3 = this.__BuildControl__control47();
            __ctrl.Labels = __ctrl3;
            return __ctrl;
        }
        
        /// <summary>
        /// Each axis gets its own freshly built appearance object, and no gridline, label or layout
        /// object is shared between axes. A change to one axis therefore never leaks into another,
        /// but a look meant for all axes has to be repeated in every builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.UltraChart.Resources.Appearance.ChartGridAppearance __BuildControl__control7() {
            Infragistics.UltraChart.Resources.Appearance.ChartGridAppearance __ctrl;
            __ctrl = new Infragistics.UltraChart.Resources.Appearance.ChartGridAppearance();
            // PE is assigned first, then the axes in the order X, Y, Y2, X2, Z, Z2. Each goes to
            // its own property, so the order only decides which helper runs first.
            Infragistics.UltraChart.Resources.Appearance.PaintElement __ctrl1 = this.__BuildControl__control8();
            __ctrl.PE = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl2 = this.__BuildControl__control9();
            __ctrl.X = __ctrl2;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl3 = this.__BuildControl__control16();
            __ctrl.Y = __ctrl3;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl4 = this.__BuildControl__control23();
            __ctrl.Y2 = __ctrl4;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl5 = this.__BuildControl__control30();
            __ctrl.X2 = __ctrl5;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl6 = this.__BuildControl__control37();
            __ctrl.Z = __ctrl6;
            Infragistics.UltraChart.Resources.Appearance.AxisAppearance __ctrl7 = this.__BuildControl__control44();
            __ctrl.Z2 = __ctrl7;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Infragistics.WebUI.UltraWebChart.UltraChart __BuildControlucMainHistogram() {
            Infragistics.WebUI.UltraWebChart.UltraChart __ctrl;
            __ctrl = new Infragistics.WebUI.UltraWebChart.UltraChart();
            // The field is assigned before any property is set, so the object configured below is
            // the same one page code reaches through ucMainHistogram.
            this.ucMainHistogram = __ctrl;
            // The skin from the page's StyleSheetTheme is applied before the explicit settings
            // below, so every value set afterwards wins over the skin. Moving this call after them
            // would let skin values overwrite the chart's look.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            // FindControl and the rendered client id both derive from this ID, so renaming it
            // breaks any lookup by the string "ucMainHistogram".
            __ctrl.ID = "ucMainHistogram";
            // This is a zero-pixel border on the web control itself. The outline drawn inside the
            // chart image is set separately through Border below.
            __ctrl.BorderWidth = new System.Web.UI.WebControls.Unit(0D, System.Web.UI.WebControls.UnitType.Pixel);
            __ctrl.Version = "8.3";
            // Tooltips and Border are swapped for whole new objects, so any values the skin gave
            // them do not survive.
            Infragistics.UltraChart.Resources.Appearance.WebTooltipAppearance __ctrl1 = this.__BuildControl__control2();
            __ctrl.Tooltips = __ctrl1;
            Infragistics.UltraChart.Resources.Appearance.BorderAppearance __ctrl2 = this.__BuildControl__control3();
            __ctrl.Border = __ctrl2;
            // Effects is a collection the chart already owns, so it is filled in place rather than
            // replaced. The label Layout objects below are handled the same way.
            this.__BuildControl__control4(__ctrl.Effects);
            // The axis grid is assigned last and replaces the chart's grid appearance whole, so
            // none of its earlier axis settings remain.
            Infragistics.UltraChart.Resources.Appearance.ChartGridAppearance __ctrl3 = this.__BuildControl__control7();
            __ctrl.Axis = __ctrl3;
            return __ctrl;
        }
        
        /// <summary>
        /// Building the chart before the parser cast changes nothing, because the chart joins the
        /// control tree only when it is added. It is added before the line break, so its output
        /// comes first.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx __ctrl) {
            Infragistics.WebUI.UltraWebChart.UltraChart __ctrl1 = this.__BuildControlucMainHistogram();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Base setup runs first, then the tree, once per instance. A second call would add another
        /// chart and point ucMainHistogram at it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
