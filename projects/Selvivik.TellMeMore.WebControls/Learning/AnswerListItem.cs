using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	/// <summary>
	///   This is a class provided for referencing the elements of a <see cref="MemoryListAnswer" /> Control
	/// </summary>
	[Serializable]
	public class AnswerListItem
	{
		/// <summary>
		/// Separators for putting several item fields in one string; text holding "*" or "^" would
		/// split in the wrong place.
		/// </summary>
		public const string Separator = "*";
		public const string TextSeparator = "^";
		#region Constructors

		/// <summary>
		///   The class version constructor.
		/// </summary>
		public AnswerListItem()
		{
			// -1 marks an item not yet placed in the display order; FocusedLocutionIndex uses -1
			// for no locution in focus.
			this.Index = -1;
			this.CssVisible = true;
			this.Visible = true;
			this.ClientSelected = string.Empty;
			this.ClientClicked = string.Empty;
			this.FocusedLocutionIndex = -1;
			// The tooltip text is localized when the item is built, so it follows the culture of
			// the request that creates it.
			this.AudioButtonToolTip = LocalizationUtility.GetResourceString("STR_HELP_LISTEN");
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the index of the answer in the display order
		/// </summary>
		/// <value>The index.</value>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets the text replacer.
		/// </summary>
		/// <value>The text.</value>
		public string TextReplacer { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value { get; set; }

		/// <summary>
		///   Gets or sets the URL of the Audio associated with this item
		/// </summary>
		/// <value>A <see cref="string" /> indicating the url address of the view</value>
		public string Audio { get; set; }

		/// <summary>
		///   Gets or sets the ToolTip to display on the <see cref="AnswerListButton" /> Button.
		/// </summary>
		/// <value>A <see cref="string" /> value indicating the ToolTip of the Button</value>
		/// <seealso cref="AnswerListButton" />
		public string AudioButtonToolTip { get; set; }

		/// <summary>
		/// Gets or sets the audio button tool tip class.
		/// </summary>
		/// <value>The audio button tool tip class.</value>
		public string AudioButtonToolTipClass { get; set; }

		/// <summary>
		/// Gets or sets the translation.
		/// </summary>
		/// <value>The translation.</value>
		public string Translation { get; set; }

		/// <summary>
		/// Gets or sets the computer answer text.
		/// </summary>
		/// <value>The computer answer text.</value>
		public string ComputerAnswerText { get; set; }

		/// <summary>
		/// Gets or sets the computer answer text replacer.
		/// </summary>
		/// <value>The computer answer text replacer.</value>
		public string ComputerAnswerTextReplacer { get; set; }

		/// <summary>
		/// Gets or sets the computer answer audio.
		/// </summary>
		/// <value>The computer answer audio.</value>
		public string ComputerAnswerAudio { get; set; }

		/// <summary>
		/// Gets or sets the computer answer translation.
		/// </summary>
		/// <value>The computer answer translation.</value>
		public string ComputerAnswerTranslation { get; set; }

		/// <summary>
		/// Gets or sets the index of the focused locution.
		/// </summary>
		/// <value>The index of the focused locution.</value>
		public int FocusedLocutionIndex { get; set; }

		/// <summary>
		/// Gets or sets the state of the answer episode.
		/// </summary>
		/// <value>The state.</value>
		public int State { get; set; }

		/// <summary>
		/// Gets or sets the client clicked.
		/// </summary>
		/// <value>The client clicked.</value>
		public string ClientClicked { get; set; }

		/// <summary>
		/// Gets or sets the client selected.
		/// </summary>
		/// <value>The client selected.</value>
		public string ClientSelected { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="AnswerListItem"/> is visible.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public bool Visible { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="AnswerListItem"/> is CssVisible.
		/// </summary>
		/// <value><c>true</c> if CssVisible; otherwise, <c>false</c>.</value>
		public bool CssVisible { get; set; }

		/// <summary>
		/// Gets or sets the index of the next question.
		/// </summary>
		/// <value>The index of the next question.</value>
		public int NextQuestionIndex { get; set; }

		/// <summary>
		/// Gets or sets the Id of the Locution Played
		/// </summary>
		public String LocutionId { get; set; }

		#endregion
	}
}
