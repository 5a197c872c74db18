namespace Selvivik.TellMeMore.WebControls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.Web;
   
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;

    /// <summary>
    /// This control will be shown after the user finishes a clause in TestGo/TestGo Plus.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.TestResultTip.Html.TestResultTipControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.TestResultTipBehavior",
        "Selvivik.TellMeMore.WebControls.Common.TMMEntry.TestResultTip.Script.TestResultTipBehavior.js")]

    public class TestResultTipControl : AjaxScriptControlBase
    {
        #region Common
        /// <summary>
        /// Gets or sets Text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets Score value.
        /// </summary>
        public string ScoreValue { get; set; }
       
        /// <summary>
        /// Gets or sets the Id of the object which is used to calculate position for this control.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("targetPositionId")]
        public string TargetObjectId { get; set; }

        /// <summary>
        /// Gets Self Id of this control.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selfId")]
        public string SelfId
        {
            // Passed to the script so it can find its own element when working out the position
            // next to the target.
            get { return this.ClientID; }
        }

        /// <summary>
        /// OnLoad event handler.
        /// </summary>
        /// <param name="e">
        /// Event args.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Render override.
        /// </summary>
        /// <param name="writer">Instance of HtmlTextWriter.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Registered during Render, so the tip's script descriptors are written when the
            // control renders.
            this.ScriptManager.RegisterScriptDescriptors(this);
            base.Render(writer);
        }

        #endregion
    }
}
