/*
 * Renders a square crossword grid as an HTML table and passes the client script the element ids,
 * CSS class names and audio addresses it needs. In pre-render, GetCellPositions runs first. In
 * audio diffusion mode, SetAudioUrlArray then builds a comma list of audio URLs from Words.
 * RenderContents walks _wordIndexArray row by row and sends each filled cell to FillCell. FillCell
 * writes the cell markup, appends the cell's ids to two comma lists, and swaps the cell's
 * "row_column" key in _wordItemArray for its input id. After the last cell, GetWordItems folds
 * _wordItemArray into the semicolon-separated WordItemArray string, so that value is complete only
 * once rendering has run.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	[AjaxControlToolkit.ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid",
	 "Selvivik.TellMeMore.WebControls.Learning.Crosswords.CrosswordsGrid.Script.CrosswordsGrid.js")]
	[ToolboxData("<{0}:CrosswordsGrid runat=server></{0}:CrosswordsGrid>")]
	public partial class CrosswordsGrid : AjaxScriptControlBase
	{
		#region Fields

		/// <summary>
		/// Words in a fixed order: the numbers stored in _wordIndexArray cells and the rows of
		/// _wordItemArray are positions in this collection, and FillCell and GetWordItemArray index
		/// it directly.
		/// </summary>
		private Collection<Word> _words = new Collection<Word>();
		/// <summary>
		/// Cells indexed [row][column]. Each entry is empty for a blank cell or a comma list of
		/// indexes into Words, such as "0,3" for a cell shared by words 0 and 3.
		/// </summary>
		private string[][] _wordIndexArray;
		/// <summary>
		/// One row per word, in Words order. Entries are compared against "row_column" keys, and
		/// FillCell replaces each match with the input id it rendered for that cell.
		/// </summary>
		private string[][] _wordItemArray;
		/// <summary>
		/// Built by GetWordItems after rendering: each word's input ids joined by ",", and the
		/// words joined by ";".
		/// </summary>
		private string _wordItems;
		/// <summary>
		/// Count of both rows and columns, since RenderContents loops this many times in each
		/// direction.
		/// </summary>
		private int _dimension;
		private string _crosswordsControlId;
		private string _wordsLength;
		private CrosswordsDisplayMode _activityMode;
		/// <summary>
		/// Comma list of cell div ids, one per filled cell in render order; RenderContents trims
		/// the trailing comma.
		/// </summary>
		private string _crosswordsItemIdArray;
		/// <summary>
		/// Comma list of cell input ids, kept in step with _crosswordsItemIdArray so the same
		/// position in each refers to the same cell.
		/// </summary>
		private string _gridCellIdArray;
		/// <summary>
		/// Comma list of audio URLs, one per word in Words order, built only in audio diffusion
		/// mode.
		/// </summary>
		private string _audioAddressArray;

		#endregion

		#region Properties

		public int Dimension
		{
			get
			{
				// EnsureChildControls runs before the value is returned; RenderContents reads the
				// field directly and skips this step.
				EnsureChildControls();
				return _dimension;
			}
			set
			{
				_dimension = value;
			}
		}

		[AjaxControlToolkit.ClientPropertyName("crosswordsControlID")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string CrosswordsControlId
		{
			get
			{
				return _crosswordsControlId;
			}
			set
			{
				_crosswordsControlId = value;
			}
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("soundImageID")]
		public string SoundImageId
		{
			get
			{
				// A ClientID of "grid" gives "grids"; RenderContents uses this id for the speaker
				// div and appends "k" for the image div inside it.
				return ClientID + ObjectIdPrefix.SoundImage;
			}
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("wordItemArray")]
		public string WordItemArray
		{
			get
			{
				// Has no setter and stays empty until GetWordItems runs at the end of
				// RenderContents.
				return _wordItems;
			}
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("wordsLength")]
		public string WordsLength
		{
			get
			{
				return _wordsLength;
			}
			set
			{
				_wordsLength = value;
			}
		}

		public Collection<Word> Words
		{
			get
			{
				return _words;
			}
		}

		public CrosswordsDisplayMode ActivityMode
		{
			get
			{
				return _activityMode;
			}
			set
			{
				_activityMode = value;
			}
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("crosswordsItemIDArray")]
		public string CrosswordsItemIdArray
		{
			get
			{
				return _crosswordsItemIdArray;
			}
			set
			{
				_crosswordsItemIdArray = value;
			}
		}

		[AjaxControlToolkit.ClientPropertyName("gridCellIDArray")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string GridCellIdArray
		{
			get
			{
				return _gridCellIdArray;
			}
			set
			{
				_gridCellIdArray = value;
			}
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("wordListIDArray")]
		public string WordlistIdArray { get; set; }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("gridCellInitCss")]
		public string GridCellInitCss { get { return CssClassName.GridCellInit; } }

		[AjaxControlToolkit.ClientPropertyName("gridCellHighlightCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string GridCellHighlightCss { get { return CssClassName.GridCellHighlight; } }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("gridCellTextCss")]
		public string GridCellTextCss { get { return CssClassName.GridCellText; } }

		[AjaxControlToolkit.ClientPropertyName("gridCellWordCompletedCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string GridCellWordCompletedCss { get { return CssClassName.GridCellWordCompleted; } }

		[AjaxControlToolkit.ClientPropertyName("softKeyBoardID")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string SoftKeyboardId { get; set; }

		[AjaxControlToolkit.ClientPropertyName("gridCellHoverCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string GridCellHoverCss { get { return CssClassName.GridCellHover; } }

		[AjaxControlToolkit.ClientPropertyName("soundImageSelectedCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string SoundImageSelectedCss { get { return CssClassName.SoundImageSelected; } }

		[AjaxControlToolkit.ClientPropertyName("soundImageDisableCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string SoundImageDisableCss { get { return CssClassName.SoundImageDisable; } }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("soundImageHighlightCss")]
		public string SoundImageHighlightCss { get { return CssClassName.SoundImageHighlight; } }

		[AjaxControlToolkit.ClientPropertyName("initialAnswerCss")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string InitialAnswerCss { get { return CssClassName.InitialAnswer; } }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("goodAnswerCss")]
		public string GoodAnswerCss { get { return CssClassName.GoodAnswer; } }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("badAnswerCss")]
		public string BadAnswerCss { get { return CssClassName.BadAnswer; } }

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("neutralAnswerCss")]
		public string NeutralAnswerCss { get { return CssClassName.NeutralAnswer; } }

		[AjaxControlToolkit.ClientPropertyName("audioUrlArray")]
		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		public string AudioAddressArray
		{
			get { return _audioAddressArray; }
			set { _audioAddressArray = value; }
		}

		[AjaxControlToolkit.ExtenderControlPropertyAttribute]
		[AjaxControlToolkit.ClientPropertyName("displayType")]
		public string DisplayType
		{
			// Sends the enum member's name as text, for example "CrosswordAudioDiffusion".
			get { return ActivityMode.ToString(); }
		}

		#endregion

		#region Methods

		private void SetAudioUrlArray()
		{
			if (Words != null)
			{
				foreach (Word word in Words)
				{
					// Appends to whatever the property already holds, with a comma after each URL.
					// This throws if a word has no WordInformation or Audio.
					AudioAddressArray = AudioAddressArray + GetAudioReference(word.WordInformation.Audio.Reference) + ",";
				}

				// remove the last ",".
				if (!string.IsNullOrEmpty(AudioAddressArray))
				{
					// Drops the trailing comma, so "u1,u2," becomes "u1,u2".
					AudioAddressArray = AudioAddressArray.Substring(0, AudioAddressArray.Length - 1);
				}
			}
		}

		private string GetAudioReference(string mediumReference)
		{
			// Wraps the bare reference in a Normal medium so MediumUtility can map it to a URL.
			var medium = new Medium();
			medium.MediumType = MediumType.Normal;
			medium.Reference = mediumReference;

			return MediumUtility.GetMediumUrlAddress(medium);
		}
	

		private void FillCell(HtmlTextWriter writer, string wordIndexs, int x, int y)
		{
			Word horizontalWord = null, verticalWord = null;
			// Ids combine row x and column y. For example, ClientID "grid", x 2 and y 5 give div
			// "gridi_2_5" and input "gride_2_5"; the letters match ObjectIdPrefix.CrosswordsItem
			// and CrosswordsCell.
			string gridCellId = ClientID + "i_" + x.ToString(CultureInfo.CurrentUICulture) + "_" + y.ToString(CultureInfo.CurrentUICulture);
			string inputName = ClientID + "e_" + x.ToString(CultureInfo.CurrentUICulture) + "_" + y.ToString(CultureInfo.CurrentUICulture);
			_crosswordsItemIdArray = _crosswordsItemIdArray + gridCellId + ",";
			_gridCellIdArray = _gridCellIdArray + inputName + ",";

			// wordIndexs must be a comma list of integers that are valid indexes into Words;
			// otherwise Parse or the indexer throws.
			string[] numberList = wordIndexs.Split(',');

			foreach (string number in numberList)
			{
				int index = int.Parse(number, CultureInfo.CurrentUICulture);

				// Left-to-right words count as horizontal and every other orientation as vertical.
				// If two words of the same kind share the cell, the one listed later wins.
				if (Words[index].OrientationOfText == TextOrientation.LeftToRight)
				{
					horizontalWord = Words[index];
				}
				else
				{
					verticalWord = Words[index];
				}
			}

			// These custom attributes go on the cell div; -1 marks that no word runs in that
			// direction through the cell.
			if (horizontalWord != null)
			{
				writer.AddAttribute("horizontalWordIndex", horizontalWord.Index.ToString(CultureInfo.CurrentUICulture));
				writer.AddAttribute("horizontalWordNumber", horizontalWord.WordNumber.ToString(CultureInfo.CurrentUICulture));
			}
			else
			{
				writer.AddAttribute("horizontalWordIndex", "-1");
				writer.AddAttribute("horizontalWordNumber", "-1");
			}

			if (verticalWord != null)
			{
				writer.AddAttribute("verticalWordIndex", verticalWord.Index.ToString(CultureInfo.CurrentUICulture));
				writer.AddAttribute("verticalWordNumber", verticalWord.WordNumber.ToString(CultureInfo.CurrentUICulture));
			}
			else
			{
				writer.AddAttribute("verticalWordIndex", "-1");
				writer.AddAttribute("verticalWordNumber", "-1");
			}

			// Every cell starts with both flags at "0" and an empty selectItemClass.
			writer.AddAttribute("unchangeable", "0");
			writer.AddAttribute("isWordCompleted", "0");

			writer.AddAttribute("selectItemClass", string.Empty);

			writer.AddAttribute(HtmlTextWriterAttribute.Id, gridCellId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.GridCellInit);

			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ItemTable);
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			//Render Number text box
			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ItemCellFirst);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);

			// The number box shows a word number only on the cell where that word starts, that is,
			// where its Line and Column equal this cell's row and column.
			if (horizontalWord != null && x == horizontalWord.Line && y == horizontalWord.Column)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Value, horizontalWord.WordNumber.ToString(CultureInfo.CurrentUICulture));
			}


			if (verticalWord != null && x == verticalWord.Line && y == verticalWord.Column)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Value, verticalWord.WordNumber.ToString(CultureInfo.CurrentUICulture));
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordNumber);
			writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);

			writer.RenderEndTag();
			writer.RenderEndTag();

			//Render word text box
			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ItemMiddle);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);

			// The letter input starts with the initial answer class; the good, bad and neutral
			// class names are exposed to the client through properties.
			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.InitialAnswer);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, inputName);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);

			writer.RenderEndTag();
			writer.RenderEndTag();

			//Render last td
			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ItemCellLast);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();

			// Closes tr and table here, then the outer cell div below.
			writer.RenderEndTag();
			writer.RenderEndTag();

			writer.RenderEndTag();

			//Record gridCellID in wordItemArray array
			GetWordItemArray(inputName, x.ToString(CultureInfo.CurrentUICulture), y.ToString(CultureInfo.CurrentUICulture));
		}

		/// <summary>
		/// Swaps the letter key for this cell in every word that holds it, so a shared cell gets
		/// the same input id in both words. The key is x and y joined by "_", as GetCellPositions
		/// writes it, so row 1 column 12 ("1_12") and row 11 column 2 ("11_2") stay apart.
		/// </summary>
		private void GetWordItemArray(string gridCellID, string x, string y)
		{
			// Scans every word, because a cell shared by two words appears in both rows; the break
			// stops after the first match within one word.
			for (int i = 0; i < Words.Count; i++)
			{
				for (int j = 0; j < _wordItemArray[i].Length; j++)
				{
					if (_wordItemArray[i][j] == (x + "_" + y))
					{
						_wordItemArray[i][j] = gridCellID;
						break;
					}
				}
			}
		}

		private void GetWordItems()
		{
			// Trace: word 0 with ids a,b and word 1 with id c give "a,b," then "a,b;", then
			// "a,b;c," then "a,b;c;"; the final trim leaves "a,b;c".
			for (int i = 0; i < Words.Count; i++)
			{
				for (int j = 0; j < _wordItemArray[i].Length; j++)
				{
					if (!string.IsNullOrEmpty(_wordItemArray[i][j]))
					{
						_wordItems = _wordItems + _wordItemArray[i][j] + ",";
					}
				}

				// Replaces the trailing comma with ";" to close this word's segment.
				if (!string.IsNullOrEmpty(_wordItems))
				{
					_wordItems = _wordItems.Substring(0, _wordItems.Length - 1);
					_wordItems += ";";
				}
			}

			if (!string.IsNullOrEmpty(_wordItems))
			{
				_wordItems = _wordItems.Substring(0, _wordItems.Length - 1);
			}
		}

		#endregion

		#region Overrides

		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				// The outer element is a table, so RenderContents writes tbody and rows straight
				// into it.
				return HtmlTextWriterTag.Table;
			}
		}

		//To prevent extra attribute display while debugging
		protected override void Render(HtmlTextWriter writer)
		{
			RenderBase(writer);
		}

		protected override void OnPreRender(System.EventArgs e)
		{
			// GetCellPositions runs after the base pre-render and before RenderContents, which
			// reads _wordIndexArray and _wordItemArray.
			base.OnPreRender(e);

			GetCellPositions();

			// The audio URL list is built only when the speaker area will be rendered.
			if (ActivityMode == CrosswordsDisplayMode.CrosswordAudioDiffusion)
			{
				SetAudioUrlArray();
			}
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.GridArea);
			// Custom marker attribute on the outer table, added before the base call adds its own
			// attributes.
			writer.AddAttribute("IsGrid", "1");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tbody);

			// Row index i and column j are passed to FillCell as x and y; _wordIndexArray must be
			// at least _dimension by _dimension.
			for (int i = 0; i < _dimension; i++)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);

				for (int j = 0; j < _dimension; j++)
				{
					string wordIndexString = null;
					wordIndexString = _wordIndexArray[i][j];

					if (!string.IsNullOrEmpty(wordIndexString))
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.GridCell);
					}
					else
					{
						// Empty cells get both the gridCell and place classes plus
						// IsEmptyCell="1", and no content.
						writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.EmptyGridCell);
						writer.AddAttribute("IsEmptyCell", "1");
					}

					writer.RenderBeginTag(HtmlTextWriterTag.Td);

					if (!string.IsNullOrEmpty(wordIndexString))
					{
						FillCell(writer, wordIndexString, i, j);
					}

					writer.RenderEndTag();
				}

				writer.RenderEndTag();
			}

			writer.RenderEndTag();

			//remove the last ",".
			if (!string.IsNullOrEmpty(_crosswordsItemIdArray))
			{
				_crosswordsItemIdArray = _crosswordsItemIdArray.Substring(0, _crosswordsItemIdArray.Length - 1);
				_gridCellIdArray = _gridCellIdArray.Substring(0, _gridCellIdArray.Length - 1);
			}

			if (ActivityMode == CrosswordsDisplayMode.CrosswordAudioDiffusion)
			{
				// Audio mode adds a speaker area after the grid body, with its audioUrl attribute
				// starting empty.
				writer.AddAttribute(HtmlTextWriterAttribute.Id, SoundImageId);
				writer.AddAttribute("audioUrl", string.Empty);
				writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.FloatSoundImageArea);

				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				writer.AddAttribute(HtmlTextWriterAttribute.Id, SoundImageId + ObjectIdPrefix.SoundImages);
				writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.SoundImageSelected);
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				writer.AddAttribute("tooltipclass", "tooltip");
				// Tooltip text is the localized listen string, the same resource AnswerListItem
				// uses for its audio button.
				writer.AddAttribute("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_LISTEN"));
				writer.RenderBeginTag(HtmlTextWriterTag.P);
				writer.RenderEndTag();

				writer.RenderEndTag();

				writer.RenderEndTag();
			}

			// Must come after every cell has rendered, since FillCell is what swaps keys for input
			// ids.
			GetWordItems();
		}
		#endregion

		#region States

		/// <summary>
		/// Class names that are written into the markup and exposed to client script through the
		/// CSS properties above; EmptyGridCell holds two classes.
		/// </summary>
		private struct CssClassName
		{
			public const string GridArea = "gridArea";
			public const string GridCell = "gridCell";
			public const string EmptyGridCell = "gridCell place";
			public const string ItemTable = "itemTable";
			public const string ItemCellFirst = "itemCellFirst";
			public const string ItemMiddle = "itemMiddle";
			public const string ItemCellLast = "itemCellLast";
			public const string GridCellItem = "gridCellItem";
			public const string GridCellInit = "gridCellInit";
			public const string WordNumber = "wordNumber";
			public const string UserAnswerItemInitial = "userAnswerItemInitial";
			public const string FloatSoundImageArea = "floatSoundImageArea";
			public const string GridCellText = "gridCellHaveText";
			public const string GridCellWordCompleted = "gridCellWordCompleted";
			public const string GridCellHover = "gridCellHover";
			public const string GridCellHighlight = "gridCellHighLight";
			public const string SoundImageSelected = "selected";
			public const string SoundImageHighlight = "highLight";
			public const string SoundImageDisable = "disable";
			public const string GoodAnswer = "userAnswerItemGood";
			public const string BadAnswer = "userAnswerItemBad";
			public const string InitialAnswer = "userAnswerItemInitial";
			public const string NeutralAnswer = "userAnswerItemNeutral";
		}

		/// <summary>
		/// Letters appended to ClientID to form element ids, such as SoundImage for the speaker
		/// div.
		/// </summary>
		private struct ObjectIdPrefix
		{
			public const string CrosswordsItem = "i";
			public const string CrosswordsCell = "e";
			public const string WordNumber = "n";
			public const string WordOrientation = "o";
			public const string SelectedWordIndex = "h";
			public const string CellIndex = "c";
			public const string SoundImage = "s";
			public const string SoundImages = "k";
		}

		private struct StateName
		{
			public const string CrosswordsItemIdArray = "CrosswordsItemIDArray";
			public const string GridCellIdArray = "GridCellIDArray";
		}

		#endregion

	}
}
