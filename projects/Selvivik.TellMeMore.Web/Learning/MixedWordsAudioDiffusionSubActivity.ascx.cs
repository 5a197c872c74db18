/*
 * Renders one audio-diffusion mixed-words exercise. At pre-render it copies the subtitle, grid
 * letters, positioned words, word list, translation language and extender link method from the
 * owning activity control onto a grid control and a list control. It exposes the client IDs of the
 * grid, the list and the solution button to the client script component through extender
 * properties. The list is also given the grid's client ID and this control's client ID, so the
 * browser-side parts can reference each other. The solution button is built inactive and hidden.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;

    using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web;

    using AjaxControlToolkit;
    
    /// <summary>
    /// Mixed Words Audio Diffusion
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.MixedWordsAudioDiffusionSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MixedWords.MixedWordsAudioDiffusionSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MixedWordsAudioDiffusionSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public partial class MixedWordsAudioDiffusionSubActivityControl : SubActivityControlBase<SubActivityMixedWordsAudioDiffusion>
    {
        /// <summary>
        /// Gets the id of the MixedWordsGrid.
        /// </summary>        
        [ExtenderControlProperty]
        [ClientPropertyName("mixedWordsGridId")]
        public string MixedWordsGridId
        {
            get
            {
                // The ClientID, not the server ID, is exposed because the value is consumed by
                // client script working on the rendered page.
                return this.MixedWordsGrid.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the btnSolution control.
        /// </summary>      
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return this.btnSolution.ClientID;
            }
        }
        
        /// <summary>
        /// Gets the id of the MixedWordsList.
        /// </summary>           
        [ExtenderControlProperty]
        [ClientPropertyName("mixedWordsList")]
        public string MixedWordsListId
        {
            get
            {
                return this.MixedWordsList.ClientID;
            }
        }
        
        /// <summary>
        /// Gets the activity control.
        /// </summary>
        private MixedWordsAudioDiffusionActivityControl ActivityControl
        {
            get
            {
                // The cast throws InvalidCastException if this sub-activity is hosted by any other
                // activity control type. Every value bound below is read through this property.
                return (MixedWordsAudioDiffusionActivityControl)base.ActivityControl;
            }
        }

        /// <summary>
        /// Bind the grid
        /// </summary>
        private void BindingMixedWordsGrid()
        {
            // Binding happens at each pre-render, so the child controls receive whatever the
            // activity control holds at that moment. The grid receives Words and the list receives
            // WordsList, which are two separate collections.
            this.familyId.Text = ActivityControl.SubTitle;
            this.MixedWordsGrid.GridLetters = ActivityControl.GridLetters;
            this.MixedWordsGrid.Words = ActivityControl.Words;                        
            this.MixedWordsGrid.SubActivityClientId = this.ClientID;

            // The list is switched to the audio-diffusion display mode and is told the grid's
            // client ID, so it can reference the grid on the client.
            this.MixedWordsList.ActivityMode = MixedWordsDisplayMode.MixedWordsAudioDiffusion;
            this.MixedWordsList.Words = ActivityControl.WordsList;
            this.MixedWordsList.WordGridClientId = this.MixedWordsGrid.ClientID;
            // A method group is assigned, so the list holds a delegate to the activity extender's
            // SetLinks rather than a computed value. The extender must therefore exist before this
            // runs.
            this.MixedWordsList.LinkMethod = ActivityControl.ActivityExtender.SetLinks;
            this.MixedWordsList.TransLanguage = ActivityControl.TranslationLanguage;
            this.MixedWordsList.SubActivityClientId = this.ClientID;
        }        
        
        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Button text and the three tooltip attributes come from localized resource keys. The
            // attributes are written as plain HTML attributes on the rendered button.
            this.btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            this.btnSolution.SetInactiveCssClass("solution");
            this.btnSolution.SetActive(false);
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
            // The inline display none hides the button on first render, on top of the inactive
            // state set above.
            this.btnSolution.Style["display"] = "none";            
        }

        /// <summary>
        ///  Event raised before the control is rendered.
        /// </summary>
        /// <param name="e">Event Argument.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The base pre-render runs first and binding second, so the grid and list hold their
            // data before they render themselves.
            base.OnPreRender(e);
            this.BindingMixedWordsGrid();
        }        
    }
}
