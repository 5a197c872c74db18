namespace Selvivik.TellMeMore.Web.Learning
{
	using System;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Web.UI.HtmlControls;

	using AjaxControlToolkit;

	using Selvivik.TellMeMore.BusinessData.Content;
	using Selvivik.TellMeMore.BusinessData.Content.Global;
	using Selvivik.TellMeMore.BusinessData.Content.WordAndThemes;
	using Selvivik.TellMeMore.Controls.WebComponents;
	using Selvivik.TellMeMore.Localization;
	using Selvivik.TellMeMore.Web.Common;
	using Selvivik.TellMeMore.WebControls;
	using Selvivik.Types;
	using Selvivik.Web;
	using Selvivik.Web.WebControls;
	
	[CallbackProcessor("Selvivik.TellMeMore.Web.Learning.WordAndThemesSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
	[ClientScriptResource("Selvivik.Web.WebControls.WordAndThemesSubActivityControl",
		"Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAndThemes.WordAndThemesSubActivity.js")]
	[RequiredScript(typeof(DragAndDropExtender))]
	public class WordAndThemesSubActivityControl : SubActivityControlBase<SubActivityWordAndThemes>
	{
		private const string TOOLTIP_ON_BUTTON_CLASS = "tooltipOnButton";
		private int _totalWordAmount;
		private string _categoryBoxIds;

		protected HtmlGenericControl statisticBar;
		protected HtmlGenericControl readArea;
		protected HtmlGenericControl arrowArea;
		protected HtmlGenericControl categoryAreaLeft;
		protected HtmlGenericControl categoryAreaRight;
		protected SelvivikButton solutionButton;
		protected SelvivikButton confirmButton;
		protected SoundPlayerCtrl tmmSoundPlayer;

		#region Controls Ids

		/// <summary>
		/// Gets Arrow area Id
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("arrowAreaID")]
		public string ArrowAreaId
		{
			get { return this.arrowArea.ClientID; }
		}

		/// <summary>
		/// Gets body id of this control.
		/// </summary>        
		[ExtenderControlProperty, ClientPropertyName("bodyId")]
		public string BodyId
		{
			get { return this.ClientID; }
		}

		/// <summary>
		/// Gets the header tool bar ID
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("headerToolBarID")]
		public string HeaderToolBarID
		{
			get { return ((WordAndThemesActivityControl)this.ActivityControl).Toolbar.ClientID; }   
		}

		/// <summary>
		/// Gets the remain number content.
		/// </summary>
		[ClientPropertyName("remainNumberContent"), ExtenderControlProperty]
		public string RemainNumberContent
		{
			get
			{
				return LocalizationUtility.GetResourceString("STR_WORD_TO_DROP_remaining_number");
			}
		}

		/// <summary>
		/// Gets the extra number content.
		/// </summary>
		[ClientPropertyName("extraNumberContent"), ExtenderControlProperty]
		public string ExtraNumberContent
		{
			get
			{
				return LocalizationUtility.GetResourceString("STR_WORD_TO_DROP_extra_number");
			}
		}
		    
		/// <summary>
		/// Gets solution button Id
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
		public string SolutionButtonId
		{
			get { return this.solutionButton.ClientID; }
		}
        
		/// <summary>
		/// Gets confirm button Id
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("confirmButtonId")]
		public string ConfirmButtonId
		{
			get { return this.confirmButton.ClientID; }
		}

		/// <summary>
		/// Gets read area Id
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("readAreaId")]
		public string ReadAreaId
		{
			get { return this.readArea.ClientID; }
		}

		/// <summary>
		/// Gets statistics bar Id
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("statisticBarId")]
		public string StatisticBarId
		{
			get { return this.statisticBar.ClientID; }
		}

		/// <summary>
		/// Gets the word block id prefix
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("wordBlockIdPrefix")]
		public string WordBlockIdPrefix
		{
			get { return "content"; }
		}

		/// <summary>
		/// Gets word amounts
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("totalWordAmount")]
		public int TotalWordAmount
		{
			get { return _totalWordAmount; }
		}

		/// <summary>
		/// Gets category box ids.
		/// </summary>
		[ExtenderControlProperty, ClientPropertyName("categoryBoxIds")]
		public string CategoryBoxIds
		{
			get { return _categoryBoxIds; }
		}

		#endregion

		/// <summary>
		/// Loads data for current control
		/// </summary>
		/// <param name="subActivity">SubActivity data.</param>
		public void LoadData(SubActivity subActivity)
		{
			SubActivityWordAndThemes subActivityWordAndThemes = subActivity as SubActivityWordAndThemes;
			if (subActivityWordAndThemes == null)
			{
				return;
			}

			this._totalWordAmount = subActivityWordAndThemes.ItemsToPlaceCount;
			// The status bar starts out showing every word as still to be placed.
			this.InitializeReadArea(subActivityWordAndThemes.SourceBox, this._totalWordAmount);
			this.InitializeArrow();
			// Category boxes are built after the read area, and this is also the only place
			// _categoryBoxIds is filled.
			this.InitializeCategoryArea(subActivityWordAndThemes.CategoryBoxes);
		}

		
		/// <summary>
		/// Main control page load method.
		/// Performs initialization of the screen.
		/// And fills history around sub activity
		/// </summary> 
		public override void LoadControls()
		{
			// PresentationException is passed to ExceptionHandler instead of propagating out of
			// page loading. Any other exception type still propagates.
			try
			{
				base.LoadControls();	
				WordAndThemesActivityControl wordAndThemesActivityControl = ActivityControl as WordAndThemesActivityControl;
				// Sub-activity data index 0 is fetched only when the activity control reports it
				// is not being loaded for the first time.
				if (wordAndThemesActivityControl != null && !wordAndThemesActivityControl.IsFirstTimeLoaded)
				{
					wordAndThemesActivityControl.GetSubActivityData(0);
				}		
			}
			catch (PresentationException ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

        #region Private Service Methods

		/// <summary>
		/// Initializes the control's properties
		/// </summary>
		protected override void InitializeControlProperties()
		{      
			base.InitializeControlProperties();

			// initializes confirm button            
			this.confirmButton.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
			this.confirmButton.SetInactiveCssClass("confirm");
			this.confirmButton.SetActive(false);

			this.confirmButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
			this.confirmButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
			this.confirmButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

			// initializes solution button
			this.solutionButton.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
			this.solutionButton.SetInactiveCssClass("solution");
            
			this.solutionButton.SetActive(false);
			this.solutionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
			this.solutionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
			this.solutionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");
			this.RegisterComponentsScript();
            // This stores the toolbar's server ID, while HeaderToolBarID exposes its client ID to
            // script.
            base.ToolBarControlId = ((WordAndThemesActivityControl)ActivityControl).Toolbar.ID;
		}

		/// <summary>
		/// Initializes the read region.
		/// </summary>
		/// <param name="boxes">Boxes data.</param>
		/// <param name="wordAmount">Word amounts need to drop.</param>
		private void InitializeReadArea(CategoryBox boxes, int wordAmount)
		{
			// The resource string must have a {0} placeholder, which receives the number of words
			// still to place.
			this.statisticBar.InnerHtml = string.Format(this.RemainNumberContent, wordAmount);
			this.readArea.InnerHtml = this.GenerateReadingContent(boxes);
		}
        
		/// <summary>
		/// Initializes the arrow region.
		/// </summary>
		private void InitializeArrow()
		{
			// The arrow starts hidden so that it is not visible before any interaction.
			this.arrowArea.Style.Add("visibility", "hidden");
		}

		/// <summary>
		/// Initializes the destination box regions.
		/// </summary>
		/// <param name="categoryBoxes">Destination box collection.</param>
		private void InitializeCategoryArea(Collection<CategoryBox> categoryBoxes)
		{
			// With no category boxes, both areas keep their markup and _categoryBoxIds is left
			// unset.
			if (categoryBoxes == null || categoryBoxes.Count == 0)
			{
				return;
			}

			// Both columns and the box ids are emptied first because the loop below appends to them with +=.
			this.categoryAreaLeft.InnerHtml = this.categoryAreaRight.InnerHtml = string.Empty;
			this._categoryBoxIds = string.Empty;
			
			SelvivikId categoryId = SelvivikId.Empty;
			string title = string.Empty;

            //Sort the collection
		    categoryBoxes = this.SortCategoryBox(categoryBoxes);

            int boxHeight = 100; 

            //Prevent category box stretch!
            if (categoryBoxes.Count <= 2)
            {
                boxHeight = 400;
            }
            else
            {
                boxHeight = 400 / (categoryBoxes.Count/2 + categoryBoxes.Count%2) + 18 ;
            }

		    CategoryBox box=null;
			// After sorting, even positions go to the left column and odd positions to the right,
			// so the shorter titles fill the top rows.
			for (int i = 0; i < categoryBoxes.Count; i++)
			{
                box = categoryBoxes[i];
                categoryId = box.Id;
				// Titles are read through the Default transcription indexer, so a box without one
				// fails here.
				title = box.Title.Transcriptions[TranscriptionType.Default];

				if (i % 2 == 0)
				{
					this.categoryAreaLeft.InnerHtml += string.Format(@"<div class=""categoryBoxContrainer"" style=""min-height:{0}px""><h1 class=""answerTitle"">{2}</h1><div id=""categoryBox{1}"" class=""categoryBox""></div></div>", boxHeight, categoryId, title);
				}
				else
				{
					this.categoryAreaRight.InnerHtml += string.Format(@"<div class=""categoryBoxContrainer"" style=""min-height:{0}px""><h1 class=""answerTitle"">{2}</h1><div id=""categoryBox{1}"" class=""categoryBox""></div></div>", boxHeight, categoryId, title);
				}

				// Each box contributes "categoryBox{id}". The processor strips this prefix when it
				// parses a user answer, so the two formats must stay in step.
				this._categoryBoxIds += string.Format("categoryBox{0},", categoryId);
			}

			// The trailing comma is removed, which leaves a comma-separated list such as
			// "categoryBoxA,categoryBoxB".
			this._categoryBoxIds = this._categoryBoxIds.TrimEnd(new[] { ',' });
		}

		/// <summary>
		/// Sorts the category boxes.
		/// </summary>
		/// <param name="categoryBoxes">The category boxes.</param>
		/// <returns>Category box collections.</returns>
        private Collection<CategoryBox> SortCategoryBox(Collection<CategoryBox> categoryBoxes)
        {
            if (categoryBoxes == null || categoryBoxes.Count == 0)
            {
                return categoryBoxes;
            }

            bool isInserted = false;
            CategoryBox tempBox = null;
            Collection<CategoryBox> sortedCategoryBoxes = new Collection<CategoryBox>();
            // The first box is placed in the result directly, and each later box is merged into
            // it.
            sortedCategoryBoxes.Add(categoryBoxes[0]);
            for (int i = 1; i < categoryBoxes.Count; i++)
            {
                isInserted = false;
                tempBox = categoryBoxes[i];
                for (int j = 0; j < sortedCategoryBoxes.Count; j++)
                {
				    if (tempBox.Title.Transcriptions != null && tempBox.Title.Transcriptions.Count != 0
						 && tempBox.Title.Transcriptions[TranscriptionType.Default].Length <= sortedCategoryBoxes[j].Title.Transcriptions[TranscriptionType.Default].Length)
                    {
                        sortedCategoryBoxes.Insert(j, tempBox);
                        isInserted = true;
                        break;
                    }
                }

                if (!isInserted)
                {
                    sortedCategoryBoxes.Add(tempBox);
                }
            }
            
            return sortedCategoryBoxes;
        }

		/// <summary>
		/// Generates reading content.
		/// </summary>
		/// <param name="box">Box data.</param>
		/// <returns>The read string html content.</returns>
		private string GenerateReadingContent(CategoryBox box)
		{
			if (box == null)
			{
				return string.Empty;
			}
            
			string readingContent = string.Empty;
			foreach (Sentence sentence in box.CategorySentences)
			{ 
				// Sentences with a null Id are written as plain text. Sentences with an Id become
				// draggable word blocks.
				readingContent += sentence.Id == null ? sentence.Transcriptions[TranscriptionType.Default] : this.GenerateWordBlock(sentence);
			}

			return readingContent; 
		}

		/// <summary>
		/// Generates word block.
		/// </summary>
		/// <param name="sentence">Sentence data .</param>
		/// <returns>The read string html content.</returns>
		private string GenerateWordBlock(Sentence sentence)
		{
            string word = this.GetHelpOnWordHtml(sentence);
            // If help markup could not be produced, the word is still rendered as a plain span, so
            // it stays draggable.
            if (string.IsNullOrEmpty(word))
            {
                word = string.Format("<span>{0}</span>", sentence.Transcriptions[TranscriptionType.Default]);
            }
            
			// The block id is "content-{id}". The processor strips "content-" to recover the
			// sentence id.
			return string.Format(@"<div id=""{0}"" class=""buttonDrop""><span class=""wordSpan"">{1}</span></div>", this.WordBlockIdPrefix + "-" + sentence.Id.Value, word);
		}
		
		/// <summary>
		/// Gets the html content with help on the answer if necessary.
		/// </summary>
		/// <param name="sentence">The sentence to add help onto.</param>
		/// <returns>The html content with help on the answer</returns>
		private string GetHelpOnWordHtml(Sentence sentence)
		{
			string textToRead = string.Empty;
			string textToDisplay = string.Empty;

			if (sentence == null)
			{
				return string.Empty;
			}

			if (sentence.Transcriptions.TryGetValue(TranscriptionType.Default, out textToRead))
			{
				// Any failure while building the help markup is swallowed, which leaves the result
				// empty so the caller's fallback is used.
				try
				{
					textToDisplay += LearningUtility.GetSentenceHtml(sentence.Id, textToRead, this.ActivityControl.TranslationLanguage, this.ActivityControl.ActivityExtender.SetLinks);
				}
				catch
				{
					// Do nothing
				}
			}

			return textToDisplay;
		}

		/// <summary>
		/// Registers control's components script
		/// </summary>
		private void RegisterComponentsScript()
		{
			ScriptUtility.RegisterSoundPlayerScriptResource(this);

			// This startup script runs sp_insert with the sound player path. A new GUID key is
			// used each time, so every call registers a separate script.
			string insertCode = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
			System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), insertCode, true);
		}

		#endregion
	}
}
