/*
 * Configures the crossword grid, soft keyboard, validate and solution buttons and solution popup
 * menu of one audio-diffusion crossword sub-activity, and publishes their client ids to the client
 * script component named in the class attributes. InitializeControlProperties sets text, tooltips,
 * menu items and keyboard settings from localized resources and from the parent activity control
 * (toolbar, keyboard characters). LoadControls then copies the Words collection into the grid and
 * links the grid to the keyboard and to this control's ClientID. Words must therefore be assigned
 * before LoadControls runs, or the grid gets no words.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;

using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Sub Activity Control for Crosswords
	/// </summary>
	[ClientScriptResourceAttribute("Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsAudioDiffusionSubActivity.js")]
    [CallbackProcessorAttribute(
    "Selvivik.TellMeMore.Web.Learning.CrosswordsAudioDiffusionSubActivityProcessor", 
    "Selvivik.TellMeMore.WebApplication")]
	public class CrosswordsAudioDiffusionSubActivityControl: 
	SubActivityControlBase<SubActivityCrosswordsAudioDiffusion>
	{
        #region Constant fields

        /// <summary>
        /// CSS class given to the soft keyboard in InitializeControlProperties.
        /// </summary>
        private const string CSSCLASS_SOFT_KEYBOARD  = "keyboard";
        private const string TooltipOnButtonClass = "tooltipOnButton";
        /// <summary>
        /// CSS class of the solution popup menu.
        /// </summary>
        private const string PopMenuClass = "crosswordsPopupMenu";
        /// <summary>
        /// Two space-separated CSS classes given to each of the two popup menu items.
        /// </summary>
        private const string MenuItemClass = "icoItem pronounceIcoItem";
        private const string SolutionButton = "Solution";

        #endregion

        #region Private fields
        /// <summary>
        /// Backing store of Words; it may stay null, and LoadControls then adds no word to the
        /// grid.
        /// </summary>
        private Collection <Selvivik.TellMeMore.WebControls.Learning.Word> _words;

        //Les variables privées déclarées ici correspondent aux contrôles rajouter à partir de votre pèage html, 
        //ASP.NET les crée de manière tautomatique à partir de l'id du serveur comme cela est déclaré dans le script
        //de declaration du contrôle.

        // Controls
        protected CrosswordsControl crosswordControl;
        protected SoftKeyboard tmmSoftKeyboard;
        /// <summary>
        /// Anchor element for the popup menu; its ClientID is also sent to the client as
        /// solutionButtonId, while mbtnSolution only gets text, a CSS class and tooltips.
        /// </summary>
        protected HtmlGenericControl btnSolution;
        protected SelvivikButton mbtnSolution;
        protected SelvivikButton btnConfirm;
        /// <summary>
        /// Menu offering the solution for the current selection or for the whole grid.
        /// </summary>
        protected PopupMenu popupMenu;
        #endregion

		/// <summary>
		/// Gets the Activity Control. The subactivity control shall not use the Control.Parent property that may return null.
		/// </summary>
		private CrosswordsAudioDiffusionActivityControl ActivityControl
		{
			get
			{
				// The cast throws InvalidCastException if the base activity control is of another
				// type; the parent's Toolbar, KeyboardCharacters and CrosswordsGridDimension are
				// read through it.
				return (CrosswordsAudioDiffusionActivityControl)base.ActivityControl;
			}
		}

        public Collection<Selvivik.TellMeMore.WebControls.Learning.Word> Words
        {
            get { return _words; }
            set { _words = value; }
        }

        #region Id of Children Controls
        /// <summary>
        /// Exposed to the client component under the name given in ClientPropertyName.
        /// </summary>
        [ClientPropertyName("correctionButtonId"), ExtenderControlProperty]
        public string CorrectionButtonId
        {
            get
            {
                return btnConfirm.ClientID;
            }
        }

        [ClientPropertyName("solutionButtonId"), ExtenderControlProperty]
        public string SolutionButtonId
        {
            get
            {
                return this.btnSolution.ClientID;
            }
        }

        /// <summary>
        /// Control ID of the crosswordControl.
        /// </summary>
        [ClientPropertyName("crosswordControlId"), ExtenderControlProperty]
        public string CrosswordControlId
        {
            get
            {
                return crosswordControl.ClientID;
            }
        }

        /// <summary>
        /// Built from the prefix: "m" + "1" gives "m1" for the current-selection item and "m2" for
        /// the whole-grid item; these are fixed strings, not read from popupMenu.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("currentMenuItemId")]
        public string CurrentMenuItemId
        {
            get
            {
                return ObjectIdPrefix.MenuItem + "1";
            }
        }

        [ExtenderControlProperty, ClientPropertyName("allMenuItemId")]
        public string AllMenuItemId
        {
            get
            {
                return ObjectIdPrefix.MenuItem + "2";
            }
        }

        #endregion
        
        #region Protected members

		protected override void InitializeControlProperties()
		{
			// Ties this sub-activity to the toolbar of the parent activity control.
			base.ToolBarControlId = ActivityControl.Toolbar.ID;

            // The button
            btnConfirm.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnConfirm.SetInactiveCssClass("confirm");
            // Both buttons start inactive and show their inactive CSS class.
            btnConfirm.SetActive(false);

            // These custom attributes carry the tooltip CSS class, title and text as plain HTML
            // attributes.
            btnConfirm.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnConfirm.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnConfirm.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            mbtnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            mbtnSolution.SetInactiveCssClass("crossSolution");
            mbtnSolution.SetActive(false);

            mbtnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            mbtnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            mbtnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // The menu is placed relative to btnSolution's client element, not to mbtnSolution.
            popupMenu.RelativeBerthAimClientId = btnSolution.ClientID;
            popupMenu.CssClass = PopMenuClass;
            // the menu keeps its items in its state: cleared first, a later load (a reload, a postback) does not list them twice
            popupMenu.Items.Clear();

            PopupMenuItem solutionOfSelection = new PopupMenuItem();
            solutionOfSelection.Text = LocalizationUtility.GetResourceString("STR_SOLUTION_OF_THE_SELECTION_Crossword");
            solutionOfSelection.CssClass = MenuItemClass;
            // The click script finds the client component registered under this control's ClientID
            // and calls getCurrentSolution on it; the id is placed inside single quotes in the
            // script.
            solutionOfSelection.ClientClickedJSFunction = "$find('" + ClientID + "').getCurrentSolution();";
            popupMenu.Items.Add(solutionOfSelection);

            PopupMenuItem solutionOfTheCrossword = new PopupMenuItem();
            solutionOfTheCrossword.Text = LocalizationUtility.GetResourceString("STR_SOLUTION_OF_THE_CROSSWORD");
            solutionOfTheCrossword.CssClass = MenuItemClass;
            // Same lookup as the first item, but it calls getAllSolution to reveal the whole grid.
            solutionOfTheCrossword.ClientClickedJSFunction = "$find('" + ClientID + "').getAllSolution();";
            popupMenu.Items.Add(solutionOfTheCrossword);

			// The keyboard's keys come from the parent activity control.
			tmmSoftKeyboard.Characters = ActivityControl.KeyboardCharacters;
			tmmSoftKeyboard.IsAverageLayout = true;

            tmmSoftKeyboard.CssClass = CSSCLASS_SOFT_KEYBOARD;
            tmmSoftKeyboard.MaxRowKeysCount = LearningConfigure.MaxRowKeysCount;
            tmmSoftKeyboard.AutoHide = false;
			tmmSoftKeyboard.DisplayMode = Selvivik.Web.WebControls.DisplayMode.Static;
            // Format string with two placeholders, {0} and {1}, filled in by the SoftKeyboard.
            tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";
		}

        /// <summary>
        /// Loads this instance.
        /// </summary>
		public override void LoadControls()
		{
			// Puts the shared crossword grid into its audio-diffusion mode before the words are
			// added.
			crosswordControl.ActivityMode = Selvivik.TellMeMore.WebControls.Learning.CrosswordsDisplayMode.CrosswordAudioDiffusion;

            if (Words != null)
            {
                // Each word is appended to the grid's existing Words, which are not cleared first.
                foreach(Selvivik.TellMeMore.WebControls.Learning.Word word in Words)
                {
                    crosswordControl.Words.Add(word);
                }
            }

			// Gives the grid the keyboard's client id and this control's client id, so the grid
			// can reach both.
			crosswordControl.SoftKeyboardId = tmmSoftKeyboard.ClientID;
			crosswordControl.SubActivityId = this.ClientID;
			// Grid size taken from the parent activity control.
			crosswordControl.Dimension = ActivityControl.CrosswordsGridDimension;

			crosswordControl.HorizontalTitle = LocalizationUtility.GetResourceString("STR_HORIZONTAL");
			crosswordControl.VerticalTitle = LocalizationUtility.GetResourceString("STR_VERTICAL");
		}


        #endregion

		#region Inner interfaces

        /// <summary>
        /// Prefix used to build the menu item ids returned by CurrentMenuItemId and AllMenuItemId.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string MenuItem = "m";
        }

		#endregion

	}
}
