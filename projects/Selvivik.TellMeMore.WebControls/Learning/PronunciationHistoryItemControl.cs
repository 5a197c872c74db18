/*
 * Renders one row of pronunciation history: a seven-slot score bar, a marker for the target score,
 * a weak-point text and a button that replays the recorded sound. The caller sets Score,
 * TargetScore and the display flags, then calls InitCssClass. That method fills three seven-entry
 * arrays of CSS class names and copies them into the fixed ScoreItemN, TargetScoreItemN and
 * TargetPointerN properties. The remaining protected properties turn the flags and the history
 * index into inline styles and a JavaScript command.
 */
using System.Globalization;
using System.Web.UI;

using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.Pronunciation.PronunciationHistoryItemControl.Html.PronunciationHistoryItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class PronunciationHistoryItemControl : AjaxScriptControlBase
    {
        #region Const Field

        /// <summary>
        /// Scores run from 1 to 7. MaxScore also sets the size of the CSS arrays and the number of
        /// named slot properties (suffixes 0 to 6).
        /// </summary>
        public const int MinScore = 1;
        public const int MaxScore = 7;
        private const string CssScoreItem = "scoreItem";
        private const string CssScoreItemGood = "scoreItemGood";
        private const string CssScoreItemBad = "scoreItemBad";
        private const string CssTargetScoreItem = "targetScoreItem";
        private const string CssTargetPointerItem = "targetPointerItem";
        private const string CssTargetPointerItemGood = "targetPointerItemGood";


        #endregion

        #region Properties

        private int _score;
        /// <summary>
        /// Values outside 1..7 are silently ignored and the previous value is kept. If no valid
        /// value is ever set, the score stays 0, and InitCssClass then gives every slot the default
        /// class.
        /// </summary>
        public int Score
        {
            get
            {
                return _score;
            }
            set
            {
                if (value >= PronunciationHistoryItemControl.MinScore && value <= PronunciationHistoryItemControl.MaxScore)
                {
                    _score = value;
                }
            }
        }

        private string _weakPointText = string.Empty;
        /// <summary>
        /// While IsWeakPointTextVisible is false, the getter returns an empty string even though
        /// the stored text is kept.
        /// </summary>
        public string WeakPointText
        {
            get
            {
                if (IsWeakPointTextVisible)
                {
                    return _weakPointText;
                }
                return string.Empty;
            }
            set { _weakPointText = value; }
        }

        public int HistoryIndex { get; set; }

        private int _targetScore = 1;
        /// <summary>
        /// There is no range check here. InitCssClass indexes with TargetScore - 1, so the value
        /// must be between 1 and MaxScore when that method runs.
        /// </summary>
        public int TargetScore 
        {
            get
            {
                return _targetScore;
            }
            set
            {
                _targetScore = value;
            }
        }
       
        public bool IsWeakPointTextVisible { get; set; }
        
        public bool IsTargetPointerVisible { get; set; }

        public string TargetPointerText { get; set; }

        private string _historyIndexText = string.Empty;
        /// <summary>
        /// An explicitly set text wins. Otherwise a non-negative HistoryIndex is shown one-based
        /// (index 0 shows "1"), and a negative index shows nothing.
        /// </summary>
        public string HistoryIndexText
        {
            get
            {
                if (string.IsNullOrEmpty(_historyIndexText))
                {
                    if (HistoryIndex > -1)
                    {
                        return (HistoryIndex + 1).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return _historyIndexText;
                }

            }
            set
            {
                _historyIndexText = value;
            }
        }

        public string TipOfPlayButton { get; set; }

        /// <summary>
        /// Builds a click script that finds the behavior with id 'SpeechRecognitionBehavior1' and
        /// replays the sound at this row's HistoryIndex, for example playHistorySound(3). A
        /// negative index yields an empty script.
        /// </summary>
        protected string PlayHistorySound
        {
            get 
            {
                string jsCmd = @"speech = $find('SpeechRecognitionBehavior1'); if (speech != null) speech.playHistorySound({0});";
                if (HistoryIndex > -1)
                {
                    return string.Format(CultureInfo.CurrentCulture, jsCmd, HistoryIndex);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Inline style for the weak-point text: hidden when the flag is off, otherwise no style.
        /// </summary>
        protected string WeakPointTextVisible
        {
            get
            {
                if (!IsWeakPointTextVisible)
                {
                    return "display:none;";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Unlike WeakPointTextVisible, this emits an explicit display:block when the pointer is
        /// shown.
        /// </summary>
        protected string TargetPointerVisible
        {
            get
            {
                if (!IsTargetPointerVisible)
                {
                    return "display:none;";
                }
                else
                {
                    return "display:block;";
                }
            }
        }
     
        #region The css class map for score item

        /// <summary>
        /// Working arrays filled by InitCssClass, one CSS class per score slot. InitCssClass copies
        /// each entry into the matching protected ScoreItemN property.
        /// </summary>
        private string[] _scoreItem = new string[PronunciationHistoryItemControl.MaxScore];
        protected string ScoreItem0 { get; set; }
        protected string ScoreItem1 { get; set; }
        protected string ScoreItem2 { get; set; }
        protected string ScoreItem3 { get; set; }
        protected string ScoreItem4 { get; set; }
        protected string ScoreItem5 { get; set; }
        protected string ScoreItem6 { get; set; }
       
        #endregion

        #region The css class map for target score item

        /// <summary>
        /// Only the entry at TargetScore - 1 is ever written. The other entries stay null unless an
        /// earlier call wrote them.
        /// </summary>
        private string[] _targetScoreItem = new string[PronunciationHistoryItemControl.MaxScore];
        protected string TargetScoreItem0 { get; set; }
        protected string TargetScoreItem1 { get; set; }
        protected string TargetScoreItem2 { get; set; }
        protected string TargetScoreItem3 { get; set; }
        protected string TargetScoreItem4 { get; set; }
        protected string TargetScoreItem5 { get; set; }
        protected string TargetScoreItem6 { get; set; }

        #endregion

        #region The css class map for targetPointer item

        /// <summary>
        /// Every slot gets the plain pointer class except the target slot, which gets the "good"
        /// pointer class.
        /// </summary>
        private string[] _targetPointerItem = new string[PronunciationHistoryItemControl.MaxScore];
        protected string TargetPointer0 { get; set; }
        protected string TargetPointer1 { get; set; }
        protected string TargetPointer2 { get; set; }
        protected string TargetPointer3 { get; set; }
        protected string TargetPointer4 { get; set; }
        protected string TargetPointer5 { get; set; }
        protected string TargetPointer6 { get; set; }

        #endregion 

        #endregion

        #region Methods

        /// <summary>
        /// Computes every slot class from Score and TargetScore. For example, with Score 5 and
        /// TargetScore 4, slots 0–4 get scoreItemGood, slots 5–6 get scoreItem, target-score entry
        /// 3 gets targetScoreItem, and pointer entry 3 gets targetPointerItemGood while the rest
        /// get targetPointerItem. With Score 2 and TargetScore 4, slots 0–1 get scoreItemBad
        /// instead.
        /// </summary>
        public void InitCssClass()
        {
            string cssScoreItemForUse = string.Empty;
            string cssTargetPointerItemForUse = string.Empty;
            string cssTargetPointerItem = string.Empty;

            //Score item
            string cssScoreItemForDefault = PronunciationHistoryItemControl.CssScoreItem;
            // Reaching the target, including matching it exactly, colors all filled slots as good;
            // falling short colors them all as bad.
            if (Score >= TargetScore)
            {
                cssScoreItemForUse = PronunciationHistoryItemControl.CssScoreItemGood;
            }
            else
            {
                cssScoreItemForUse = PronunciationHistoryItemControl.CssScoreItemBad;
            }

            //TargetScore item
            _targetScoreItem[TargetScore - 1] = PronunciationHistoryItemControl.CssTargetScoreItem;

            //TargetPointer item
            cssTargetPointerItem = PronunciationHistoryItemControl.CssTargetPointerItem;
            cssTargetPointerItemForUse = PronunciationHistoryItemControl.CssTargetPointerItemGood;

            // Slots below Score are filled with the good or bad class, and the rest get the
            // neutral class. Every pointer slot is first reset to the plain class.
            for (int i = 0; i < PronunciationHistoryItemControl.MaxScore; i++)
            {
                //Score item
                if (i < Score)
                {
                    _scoreItem[i] = cssScoreItemForUse;
                }
                else
                {
                    _scoreItem[i] = cssScoreItemForDefault;
                }

              

                //TargetPointer item
                _targetPointerItem[i] = cssTargetPointerItem;        
            }
            // Applied after the loop so it overrides the reset for the target slot.
            _targetPointerItem[TargetScore - 1] = cssTargetPointerItemForUse;

            //The value transferring
            ScoreItem0 = _scoreItem[0];
            ScoreItem1 = _scoreItem[1];
            ScoreItem2 = _scoreItem[2];
            ScoreItem3 = _scoreItem[3];
            ScoreItem4 = _scoreItem[4];
            ScoreItem5 = _scoreItem[5];
            ScoreItem6 = _scoreItem[6];
        
            
            TargetScoreItem0 = _targetScoreItem[0];
            TargetScoreItem1 = _targetScoreItem[1];
            TargetScoreItem2 = _targetScoreItem[2];
            TargetScoreItem3 = _targetScoreItem[3];
            TargetScoreItem4 = _targetScoreItem[4];         
            TargetScoreItem5 = _targetScoreItem[5];
            TargetScoreItem6 = _targetScoreItem[6];   
     
            TargetPointer0 = _targetPointerItem[0];
            TargetPointer1 = _targetPointerItem[1];
            TargetPointer2 = _targetPointerItem[2];
            TargetPointer3 = _targetPointerItem[3];
            TargetPointer4 = _targetPointerItem[4];     
            TargetPointer5 = _targetPointerItem[5];
            TargetPointer6 = _targetPointerItem[6];
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The play button tooltip is localized once, when the control is constructed.
        /// </summary>
        public PronunciationHistoryItemControl()
        {
            TipOfPlayButton = LocalizationUtility.GetResourceString("STR_LOUDSPEAKER_TOOLTIP_LISTEN");
        }

        #endregion
    }
}
