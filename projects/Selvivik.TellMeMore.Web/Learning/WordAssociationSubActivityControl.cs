/*
 * Shows one word association exercise as rows that pair a source word with a draggable destination
 * word. LoadData turns the sub-activity's source and destination sentences into HTML strings, and
 * LoadControls then adds one row control per destination word. Each row gets the texts at its
 * index, the shared drag-and-drop extender and the correction button's client ID.
 * InitializeControlProperties sets up the inactive validate and solution buttons and points the
 * extender at this control. The client script reads the extender and button client IDs through the
 * properties marked with ClientPropertyName, and LoadData must run before LoadControls or no rows
 * are added.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using Selvivik.TellMeMore.BusinessData.Content.WordAssociation;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using AjaxControlToolkit;
    
    /// <summary>
    /// The WordAssociationSubActivityControl class.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.WordAssociationSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAssociation.WordAssociationSubActivityControl.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.WordAssociationSubActivityControlProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class WordAssociationSubActivityControl : SubActivityControlBase<SubActivityWordAssociation>
    {      
        #region constants

        /// <summary>
        /// Virtual path of the row user control; LoadControls loads a new instance of it for each
        /// destination word.
        /// </summary>
        private const string CONTROL_VPATH_WORDASSOCIATION_ROW =
            "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationRowControl.ascx";

        private const string TooltipOnButtonClass = "tooltipOnButton";

        #endregion
        
        #region Members

        /// <summary>
        /// Words of the source column
        /// </summary>
        private string[] _sourceWords;

        /// <summary>
        /// Words of the destination column
        /// </summary>
        private string[] _destinationWords;

        #endregion Members

        #region Controls
        /// <summary>The panel including sub activities</summary>
        protected System.Web.UI.WebControls.Panel pnlWordAssociationItems;

        /// <summary>The solution button</summary>
        protected Selvivik.Web.WebControls.SelvivikButton btnSolution;

        /// <summary>The correction button</summary>
        protected Selvivik.Web.WebControls.SelvivikButton btnCorrection;

        /// <summary>
        /// DragAndDropExtender used to move words of destination column.
        /// </summary>
        protected DragAndDropExtender tmmDragAndDropExtender;
        #endregion Controls

        #region Public Properties
        /// <summary>
        /// the propertie for Sourcewords
        /// </summary>
        public string[] SourceWords
        {
            // Filled by LoadData. LoadControls reads it at every destination index, so it needs at
            // least as many entries as DestinationWords.
            get
            {
                return _sourceWords;
            }
            set
            {
                _sourceWords = value;
            }
        }

        /// <summary>
        /// the propertie for destination words
        /// </summary>
        public string[] DestinationWords
        {
            // Stays null until LoadData runs. LoadControls treats null as "no rows", and its
            // length sets how many rows are built.
            get
            {
                return _destinationWords;
            }
            set
            {
                _destinationWords = value;
            }
        }

        /// <summary>
        ///  Variable containing the extender client id
        /// </summary>
        private string _extenderId = string.Empty;

        /// <summary>
        /// Extender's Id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("extenderId")]
        public string ExtenderId
        {
            // Read from the child extender each time it is requested, and passed to the client
            // script as extenderId.
            get { return tmmDragAndDropExtender.ClientID; }
        }

        /// <summary>
        /// CorrectionButton's Id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            // Passed to the client script as correctionButtonId; each row also gets this same ID
            // in LoadControls.
            get { return btnCorrection.ClientID; }
        }
        #endregion Public Properties

        /// <summary>The different object ID prefix used.</summary>
        public struct ObjectIdPrefix
        {
            /// <summary>The word Association row object ID prefix.</summary>
            public const string WordAssociationRow = "r";
        }

        #region Accessors
        /// <summary>
        /// SolutionButton's Id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            // Passed to the client script as solutionButtonId, read from the button's current
            // ClientID.
            get { return btnSolution.ClientID; }
        }
        #endregion

        #region Converters

        /// <summary>
        /// The convert words method.
        /// </summary>
        /// <param name="sentences">The sentences.</param>
        /// <returns>The list of converted words into string</returns>
        private string[] ConvertWords(System.Collections.ObjectModel.Collection<Selvivik.TellMeMore.BusinessData.Content.Global.Sentence> sentences)
        {
            // Builds one output string per sentence in the same order, so index i still pairs with
            // sentence i; an empty collection gives an empty array.
            int size = sentences.Count;
            string[] converted = new string[size];
            for (int i = 0; i < size; i++)
            {
                // Each sentence becomes HTML using the activity's translation language and the
                // extender's SetLinks setting, so ActivityControl and its ActivityExtender must
                // already be set.
                converted[i] = LearningUtility.GetSentenceHtml(sentences[i], this.ActivityControl.TranslationLanguage, this.ActivityControl.ActivityExtender.SetLinks);
            }

            return converted;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Set control's properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // The base setup runs first, then the button and extender settings below are applied
            // on top of it.
            base.InitializeControlProperties();

            // The validate button starts inactive with localized text. Its tooltip class, title
            // and text are stored as HTML attributes for the client-side tooltip code.
            btnCorrection.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnCorrection.SetInactiveCssClass("confirm");
            btnCorrection.SetActive(false);
            btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            // The solution button is set up the same way: inactive, with localized text and
            // tooltip attributes.
            btnSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // The extender targets this control by UniqueID and gets this control's ClientID as
            // its range control, which ties drag operations to this sub-activity's element.
            this.tmmDragAndDropExtender.TargetControlID = this.UniqueID;
            this.tmmDragAndDropExtender.RangeControlClientId = this.ClientID;
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Load sub activity data into controls.
        /// </summary>
        /// <param name="subActivity">A word association subActivity instance.</param>
        public void LoadData(Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity subActivity)
        {
            // Because of the "as" cast, a sub-activity of another type gives null, and the next
            // line then throws NullReferenceException.
            SubActivityWordAssociation wordAssociationInstance = subActivity as SubActivityWordAssociation;
            // Both arrays are replaced on every call, so calling LoadData again before
            // LoadControls changes which rows are built.
            DestinationWords = this.ConvertWords(wordAssociationInstance.DestinationList);
            SourceWords = this.ConvertWords(wordAssociationInstance.SourceList);
        }

        /// <summary>
        /// Load the child controls.
        /// </summary>
        public override void LoadControls()
        {
            // Base controls are loaded before the rows are added to the panel.
            base.LoadControls();

            // Without data no rows are created, but the base controls loaded above stay in place.
            if (DestinationWords == null)
            {
                return;
            }

            // Create one row per destination word.
            for (int i = 0; i < DestinationWords.Length; i++)
            {
                // Row IDs are the prefix plus the index, so three words give rows r0, r1 and r2.
                // These IDs must stay stable between requests for the rows to be matched up again.
                WordAssociationRowControl wordAssocitionRow = this.LoadControl(CONTROL_VPATH_WORDASSOCIATION_ROW) as WordAssociationRowControl;
                wordAssocitionRow.ID = ObjectIdPrefix.WordAssociationRow + i;
                wordAssocitionRow.DragAndDropExtender = this.tmmDragAndDropExtender;
                wordAssocitionRow.Index = i;
                // If SourceWords is shorter than DestinationWords this throws
                // IndexOutOfRangeException, and if it is null it throws NullReferenceException.
                wordAssocitionRow.SourceText = SourceWords[i];
                wordAssocitionRow.DestinationText = DestinationWords[i];
                // Each row is given the validate button's client ID, so its script can reach that
                // button.
                wordAssocitionRow.CorrectionButtonId = btnCorrection.ClientID;
                // Rows are added in index order, so their display order matches the order of
                // DestinationWords.
                this.pnlWordAssociationItems.Controls.Add(wordAssocitionRow);
            }
        }
        #endregion Public Methods
    }
}
