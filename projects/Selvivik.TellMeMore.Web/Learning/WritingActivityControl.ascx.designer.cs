namespace Selvivik.TellMeMore.Web.Learning
{
    
    
    public partial class WritingActivityControl
    {
        
        /// <summary>
        /// tootipOnButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;
        
        /// <summary>
        /// lblTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.Web.WebControls.SelvivikLabel lblTitle;
        
        /// <summary>
        /// lblInstructions control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblInstructions;
        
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
        /// primaryGrammarLinks control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;
        
        /// <summary>
        /// pnlSubActivity control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
