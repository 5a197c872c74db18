/*
 * Finishes the sub-activity's fixed setup after the base class. It sets the toolbar ID, prepares
 * the validate and solution buttons, assigns the answer list box CSS classes, turns translations
 * on, and registers the sound and video player scripts. Both buttons start inactive with their
 * inactive CSS class and a localized tooltip title and text.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Globalization;
    using System.Web.UI;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;

    /// <summary>
    /// Subactivity Dialogue Comprehension Without Reco Control, InitializeControlProperties Method.
    /// </summary>
    public partial class DialogueComprehensionWithoutRecoSubActivityControl
    {
        #region Instance Methods

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // The base setup runs first so the settings below apply on top of it.
            base.InitializeControlProperties();

            // The toolbox Id for the Handlebar.
            ToolBarControlId = ActivityControl.ToolbarId;

            // Initialize the 'check answer' ("Validate") button.
            tmmCorrect.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            tmmCorrect.SetInactiveCssClass("confirm");
            tmmCorrect.SetActive(false);
            TooltipControl.SetTooltip(tmmCorrect, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            // Initialize the 'discard answer'("Solution") button.
            tmmDiscard.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            tmmDiscard.SetInactiveCssClass("solution");
            tmmDiscard.SetActive(false);
            TooltipControl.SetTooltip(tmmDiscard, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
           
            SetAnswerListBoxCssClass();

            // Translations are switched on here, and ShowTranslationFlag reads and writes this
            // same list box value.
            this.tmmAnswerListBox.ShowTranslation = true;

            // Register the sound player script.
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // Only the video player script resource is registered here. The player itself is
            // inserted later by the vp_insert call carried in VpInsertAndSet.
            ScriptUtility.RegisterVideoPlayerScriptResource(this);
          
            // Insert the sound player.
            string soundScript = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // A new GUID key makes every call a separate registration, so ScriptManager never
            // skips it as a repeat of an earlier key.
            ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), soundScript, true);
        }

        #endregion Instance Methods
    }
}
