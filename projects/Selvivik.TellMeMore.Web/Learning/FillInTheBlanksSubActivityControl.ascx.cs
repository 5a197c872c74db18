/*
 * Builds one fill-in-the-blanks exercise from its subactivity data and sends it to the page as
 * drag-and-drop controls. LoadData turns the word list and each text block's parts into HTML
 * strings, and records the longest word transcription. LoadControls then adds one panel per word.
 * Next, AddTextWithBlanksControl adds one text-with-blanks control per block, each told where its
 * holes start in the global numbering. Last, AddFillInTheBlanksItems puts each word's draggable
 * item into its panel. LoadControls does nothing beyond the base call until LoadData has set
 * Words, and the item step needs the panels that the word loop built.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Collections.Generic;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Linq;
using Selvivik.TellMeMore.WebControls;
using AjaxControlToolkit;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The SubActivityControl of FillInTheBlanksActivityControl.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.FillInTheBlanks.FillInTheBlanksSubActivityControl.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.FillInTheBlanksSubActivityControlProcessor", "Selvivik.TellMeMore.WebApplication")]
    public partial class FillInTheBlanksSubActivityControl : SubActivityControlBase<SubActivityFillInTheBlanks>
    {
        /// <summary>
        /// One draggable item per word, filled by AddFillInTheBlanksItems in the same order as
        /// _fillInTheBlanksPanels.
        /// </summary>
        private Collection<FillInTheBlanksItem> _fillInTheBlanksItems = new Collection<FillInTheBlanksItem>();
        /// <summary>
        /// The source panels that the word loop in LoadControls creates, one per word; their index
        /// matches the index in Words.
        /// </summary>
        private Collection<FillInTheBlanksPanel> _fillInTheBlanksPanels = new Collection<FillInTheBlanksPanel>();
        /// <summary>
        /// One array per text block: each entry is a part's HTML, while an empty or null entry
        /// marks a hole.
        /// </summary>
        private Collection<string[]> _partsAndHoles = new Collection<string[]>();
        /// <summary>
        /// One flag array per text block, appended by LoadData in step with _partsAndHoles.
        /// </summary>
        private Collection<bool[]> _capitalizeHole = new Collection<bool[]>();
        private string _extenderId = string.Empty;
        /// <summary>
        /// HTML of each word; it stays null until LoadData runs, which LoadControls uses to skip
        /// building controls.
        /// </summary>
        private string[] _words;

        #region Properties
        /// <summary>
        /// Exposed to client script as "extenderId"; it returns the drag-and-drop extender's client
        /// id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("extenderId")]
        public string ExtenderId
        {
            get
            {
                return tmmDragAndDropExtender.ClientID;
            }
        } 

        public string[] Words
        {
            get
            {
                return _words;
            }
            set
            {
                _words = value;
            }
        }

        /// <summary>
        /// The setter replaces the collection that LoadData appends to, so any later LoadData call
        /// adds to the new collection.
        /// </summary>
        public Collection<string[]> PartsAndHoles
        {
            get
            {
                return _partsAndHoles;
            }
            set
            {
                _partsAndHoles = value;
            }
        }

        public Collection<bool[]> CapitalizeHole
        {
            get
            {
                return _capitalizeHole;
            }
            set
            {
                _capitalizeHole = value;
            }
        }
        
        private const string FILL_IN_THE_BLANKS_PANEL_GROUP_NAME = "fillInTheBlanksSource";
        /// <summary>
        /// Character count of the longest word transcription found by LoadData; 0 when there are no
        /// words.
        /// </summary>
        private int _maxWordLength;
        private const string CONTROL_VPATH_TEXT_WITH_BLANKS
            = "~/Objects/UserControls/Learning/Training/FillInTheBlanks/TextWithBlanksControl.ascx";

        private const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// Given as Length to every word panel, draggable item and text-with-blanks control, so
        /// they all get the same value.
        /// </summary>
        public int MaxWordLength
        {
            get
            {
                return _maxWordLength;
            }
            set
            {
                _maxWordLength = value;
            }
        }

        /// <summary>
        /// Client script reads this as "correctionButtonId" to reach the validate button.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get
            {
                return this.btnCorrection.ClientID;
            }
        }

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
        /// SubActivityControl．ClientID can be found in Application's child node.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("subActivityControlId")]
        public string SubActivityControlId
        {
            get
            {
                return ClientID;
            }
        }
 
        #endregion


        #region Initialize

        /// <summary>
        /// Initializes controls.
        /// </summary>

        protected override void InitializeControlProperties()
        {
            // The base setup runs first; the buttons and extender are then set up on top of it.
            base.InitializeControlProperties();

            this.btnCorrection.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            this.btnCorrection.SetInactiveCssClass("confirm");
            // Both the validate and the solution button start inactive, and only their inactive
            // CSS class is set here.
            this.btnCorrection.SetActive(false);


            this.btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));



            this.btnSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            this.btnSolution.SetInactiveCssClass("solution");
            this.btnSolution.SetActive(false);

            // Add tooltip
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // The extender is attached to this control, and its range is set to this control's
            // client id.
            this.tmmDragAndDropExtender.TargetControlID = ID;
            this.tmmDragAndDropExtender.RangeControlClientId = this.ClientID;
        }

        #endregion
        #region Method

        /// <summary>
        /// Converts the Collection&lt;Sentence&gt; to string[].
        /// </summary>
        /// <param name="sentences">sentences that need to be converted</param>
        /// <param name="capitalizeHole">capitalizeHole?</param>
        /// <returns>The converted string array</returns>
        private string[] ConvertCollection(Collection<Sentence> sentences, bool[] capitalizeHole, out int maxLength)
        {
            // Each sentence's HTML is produced in order, so the output has the same length and
            // positions as the input; capitalizeHole needs at least as many entries as sentences.
            int tempCount = sentences.Count;
            string[] result = new string[tempCount];
            string transcription = string.Empty;
            int tempMaxLength = 0; 
          
            TranscriptionType transcriptionType = TranscriptionType.Default;
            for (int i = 0; i < tempCount; i++)
            {
                // A true flag selects the Solution transcription; otherwise the Default
                // transcription is used.
                transcriptionType = (true == capitalizeHole[i] ? TranscriptionType.Solution : TranscriptionType.Default);
                
                // A null sentence is kept as an empty string so later parts keep their positions.
                if (sentences[i] == null) //keep position when the hole in text is space.
                {
                    result[i] = string.Empty;
                }
                else 
                { 
                    // When the selected transcription is missing, result[i] stays null;
                    // AddTextWithBlanksControl still counts it as a hole, because it checks with
                    // IsNullOrEmpty.
                    if (sentences[i].Transcriptions.TryGetValue(transcriptionType, out transcription) == true)
                    {
                        // Length is measured on the transcription text, not on the HTML: for words
                        // "go" and "went" the result is 4.
                        tempMaxLength = transcription.Length > tempMaxLength ? transcription.Length : tempMaxLength ;
                        result[i] = LearningUtility.GetSentenceHtml(sentences[i],
                                                                    ActivityControl.TranslationLanguage,
                                                                    ActivityControl.ActivityExtender.SetLinks);
                    }
                }
            }

            maxLength = tempMaxLength;
            return result;
        }

        /// <summary>
        /// Converts the Collection&lt;Sentence&gt; to string[].
        /// </summary>
        /// <param name="sentences">sentences that need to be converted</param>
        /// <returns>The converted string array</returns>
        private string[] ConvertCollection(Collection<Sentence> sentences)
        {
            int i = 0;
            // The computed maximum length is thrown away.
            return ConvertCollection(sentences, out i); // overloaded method without maxLength calculation
        }

        /// <summary>
        /// Converts the Collection&lt;Sentence&gt; to string[].
        /// </summary>
        /// <param name="sentences">sentences that need to be converted</param>
        /// <returns>The converted string array</returns>
        private string[] ConvertCollection(Collection<Sentence> sentences, out int maxLength)
        {
            // An all-false flag array makes every sentence use its Default transcription.
            bool[] temp = new bool[sentences.Count];

            for (int i = 0; i < sentences.Count; i++)
            {
                temp[i] = false;
            }

            return ConvertCollection(sentences, temp, out maxLength);
        }

        /// <summary>
        /// Converts the Collection&lt;bool&gt; to bool[].
        /// </summary>
        /// <typeparam name="TType">collection's type</typeparam>
        private TType[] ConvertCollection<TType>(Collection<TType> collection, int startIndex)
        {
            // The array has exactly Count slots, so a non-zero startIndex on a non-empty
            // collection makes CopyTo throw; only 0 is passed.
            TType[] result = new TType[collection.Count];
            collection.CopyTo(result, startIndex);
            return result;
        }

        /// <summary>
        /// Gets the length of the longest word.
        /// </summary>
        /// <param name="words">The words to measure.</param>
        /// <returns>The maximum word length.</returns>
        private int GetMaxLength(string[] words)
        {
            // Returns 0 for an empty array; a null element throws.
            int tempMaxLength = 0;
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length > tempMaxLength)
                {
                    tempMaxLength = words[i].Length;
                }
            }
            return tempMaxLength;
        }
        #endregion
        #region Load

        /// <summary>
        /// Loads data from the BusinessData.
        /// </summary>
        /// <param name="subActivity">Sub Activity</param>
        public void LoadData(SubActivity subActivity)
        {
            // If the subactivity is of another type, the cast gives null and the next line throws.
            SubActivityFillInTheBlanks fillInTheBlanks = subActivity as SubActivityFillInTheBlanks;
            int tempMaxLength = 0;

            // Words gets the HTML of each word, and tempMaxLength gets the longest Default
            // transcription.
            Words = ConvertCollection(fillInTheBlanks.Words, out tempMaxLength);

            // by default we don't have to consider the unequal length situation
            MaxWordLength = tempMaxLength;

            bool[] capitalizeHole;
            // Each block appends to the existing collections instead of replacing them, so block
            // order is kept and a second LoadData call would add the blocks again.
            foreach (PartAndHoleList partsAndHoles in fillInTheBlanks.PartsAndHoles)
            {
                capitalizeHole = ConvertCollection<bool>(partsAndHoles.CapitalizeHole, 0);

                _capitalizeHole.Add(capitalizeHole);
                this.CapitalizeHole = _capitalizeHole;

                // The parts go through the flag-free overload, so they are rendered with Default
                // transcriptions; the capitalize flags are only stored.
                _partsAndHoles.Add(ConvertCollection(partsAndHoles.Parts));
                this.PartsAndHoles = _partsAndHoles;
            }
        }
        #endregion
        #region LoadControls

        /// <summary>
        /// Loads controls.
        /// PartsAndHolesBlock and WordsBlock load seperately.
        /// </summary>
        public override void LoadControls()
        {
            // The base loading always runs; without Words (LoadData not run yet) the method stops
            // right after it.
            base.LoadControls();

            // If no Words, return nothing.
            if (Words == null) return;

            // the following is to load the WordsBlock.
            for (int i = 0; i < Words.Length; i++)
            {
                // Word i gets panel "ps" + i with Index i, which ties it to Words[i] and to the
                // item created later.
                FillInTheBlanksPanel fillInTheBlanksPanel = new FillInTheBlanksPanel();
                fillInTheBlanksPanel.ID = "ps" + i.ToString();
                fillInTheBlanksPanel.Index = i;
                // Registering the panel with the extender makes it a drag-and-drop target.
                this.tmmDragAndDropExtender.DragAndDropPanels.Add(fillInTheBlanksPanel);
                tmmDragAndDropExtender.Controls.Add(fillInTheBlanksPanel);
                this.phFillInTheBlanksItems.Controls.Add(fillInTheBlanksPanel);
                fillInTheBlanksPanel.SubActivityClientId = ClientID;
                fillInTheBlanksPanel.GroupName = FILL_IN_THE_BLANKS_PANEL_GROUP_NAME;
                fillInTheBlanksPanel.ExtenderId = tmmDragAndDropExtender.ClientID;
                fillInTheBlanksPanel.Length = this.MaxWordLength;


                this.phFillInTheBlanksItems.Controls.Add(fillInTheBlanksPanel);


                // A "clear" panel follows each word panel in the placeholder.
                Panel contClear = new Panel();
                contClear.CssClass = "clear";
                this.phFillInTheBlanksItems.Controls.Add(contClear);

                // Kept so AddFillInTheBlanksItems can put exactly one item into each panel, in the
                // same order.
                _fillInTheBlanksPanels.Add(fillInTheBlanksPanel);
            }

           
           
            // The panels already exist at this point, so AddFillInTheBlanksItems can fill them.
            AddTextWithBlanksControl();
            AddFillInTheBlanksItems();

           
        }

        private void AddTextWithBlanksControl()
        {

            // Running count of holes in the blocks already added; it gives each block the global
            // index of its first blank.
            int startIndex = 0;

            for (int i = 0; i < PartsAndHoles.Count; i++)
            {
                // A fresh TextWithBlanksControl is loaded for each block.
                TextWithBlanksControl textWithBlanksControl = LoadControl(CONTROL_VPATH_TEXT_WITH_BLANKS) as TextWithBlanksControl;
                textWithBlanksControl.DragAndDropExtender = tmmDragAndDropExtender;
                textWithBlanksControl.SubActivityClientId = ClientID;

                textWithBlanksControl.Length = this.MaxWordLength;
                textWithBlanksControl.PartsAndHoles = PartsAndHoles[i];
                // If block 0 is ["The", "", "is", ""] it starts at 0 and has 2 holes, so block 1
                // starts at 2.
                textWithBlanksControl.PanelStartIndex = startIndex;
                textWithBlanksControl.CorrectionButtonId = btnCorrection.ClientID;


                ///the number of the omitted part
                for (int j = 0; j < PartsAndHoles[i].Length; j++)
                {
                    // Null and empty entries both count as holes, so the count matches the blanks
                    // the block control will render.
                    if (string.IsNullOrEmpty(PartsAndHoles[i][j]))
                    {
                        startIndex++;
                    }
                }

                //parent pattern, similar to tree
                phTextWithBlanks.Controls.Add(textWithBlanksControl);
            }
        }

        #endregion Load
        //Add multi FillInTheBlanks again after loading data
        private void AddFillInTheBlanksItems()
        {
           
            // The field is set at declaration and this class never sets it to null.
            if (_fillInTheBlanksPanels != null)
            {

                    for (int i = 0; i < _fillInTheBlanksPanels.Count; i++)
                    {
                        FillInTheBlanksPanel fillInTheBlanksPanel = _fillInTheBlanksPanels[i];
                        FillInTheBlanksItem fillInTheBlanksItem = new FillInTheBlanksItem();
                        // The ID is the word index; each item sits alone in its own panel.
                        fillInTheBlanksItem.ID = i.ToString();
                        fillInTheBlanksPanel.DragAndDropItems.Add(fillInTheBlanksItem);
                        fillInTheBlanksPanel.Controls.Add(fillInTheBlanksItem);
                        _fillInTheBlanksItems.Add(fillInTheBlanksItem);

                        // Item i shows Words[i]; it starts in panel i, and its DestinationIndex is
                        // also i.
                        fillInTheBlanksItem.Text = Words[i];
                        fillInTheBlanksItem.State = (int)DragAndDropItemState.Normal;
                        fillInTheBlanksItem.DestinationIndex = i;
                        fillInTheBlanksItem.InitialContainerClientId = fillInTheBlanksPanel.ClientID;
                        fillInTheBlanksItem.ExtenderId = tmmDragAndDropExtender.ClientID;
                        fillInTheBlanksItem.SubActivityClientId = ClientID;
                        fillInTheBlanksItem.Length = this.MaxWordLength;
                        // Each panel is marked as loaded for the first time once its item is in
                        // place.
                        fillInTheBlanksPanel.IsFirstTimeLoaded = true;
                    }
            }
        }
    }
}
