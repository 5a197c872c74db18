namespace Selvivik.TellMeMore.Web.Learning
{
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Web.Common;

    /// <summary>
    /// Base class for the dialogues.
    /// </summary>
    /// <typeparam name="TSubActivity">Type of the sub-activity.</typeparam>
    [ClientScriptResource("Selvivik.Web.WebControls.DialogueSubActivityControlBase", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueSubActivityControlBase.js")]
    public class DialogueSubActivityControlBase<TSubActivity> : SubActivityControlBase<TSubActivity>
        where TSubActivity : SubActivity
    {
        #region Properties
        /// <summary>
        /// Accessor to the public property IsToGetScriptOrTranslation
        /// </summary>
        public bool IsToGetScriptOrTranslation { get; set; } 
        #endregion
    }
}
