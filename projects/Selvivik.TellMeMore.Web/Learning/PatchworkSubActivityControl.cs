/*
 * Builds the server side of a drag-and-drop matching exercise and hands it to a client script and
 * a callback processor. The sub activity's destination sentences become draggable text items in
 * one panel. Each source image is added twice: once to a non-draggable image panel and once as a
 * blank slot in the drop panel. LoadData fills the panels and stores the sentence texts as
 * processor state under "TextsList", which PatchworkSubActivityProcessor reads back by answer
 * index. InitializeControlProperties registers all three panels with one extender under a shared
 * group. OnPreRender then sizes the layout through CSS classes and links filled slots to their
 * source text items.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.BusinessData.Content.Association;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.Patchwork;
    using Selvivik.TellMeMore.Localization;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// SubActivityControl for Patchwork
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.PatchworkSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Patchwork.Script.PatchworkSubActivity.js")]
    [Selvivik.Web.CallbackProcessorAttribute("Selvivik.TellMeMore.Web.Learning.PatchworkSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class PatchworkSubActivityControl : SubActivityControlBase<SubActivityPatchwork>
    {
        #region Constants

        /// <summary>
        /// Offsets that keep item IDs apart: the third text (index 2) gets ID "12", the third image
        /// "102" and its drop slot "1002". The three ranges stay distinct only while there are
        /// fewer than 90 texts and 900 images.
        /// </summary>
        private const int TextItemIdRate = 10;
        private const int ImageItemIdRate = 100;
        private const int ImageDragAndDropItemIdRate = 1000;

        #endregion

        #region Properties

        /// <summary>
        /// The answers list
        /// </summary>
        protected System.Collections.Generic.List<string> TextsList { get; set; }

        /// <summary>
        /// The image list
        /// </summary>
        protected System.Collections.Generic.List<string> ImagesList { get; set; }

        /// <summary>
        /// <see cref="Selvivik.TellMeMore.Web.Common.SubActivityControlBase.SubActivityDataIndex"/>
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        /// <summary>
        /// Gets the id of the control manipulated by drag I.O.
        /// </summary>
        [ClientPropertyName("dragPanelId")]
        [ExtenderControlProperty]
        public string DragPanelId
        {
            get
            {
                // The text panel is reported as the drag panel, so the client script drags items
                // out of the sentence list.
                return this.tmmTextPanel.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the control where smashed item are droped.
        /// </summary>
        [ClientPropertyName("dropPanelId")]
        [ExtenderControlProperty]
        public string DropPanelId
        {
            get
            {
                // The drop target is the panel of blank image slots built in LoadData, not the
                // image panel, which has dragging disabled.
                return this.tmmImagePanelDragAndDrop.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the validate button
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get
            {
                return this.tmmCorrection.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the solution button
        /// </summary>
        [ClientPropertyName("solutionButtonId")]
        [ExtenderControlProperty]
        public string SolutionButtonId
        {
            get
            {
                return this.tmmSolution.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the extender control managing drag I.O.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("dragAndDropExtenderId")]
        public string DragAndDropExtenderId
        {
            get
            {
                return this.tmmDragAndDropExtender.ClientID;
            }
        }

        /// <summary>
        /// Item container above the number of answers
        /// </summary>
        protected PatchworkPanel tmmImagePanels;

        /// <summary>
        /// Text item container
        /// </summary>
        protected PatchworkPanel tmmImagePanelDragAndDrop;

        /// <summary>
        /// Panel which contains selectable texts
        /// </summary>
        protected PatchworkPanel tmmTextPanel;

        /// <summary>
        /// The panel bottom css.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlCorrectionButton;

        /// <summary>
        /// Button which return the solution
        /// </summary>
        protected SelvivikButton tmmSolution;

        /// <summary>
        /// Confirm button
        /// </summary>
        protected SelvivikButton tmmCorrection;

        /// <summary>
        /// Drag and drop extender to manage drap I.O.
        /// </summary>
        protected DragAndDropExtender tmmDragAndDropExtender;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the panel bottom CSS.
        /// </summary>
        /// <value>
        /// The panel bottom CSS.
        /// </value>
        public string PanelBottomCss { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Set the classes for answers numbers
        /// </summary>
        private void SetCssClasses()
        {
            // TextsList is assigned only in LoadData, so LoadData must run before prerender or
            // this line throws on a null list.
            int number = this.TextsList.Count;

            // Counts outside 2 to 8 give null, which string.Format renders as empty, leaving bare
            // classes such as " Texts".
            string numberString = this.GetNumber(number);

            // Appends rather than replaces, so classes from markup are kept. For 4 texts this adds
            // " fourTexts", and the next line adds " fourImages fourImagesDragAndDrop".
            this.tmmTextPanel.CssClass += string.Format(System.Globalization.CultureInfo.CurrentUICulture, " {0}Texts", numberString);
            this.tmmImagePanelDragAndDrop.CssClass += string.Format(System.Globalization.CultureInfo.CurrentUICulture, " {0}Images {0}ImagesDragAndDrop", numberString);
            this.tmmImagePanels.CssClass += string.Format(System.Globalization.CultureInfo.CurrentUICulture, " {0}Images", numberString);
            // Unlike the panels, the bottom class is overwritten. For 4 texts it becomes
            // "lastAreaBot fourAreaBot".
            this.PanelBottomCss = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "lastAreaBot {0}AreaBot", numberString);
        }

        /// <summary>
        /// Get a string number from int
        /// </summary>
        /// <param name="count">The texts count</param>
        /// <returns>Number CSS name</returns>
        private string GetNumber(int count)
        {
            // Maps the number of texts to a CSS prefix. Both 7 and 8 share "many", and 0, 1 or
            // anything above 8 leave the result null.
            string numberString = null;
            switch (count)
            {
                case 2:
                    numberString = "two";
                    break;
                case 3:
                    numberString = "three";
                    break;
                case 4:
                    numberString = "four";
                    break;
                case 5:
                    numberString = "five";
                    break;
                case 6:
                    numberString = "six";
                    break;
                case 7:
                    numberString = "many";
                    break;
                case 8:
                    numberString = "many";
                    break;
            }

            return numberString;
        }

        /// <summary>
        /// Set the sentence html into the item which has it as destination list
        /// </summary>
        private void SetItemRelations()
        {
            // Slots created by LoadData have null Text. So only slots whose Text was filled after
            // loading get a source link.
            foreach (PatchworkItem p in this.tmmImagePanelDragAndDrop.DragAndDropItems)
            {
                if (!string.IsNullOrEmpty(p.Text))
                {
                    // Looks up the text item at the slot's InitialIndex. The index must be below
                    // the text panel's item count, and that item must be a PatchworkItem, or this
                    // line throws.
                    p.SourceItemId = (this.tmmTextPanel.DragAndDropItems[p.InitialIndex] as PatchworkItem).ItemClientId;
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// <see cref="Selvivik.TellMeMore.Web.Common.SubActivityControlBase.InitializeControlProperties"/>
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // The base class runs first; the button and panel setup below relies on what it
            // prepares.
            base.InitializeControlProperties();
            // The parent activity control must be a PatchworkActivityControl; any other type makes
            // the cast null and throws here.
            this.ToolBarControlId = (this.ActivityControl as PatchworkActivityControl).Toolbar.ID;
            // Validate button
            this.tmmCorrection.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            this.tmmCorrection.SetInactiveCssClass("confirm");
            // Both buttons start inactive, with their inactive CSS classes already set.
            this.tmmCorrection.SetActive(false);
            Selvivik.TellMeMore.WebControls.TooltipControl.SetTooltip(this.tmmCorrection, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            // Solution button
            this.tmmSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            this.tmmSolution.SetInactiveCssClass("solution");
            this.tmmSolution.SetActive(false);
            Selvivik.TellMeMore.WebControls.TooltipControl.SetTooltip(this.tmmSolution, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // Add every drag and drop panel
            this.tmmDragAndDropExtender.DragAndDropPanels.Add(this.tmmTextPanel);
            // The image panel is registered with the extender even though dragging from it is
            // turned off just below.
            this.tmmDragAndDropExtender.DragAndDropPanels.Add(this.tmmImagePanels);
            this.tmmDragAndDropExtender.DragAndDropPanels.Add(this.tmmImagePanelDragAndDrop);

            // ac-584 Set the disable drag for source panel line
            this.tmmImagePanels.AllowDrag = false;

            // A shared group name lets items move between any of the three panels through the one
            // extender.
            this.tmmTextPanel.GroupName = this.tmmImagePanels.GroupName = this.tmmImagePanelDragAndDrop.GroupName = "PatchworkDragAndDrop";
            this.tmmDragAndDropExtender.Enabled = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="subActivity">The sub activity.</param>
        public void LoadData(BusinessData.Content.Global.SubActivity subActivity)
        {
            // A sub activity of another type makes this cast null, and the next line throws.
            SubActivityPatchwork subActivityPatchwork = subActivity as SubActivityPatchwork;
            SubActivityDataIndex = subActivityPatchwork.Index;

            // Clears both the item lists and the child controls, so calling LoadData again does
            // not duplicate items.
            this.tmmTextPanel.DragAndDropItems.Clear();
            this.tmmImagePanels.DragAndDropItems.Clear();
            this.tmmImagePanelDragAndDrop.DragAndDropItems.Clear();
            this.tmmTextPanel.Controls.Clear();
            this.tmmImagePanels.Controls.Clear();
            this.tmmImagePanelDragAndDrop.Controls.Clear();

            this.tmmImagePanels.SubactivityId = this.ClientID;
            this.tmmTextPanel.SubactivityId = this.ClientID;
            this.tmmImagePanelDragAndDrop.SubactivityId = this.ClientID;

            // Load every sentences
            PatchworkItem patchWorkItem;
            // The counter gives each sentence its position in DestinationList. That position is
            // its Index, its InitialIndex and its slot in the texts list.
            int i = 0;
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (Sentence sentence in subActivityPatchwork.DestinationList)
            {
                patchWorkItem = new PatchworkItem();
                // Text items start in state 0, as do the images below. Drop slots use state 3
                // instead.
                patchWorkItem.State = 0;
                patchWorkItem.Index = i++;
                patchWorkItem.InitialIndex = patchWorkItem.Index;
                // The sentence is rendered to HTML here, and that HTML is what the processor later
                // returns for the solution.
                patchWorkItem.Text = LearningUtility.GetSentenceHtml(sentence, this.ActivityControl.TranslationLanguage, this.ActivityControl.ActivityExtender.SetLinks);
                patchWorkItem.InitialContainerClientId = this.tmmTextPanel.ClientID;
                patchWorkItem.ExtenderId = this.tmmDragAndDropExtender.BehaviorID;
                patchWorkItem.ID = (patchWorkItem.Index + TextItemIdRate).ToString();
                patchWorkItem.SubActivityId = this.ClientID;
                this.tmmTextPanel.DragAndDropItems.Add(patchWorkItem);
                this.tmmTextPanel.Controls.Add(patchWorkItem);
                // Entries line up with item Index. The processor's DisplayCorrectAnswer reads
                // texts[index] using the correct order values, so this list must keep
                // DestinationList order.
                list.Add(patchWorkItem.Text);
            }

            TextsList = list;
            // Saved as processor state under the same key as
            // PatchworkSubActivityProcessor.TextsListState, so callbacks can rebuild solution
            // texts without the control.
            this.SetProcessorStateData("TextsList", list);

            // Load images
            i = 0;
            System.Collections.Generic.List<string> imageList = new System.Collections.Generic.List<string>();
            foreach (Selvivik.TellMeMore.Types.Medium medium in subActivityPatchwork.SourceList)
            {
                patchWorkItem = new PatchworkItem();
                // Each image item shows the medium's URL. With three images, the image panel gets
                // IDs "100", "101" and "102".
                patchWorkItem.ImageLocation = Selvivik.TellMeMore.Web.Common.MediumUtility.GetMediumUrlAddress(medium);
                patchWorkItem.State = 0;
                patchWorkItem.Index = i++;
                patchWorkItem.InitialIndex = patchWorkItem.Index;
                patchWorkItem.SubActivityId = this.ClientID;
                patchWorkItem.InitialContainerClientId = this.tmmImagePanels.ClientID;
                patchWorkItem.ExtenderId = this.tmmDragAndDropExtender.BehaviorID;
                patchWorkItem.ID = (patchWorkItem.Index + ImageItemIdRate).ToString();
                this.tmmImagePanels.Controls.Add(patchWorkItem);
                this.tmmImagePanels.DragAndDropItems.Add(patchWorkItem);

                // For the drag and drop panel
                patchWorkItem = patchWorkItem.GetCopy();
                patchWorkItem.ID = (patchWorkItem.Index + ImageDragAndDropItemIdRate).ToString();
                patchWorkItem.Text = null;
                patchWorkItem.ImageLocation = null;
                patchWorkItem.State = 3;
                patchWorkItem.InitialContainerClientId = this.tmmImagePanelDragAndDrop.ClientID;
                this.tmmImagePanelDragAndDrop.Controls.Add(patchWorkItem);
                this.tmmImagePanelDragAndDrop.DragAndDropItems.Add(patchWorkItem);
                // The URL is computed again here instead of reusing the item's ImageLocation,
                // because that variable now holds the blank copy.
                imageList.Add(Selvivik.TellMeMore.Web.Common.MediumUtility.GetMediumUrlAddress(medium));
            }

            // Unlike the texts, the image URLs are kept only on the control and are not passed to
            // the processor.
            ImagesList = imageList;

            // The extender is enabled again after loading, as InitializeControlProperties also
            // does, so dragging stays active whichever of the two runs last.
            this.tmmDragAndDropExtender.Enabled = true;
        }

        /// <summary>
        /// Take controls that were not found in parent
        /// <see cref="Selvivik.TellMeMore.Web.Common.ActivityControlBase.LoadControls"/>
        /// </summary>
        public override void LoadControls()
        {
            // Only delegates to the base class and adds no control lookups of its own.
            base.LoadControls();
        }
        #endregion

        #region Event handling

        /// <summary>
        /// <see cref="System.Web.UI.Control.OnPreRender"/>
        /// </summary>
        /// <param name="e"><see cref="System.EventArgs"/></param>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            // Runs at prerender so the CSS count reflects the texts loaded by LoadData.
            this.SetCssClasses();
            // Linking happens last, after slot Text values have had every chance to be set, and
            // only links slots that hold text.
            this.SetItemRelations();
        }
        #endregion
    }
}
