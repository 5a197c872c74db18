namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
    
    
    public partial class HistogramUserControl
    {
        
        /// <summary>
        /// ucMainHistogram control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Infragistics.WebUI.UltraWebChart.UltraChart ucMainHistogram;
    }
}
