namespace Selvivik.TellMeMore.WebControls
{
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Selvivik.Web;
    using System.Globalization;

    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;

    /// <summary>
    /// Tooltip Control which shows a piece of text when mouse moves over and hides when mouse moves out.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.Tooltip.Html.Tooltip.htm", "Selvivik.TellMeMore.WebControls")]
    public class TooltipControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Property name for tooltip CSS class.
        /// </summary>
        public const string PropertyNameTooltipClass = "tooltipclass";

        /// <summary>
        /// Property name for tooltip delay time value.
        /// </summary>
        public const string PropertyNameTooltipDelayTime = "tooltipdelaytime";

        /// <summary>
        /// Property name for tooltip title value.
        /// </summary>
        public const string PropertyNameTooltipTitle = "tooltiptitle";

        /// <summary>
        /// Property name for tooltip value.
        /// </summary>
        public const string PropertyNameTooltipText = "tooltiptext";

        /// <summary>
        /// Behavior id.
        /// </summary>
        private const string TooltipBehaviorId = "TooltipBehavior";

        /// <summary>
        /// The default CSS class.
        /// </summary>
        private const string DefaultCssClass = "tollTip";

        /// <summary>
        /// The tootip extender.
        /// </summary>
        private TooltipExtender tooltipExtender = new TooltipExtender();
        /// <summary>
        /// Gets or sets a value that identifies the control id.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        /// <summary>
        /// Gets tooltip extender.
        /// </summary>
        protected TooltipExtender TooltipExtender
        {
            get
            {
                return this.tooltipExtender;
            }
        }

        /// <summary>
        /// Gets the Id of the Tooltip control itself.
        /// </summary>
        protected string TooltipControlId
        {
            get { return ClientID; }
        }

        /// <summary>
        /// Gets the Id of the title area.
        /// </summary>
        protected string TitleAreaId
        {
            // Built from ID, not ClientID, so two tooltips with the same ID in different naming
            // containers produce clashing element ids.
            get { return string.Format(CultureInfo.CurrentCulture, "{0}TooltipCtrlTitle", ID); }
        }

        /// <summary>
        /// Gets the Id of the text area.
        /// </summary>
        protected string TextAreaId
        {
            get { return string.Format(CultureInfo.CurrentCulture, "{0}TooltipCtrlText", ID); }
        }

        #region Public

        /// <summary>
        /// Set tooltip to WebControl.
        /// </summary>
        /// <param name="control">
        /// WebControl.
        /// </param>
        /// <param name="title">
        /// Tooltip title.
        /// </param>
        /// <param name="text">
        /// Tooltip text.
        /// </param>
        /// <param name="cssClass">
        /// Tooltip css class.
        /// </param>
        public static void SetTooltip(IAttributeAccessor control, string title, string text, string cssClass)
        {
            // A null argument leaves any existing attribute in place, so a partial call updates
            // only the values it is given.
            if (title != null)
            {
                control.SetAttribute(PropertyNameTooltipTitle, title);
            }

            if (text != null)
            {
                control.SetAttribute(PropertyNameTooltipText, text);
            }

            if (cssClass != null)
            {
                control.SetAttribute(PropertyNameTooltipClass, cssClass);
            }
        }

        /// <summary>
        /// Copy tooltip from one WebControl to another.
        /// </summary>
        /// <param name="sourceControl">
        /// Source WebControl.
        /// </param>
        /// <param name="targetControl">
        /// Target WebControl.
        /// </param>
        public static void CopyTooltip(IAttributeAccessor sourceControl, IAttributeAccessor targetControl)
        {
            // All three attributes are copied as they are, so a value missing from the source is
            // passed through as returned by GetAttribute.
            targetControl.SetAttribute(PropertyNameTooltipTitle, sourceControl.GetAttribute(PropertyNameTooltipTitle));
            targetControl.SetAttribute(PropertyNameTooltipText, sourceControl.GetAttribute(PropertyNameTooltipText));
            targetControl.SetAttribute(PropertyNameTooltipClass, sourceControl.GetAttribute(PropertyNameTooltipClass));
        }

        /// <summary>
        /// Set tooltip to WebControl.
        /// </summary>
        /// <param name="control">
        /// WebControl.
        /// </param>
        /// <param name="title">
        /// Tooltip title.
        /// </param>
        /// <param name="text">
        /// Tooltip text.
        /// </param>
        public static void SetTooltip(IAttributeAccessor control, string title, string text)
        {
            // The choice of class depends only on whether a title is given: an empty or null title
            // gives "tooltip", otherwise "toolTipWithTitle".
            if (!string.IsNullOrEmpty(title))
            {                
                SetTooltip(
                    control,
                    title,
                    text,
                    "toolTipWithTitle");
            }
            else
            {
                SetTooltip(
                    control,
                    title,
                    text,
                    "tooltip");
            }
        }

        /// <summary>
        /// Set tooltip to WebControl.
        /// </summary>
        /// <param name="control">
        /// WebControl.
        /// </param>
        /// <param name="text">
        /// Tooltip text.
        /// </param>
        public static void SetTooltip(IAttributeAccessor control, string text)
        {
            // A null title selects the plain "tooltip" class and leaves any title attribute
            // already set on the control.
            SetTooltip(control, null, text);
        }

        /// <summary>
        /// Set tooltip to WebControls.
        /// </summary>
        /// <param name="controls">
        /// WebControls.
        /// </param>
        /// <param name="title">
        /// Tooltip title.
        /// </param>
        /// <param name="text">
        /// Tooltip text.
        /// </param>
        public static void SetTooltip(IAttributeAccessor[] controls, string title, string text)
        {
            // A null array throws before any control is changed.
            foreach (IAttributeAccessor control in controls)
            {
                SetTooltip(control, title, text);
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// Override this method to initialize Control and add all child controls correctly.
        /// </summary>
        protected override void CreateChildControls()
        {
            // The extender is added during CreateChildControls, so it needs ID to be set before
            // child controls are created.
            Initialization();
        }

        #endregion

        #region Private

        /// <summary>
        /// Initialize the control, such as tooltipExtender and child control.
        /// </summary>
        private void Initialization()
        {
            InitTooltipExtender();
            Controls.Add(tooltipExtender);
        }

        /// <summary>
        /// Initialize tootlipExtender, set properties.
        /// </summary>
        private void InitTooltipExtender()
        {
            // The extender targets this control by its server ID, so an extender with an unset ID
            // has no target to attach to.
            this.TooltipExtender.TargetControlID = ID;
            this.TooltipExtender.TooltipItemId = TooltipControlId;
            this.TooltipExtender.TitleElementId = TitleAreaId;
            this.TooltipExtender.TextElementId = TextAreaId;
            // Adding a suffix to ClientID keeps the behaviour id distinct from the control's own
            // client id, and unique for each tooltip.
            this.TooltipExtender.BehaviorID = this.ClientID + TooltipBehaviorId;
        }

        #endregion
    }
}
