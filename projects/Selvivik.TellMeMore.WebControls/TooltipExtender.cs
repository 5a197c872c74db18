namespace Selvivik.TellMeMore.WebControls
{
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.Web;
  
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;

    /// <summary>
    /// Extended control for TooltipControl.
    /// </summary>
    [TargetControlType(typeof(Control))]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.TooltipBehavior", "Selvivik.TellMeMore.WebControls.Common.Tooltip.Script.TooltipBehavior.js")]
    public class TooltipExtender : AjaxExtenderControlBase
    {
        /// <summary>
        /// Initializes a new instance of the TooltipExtender class.
        /// </summary>
        public TooltipExtender()
        {
            // The attribute names are the shared constants from TooltipControl, so SetTooltip
            // writes exactly the attributes that the script reads.
            this.AttributeNameTooltipClass = TooltipControl.PropertyNameTooltipClass;
            this.AttributeNameTooltipTitle = TooltipControl.PropertyNameTooltipTitle;
            this.AttributeNameTooltipText = TooltipControl.PropertyNameTooltipText;
            this.AttributeNameTooltipDelayTime = TooltipControl.PropertyNameTooltipDelayTime;
        }

        /// <summary>
        /// Gets or sets a value indicating the Id of the element to show tooltip.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("tooltipItemId")]
        public string TooltipItemId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the client Id of the element to show tooltip title text.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("titleElementId")]
        public string TitleElementId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the client Id of the element to show tooltip text.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("textElementId")]
        public string TextElementId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the attribute name for tooltip css class.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("attrTooltipClass")]
        public string AttributeNameTooltipClass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the attribute name for tooltip text value.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("attrTooltipText")]
        public string AttributeNameTooltipText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the attribute name for tooltip title value.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("attrTooltipTitle")]
        public string AttributeNameTooltipTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the attribute name for tooltip delay time value.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("attrTooltipDelayTime")]
        public string AttributeNameTooltipDelayTime { get; set; }
    }
}
