namespace Selvivik.TellMeMore.Web.Learning {
    
    
    public partial class WordAndFunctionsActivityControl {
        #pragma warning disable 1591
        
        /// <summary>
        /// tooltipOnButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
        
        /// <summary>
        /// titleLabel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label titleLabel;
        
        /// <summary>
        /// tmmHeaderToolBar control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::ASP.objects_usercontrols_learning_training_common_toolbar_toolbar_ascx tmmHeaderToolBar;
        
        /// <summary>
        /// messageLabel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.Web.WebControls.SelvivikLabel messageLabel;
        
        /// <summary>
        /// instructionLabel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label instructionLabel;
        
        /// <summary>
        /// screenHelper control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        
        /// <summary>
        /// activityInformation control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        
        /// <summary>
        /// subActivityPanel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel subActivityPanel;
        
        #pragma warning restore 1591
    }
}
