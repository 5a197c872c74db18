/*
 * Collects the CSS class names that learning activities put on buttons, tooltips, drag-and-drop
 * items, pronunciation panels and screen helper dialogs. Every value is a compile-time string that
 * has to match a rule in the stylesheet. Several item states share one value, so they look the
 * same. Keep these shared values equal unless those states are meant to look different.
 */
namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary> 
	/// Summary description for LearningCssClassName. 
	/// </summary> 
	public struct LearningCssClassName 
	{ 
		#region Learning Common
		public const string SolutionButton = "solution";
		public const string CorrectionButton = "confirm";
		public const string RadioPlayButton = "radioPlayButton";
		public const string VideoPlayButton="playButton";
		public const string VideoStopButton="stopButton";
		public const string ScriptButton = "tutor";
		public const string HelpButton = "Script";
		public const string NextActivityButton = "firstItem";
		public const string TranslationButton = "translation";
		public const string TranslationArrow = "last";
		public const string NextActivityArrow="icon";
		public const string NeedForHelpButton = "help";
		public const string NextActivityButtonNew = "name";
		public const string PopArrow="popArrow";
		public const string NoPop = "noPop";
		/// <summary>
		/// This class is for tooltips drawn with an arrow. The classes below cover tooltips with a
		/// title and tooltips with text only.
		/// </summary>
		public const string ToolTip="tooltip";//for tooltip has arrow
		public const string ToolTipWithTitle = "toolTipWithTitle";
		public const string AbandonButton = "abandonButton";

		public const string ValidationButton = "validationButton";

		//Caption is about 30
		public const string TooltipWithOnlyText = "tooltipOnButtonOnlyText";

		//center row image used in pronouncephoeneme
		public const string DragAndDropItemInnerMiddle = "textWrap";
		
		// correct css class name
		public const string DragAndDropItemCorrectMiddle = "buttonCorrect";
		/// <summary>
		/// Each WithReco constant is paired with the plain constant just above it for the same item
		/// state. The two use different class strings.
		/// </summary>
		public const string DragAndDropItemCorrectMiddleWithReco = "good";
		
		// wrong css class name
		public const string DragAndDropItemWrongMiddle = "buttonCorrectWrong";
		public const string DragAndDropItemWrongMiddleWithReco = "bad";

		// initial css class name
		public const string DragAndDropItemInitialMiddle = "buttonNormal";
		/// <summary>
		/// The initial and none states below use the same two strings, so an item looks the same in
		/// either state.
		/// </summary>
		public const string DragAndDropItemInitialMiddleWithReco = "normal";

		// none css class name(pronounce phoneme initial)
		public const string DragAndDropItemNoneMiddle = "buttonNormal";
		public const string DragAndDropItemNoneMiddleWithReco = "normal";

		// disable css class name
		public const string DragAndDropItemDisabledMiddle = "buttonDisable";
		// disable+correct class name
		public const string DragAndDropItemDisableCorrectdMiddle = "buttonDisableRight";

		#endregion
		
		#region Pronounce test and QI4

		/// <summary>
		/// These class names go on the sound-curve graph and the pronunciation and phoneme history
		/// panels.
		/// </summary>
		public const string SoundCurvesGraph = "soundCurvesGraph";
		public const string PhonemeSoundCurve = "PhonemeSoundCurve";
		public const string PronuciationHistoryPanel = "pronunciationPanel";
		public const string PronoucePhonemeHistoryPanel = "pronounPhonemePanel";
		#endregion
	
		#region Screen Helper Dialog
		/// <summary>
		/// These classes style the screen helper dialog and the tooltips shown on its buttons.
		/// </summary>
		public const string ScreenHelperClass = "screenHelper";
		public const string TooltipOnButtonClass = "tooltipOnButton";
		#endregion
	} 
}
