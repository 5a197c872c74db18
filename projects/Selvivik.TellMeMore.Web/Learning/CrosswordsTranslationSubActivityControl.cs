/*
 * Renders one crosswords-translation sub activity. It sets up the validate and solution buttons, a
 * popup menu that offers the solution of the selected word or of the whole grid, a soft keyboard
 * and the crossword grid. The parent activity control, reached through the ActivityControl cast,
 * supplies the toolbar, the keyboard characters, the grid dimension and a first-load flag that it
 * shares with this control. InitializeControlProperties builds the buttons, menu and keyboard, and
 * LoadControls fills the grid with Words once. The ExtenderControlProperty members pass client ids
 * to the client component, and the CallbackProcessor attribute names the processor class that
 * checks the answers.
 */
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web;
using SelvivikWebControls = Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
namespace Selvivik.TellMeMore.Web.Learning
{
   /// <summary>
   /// ResourceScript file to be inserted in order to include Associated Ajax JavaScript file
   /// </summary>
   [ClientScriptResourceAttribute( "Selvivik.Web.WebControls.CrosswordsTranslationSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsTranslationSubActivity.js" )]
    /// <summary>
    /// Represents a base class for a crosswordstranslation sub activity control.
    /// </summary>
   [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.CrosswordsTranslationSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class CrosswordsTranslationSubActivityControl : SubActivityControlBase<SubActivityCrosswordsTranslation>
    {
        #region Private members
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_ERROR = "userAnswerItemBad";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_FINISHED = "userAnswerItemNeutral";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_GOOD = "userAnswerItemGood";
        private const string CSSCLASS_MEDIA_WORD_ASSOCIATION_WITHOUT_RECO_SUBACTIVITY_INITIAL = "userAnswerItemInitial";

        /// <summary>
        /// CSS class given to the soft keyboard in InitializeControlProperties.
        /// </summary>
        private const string CSSCLASS_SOFT_KEYBOARD = "keyboard";

        /// <summary>
        /// The object Id prefixe
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// Prefix for the menu item ids. With the suffixes added in CurrentMenuItemId and
            /// AllMenuItemId, it gives "m1" and "m2".
            /// </summary>
            public const string MenuItem = "m";
        }

        #region CrosswordsTranslationControl Contextual Menu



        /// <summary>
        /// CSS class of the solution popup menu. MenuItemClass below is shared by both of its
        /// items.
        /// </summary>
        private const string PopMenuClass = "crosswordsPopupMenu";

        private const string MenuItemClass = "icoItem pronounceIcoItem";
        #endregion

        #endregion Private members

        // FIELDS: (Private / Protected / Public / Properties

        private CrosswordsTranslationActivityControl ActivityControl
        {
            // Narrows the base activity control to the crosswords translation type. Any other
            // activity control type throws InvalidCastException here, so this sub control only
            // works inside that activity.
            get { return (CrosswordsTranslationActivityControl)base.ActivityControl; }
        }

        /// <summary>
        /// Doing that property to allow to get the sub activity data from the activity data (seen on the webservice and on the offline)
        /// </summary>
        private Collection<Word> _words;
        /// <summary>
        /// Words placed in the grid. Only LoadControls reads them, and only on the first load. A
        /// null collection leaves the grid without words instead of failing.
        /// </summary>
        public Collection<Word> Words { get { return _words; } set { _words = value; } }

        protected CrosswordsControl crosswordControl;
        protected SelvivikWebControls.SoftKeyboard tmmSoftKeyboard;
        /// <summary>
        /// The popup menu is positioned against this element, and SolutionButtonId exposes its
        /// client id. mbtnSolution is the button that carries the solution text and tooltip.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl btnSolution;
        protected SelvivikWebControls.SelvivikButton mbtnSolution;
        protected SelvivikWebControls.SelvivikButton btnConfirm;
        protected SelvivikWebControls.PopupMenu popupMenu;

        /// <summary>
        /// Each ExtenderControlProperty is handed to the client component under its
        /// ClientPropertyName, so the script can find the validate button by its client id.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get { return this.btnConfirm.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get { return this.btnSolution.ClientID; }
        }
        
        /// <summary>
        /// These are fixed strings built from the MenuItem prefix, not control ClientIDs: "m1" for
        /// the selection's solution and "m2" for the whole grid.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("currentMenuItemId")]
        public string CurrentMenuItemId
        {
            get
            { return ObjectIdPrefix.MenuItem + "1"; }
        }

        [ExtenderControlProperty, ClientPropertyName("allMenuItemId")]
        public string AllMenuItemId
        {
            get
            { return ObjectIdPrefix.MenuItem + "2"; }
        }

        /// <summary>
        /// Lets the script address the grid. In LoadControls the grid in turn receives this
        /// control's ClientID, so each side knows the other's id.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("crosswordControlId")]
        public string CrosswordControlId
        {
            get
            { return crosswordControl.ClientID; }
        }
        // METHODS: (Private / Protected / Public)
        
        /// <summary>
        /// Gets the url of a portrait medium.
        /// </summary>
        /// <param name="mediumReference">The reference of the medium.</param>
        /// <returns>The medium url.</returns>
        private string GetImageReference(string mediumReference)
        {
            // Wraps the reference in a portrait medium so that MediumUtility can build its URL.
            // The reference is passed through as given.
            string imageUrl = MediumUtility.GetMediumUrlAddress( new Types.Medium()
                                                            {
                                                                MediumType = Types.MediumType.Portrait,
                                                                Reference = mediumReference
                                                            } );
            return imageUrl;
        }

        #region Abstract methods to be implemented
        protected override void InitializeControlProperties()
        {
            // The toolbar id comes from the parent activity, so the parent's Toolbar must exist
            // before this method runs.
            base.ToolBarControlId = this.ActivityControl.Toolbar.ID;
            
            // Both buttons start inactive and show only their inactive CSS classes, "confirm" and
            // "crossSolution". The tooltip attributes give each button a title and a text from
            // localized resources.
            btnConfirm.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnConfirm.SetInactiveCssClass("confirm");
            btnConfirm.SetActive(false);
            btnConfirm.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnConfirm.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnConfirm.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
            
            mbtnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            mbtnSolution.SetInactiveCssClass("crossSolution");
            mbtnSolution.SetActive(false);
            mbtnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            mbtnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            mbtnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            #region CrosswordsTranslationControl Contextual Menu



            // The menu opens relative to btnSolution's client element, not relative to
            // mbtnSolution.
            popupMenu.RelativeBerthAimClientId = btnSolution.ClientID;
            popupMenu.CssClass = PopMenuClass;
            // the menu keeps its items in its state: cleared first, a later load (a reload, a postback) does not list them twice
            popupMenu.Items.Clear();

            SelvivikWebControls.PopupMenuItem currentSolution = new SelvivikWebControls.PopupMenuItem();
            currentSolution.Text =
                LocalizationUtility.GetResourceString("STR_SOLUTION_OF_THE_SELECTION_Crossword");
            currentSolution.CssClass = MenuItemClass;
            // Each menu item's click calls a method on this control's client component, which
            // $find locates by ClientID. getCurrentSolution handles the selected word and
            // getAllSolution the whole grid.
            currentSolution.ClientClickedJSFunction = "$find('" + this.ClientID + "').getCurrentSolution();";
            popupMenu.Items.Add(currentSolution);

            SelvivikWebControls.PopupMenuItem totalSolution = new SelvivikWebControls.PopupMenuItem();
            totalSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION_OF_THE_CROSSWORD");
            totalSolution.CssClass = MenuItemClass;
            totalSolution.ClientClickedJSFunction = "$find('" + this.ClientID + "').getAllSolution();";
            popupMenu.Items.Add( totalSolution );

            #endregion

            // The keys come from the parent activity, so every sub activity of that activity shows
            // the same character set. LearningConfigure.MaxRowKeysCount caps the number of keys
            // per row.
            tmmSoftKeyboard.Characters = this.ActivityControl.KeyboardCharacters;
            tmmSoftKeyboard.IsAverageLayout = true;
            tmmSoftKeyboard.CssClass = CSSCLASS_SOFT_KEYBOARD;
            tmmSoftKeyboard.MaxRowKeysCount= LearningConfigure.MaxRowKeysCount;
            tmmSoftKeyboard.AutoHide = false;
            tmmSoftKeyboard.DisplayMode = SelvivikWebControls.DisplayMode.Horinzontal;
            // The template has two placeholders: {0} inside the keyboardWrap div and {1} in the
            // keyboardBot paragraph.
            tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";
        }
        
        public override void LoadControls()
        {
            // IsFirstLoad lives on the parent activity and is cleared before the grid is set up.
            // Only the first call while it is true adds the words and settings. Later loads leave
            // the grid unchanged, so Words are never added a second time.
            if (this.ActivityControl.IsFirstLoad)
            {
                this.ActivityControl.IsFirstLoad = false;
                crosswordControl.ActivityMode = CrosswordsDisplayMode.CrosswordTranslation;
                if (this.Words != null)
                {
                    foreach (Word word in this.Words)
                    {
                        crosswordControl.Words.Add(word);
                    }
                }

                // The grid receives the client ids of this sub control and of the soft keyboard,
                // takes its size from the parent activity and gets localized titles for its two
                // directions.
                crosswordControl.SubActivityId = this.ClientID;
                crosswordControl.SoftKeyboardId = this.tmmSoftKeyboard.ClientID;
                crosswordControl.Dimension = this.ActivityControl.CrosswordsGridDimension;
                crosswordControl.HorizontalTitle = LocalizationUtility.GetResourceString("STR_HORIZONTAL");
                crosswordControl.VerticalTitle = LocalizationUtility.GetResourceString("STR_VERTICAL");
            }
        }
        #endregion
    }

}
