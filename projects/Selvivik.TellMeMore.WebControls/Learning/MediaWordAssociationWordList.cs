/*
 * Renders an image and a word list for a media/word association exercise, in one of two layouts
 * picked by ActivityMode: a radio button list for MediaWordAssociationWithoutReco, otherwise an
 * HTML table with a SpeechRecognition child. ActivityMode must be set before child controls are
 * created, since CreateChildControls builds only that layout's children. OnPreRender copies the
 * Reco* settings and the unchangeable flag onto the children, and RenderContents then fills the
 * list from Words and the parallel TitleArray. A hidden input, whose client id goes to the script,
 * carries the index that AnswerIndex reads back.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using Selvivik.TellMeMore.WebControls.Learning.Common;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior",
      "Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociation.MediaWordAssociationWordList.Script.MediaWordAssociationWordListBehavior.js"),
     ToolboxData("<{0}:MediaWordAssociationWordList runat=server></{0}:MediaWordAssociationWordList>")]
    public class MediaWordAssociationWordlist : AjaxScriptControlBase

    {
        #region nested type
        /// <summary>
        /// Child control ids. The radio list and the table share "w" because only one of them is
        /// created for a given mode.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string WordList = "w";
            public const string HWordItemID = "h";
            public const string SpeechReco = "s";
        }

        /// <summary>
        /// Keys into ObjectState; Unchangeable is the one read and written here.
        /// </summary>
        private struct StateName
        {
            public const string States = "States";
            public const string Unchangeable = "Unchangeable";
        }

        private struct CssClassName
        {
            public const string WordListArea = "wordListArea";
            public const string WordItemArea = "wordItemArea";
            public const string WordAndRecoArea = "wordAndRecoArea";
            public const string MediaWordAssociationArea = "mediaWordAssociationArea";
            public const string ImageArea = "imageArea";
            public const string ButtonArea = "buttonArea";
            public const string TabWordListArea = "tabWordListArea";
            public const string GoodAnswer = "userAnswerItemGood";
            public const string BadAnswer = "userAnswerItemBad";
            public const string InitialAnswer = "userAnswerItemInitial";
            public const string NeutralAnswer = "userAnswerItemNeutral";
            public const string RecoArea = "recoArea";
            public const string WordListAreaWithReco = "wordListAreaWithReco";
            public const string RecoControlArea = "recoControlArea";
        };
        #endregion

        #region PRIVATE VARIABLES
        /// <summary>
        /// Created only in MediaWordAssociationWithoutReco mode and null otherwise.
        /// </summary>
        private RadioButtonList _radWordList;
        private HtmlInputHidden _hWordItemId;
        /// <summary>
        /// Created together with _speechReco, only when the mode is not
        /// MediaWordAssociationWithoutReco; null in that mode.
        /// </summary>
        private HtmlTable _tabWordList;
        private Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition _speechReco;

        private DisplayMode _activityMode;
        private string _imageAddress;

        private int _recoLanguageId;
        private string _recoVocabulary;
        private bool _recoActive;
        private string _recoVocabularyForSets;
        private bool _recoGenerateCurves;
        private bool _recoUseTranscriptions;
        private RecoModes _recoMode;
        private bool _recoEnableCallback;
        private string _recoActivityBehaviorId;

        // Properties


        private Collection<Sentence> words = new Collection<Sentence>();

        public Collection<Sentence> Words
        {
            get { return words; }
        }

        private Collection<string> _titleArray = new Collection<string>();

        public Collection<string> TitleArray
        {
            get { return _titleArray; }
        }

        /// <summary>
        /// -1 means no answer: it matches no item index, so no radio button starts selected.
        /// </summary>
        private int _answerIndex = -1;
        #endregion

        #region CONSTRUCTOR
        public MediaWordAssociationWordlist()
        {
            Initialize();
        }
        #endregion

        #region PUBLIC PROPERTIES
        public DisplayMode ActivityMode
        {
            get { return _activityMode; }
            set
            {
                _activityMode = value;
            }
        }

        [ExtenderControlProperty,
        ClientPropertyName("displayType")]
        public string DisplayType
        {
            // Sends the enum member name to the client, for example
            // "MediaWordAssociationWithReco".
            get { return ActivityMode.ToString(); }
        }

        [ExtenderControlProperty,
        ClientPropertyName("wordListID")]
        public string WordlistId
        {
            get
            {
                // Creates the children first so the id below exists; which id is returned depends
                // on the layout ActivityMode produced.
                EnsureChildControls();
                if (ActivityMode == DisplayMode.MediaWordAssociationWithoutReco)
                {
                    return _radWordList.ClientID;
                }
                else
                {
                    return _tabWordList.ClientID;
                }
            }
        }

        public int AnswerIndex
        {
            get
            {
                EnsureChildControls();
                // A non-empty hidden value takes precedence over the value given to the setter:
                // hidden "2" yields 2 even after AnswerIndex was set to 0. A non-numeric value
                // makes Int32.Parse throw FormatException.
                return string.IsNullOrEmpty(_hWordItemId.Value) ? _answerIndex : Int32.Parse(_hWordItemId.Value, CultureInfo.CurrentUICulture);
            }
            set { _answerIndex = value; }
        }

        [ExtenderControlProperty,
        ClientPropertyName("hWordItemID")]
        public string HWordItemId
        {
            get
            {
                EnsureChildControls();
                return _hWordItemId.ClientID;
            }
        }
        [ExtenderControlProperty,
        ClientPropertyName("subActivityID")]
        public string SubActivityId
        {
            get;
            set;
        }

        /// <summary>
        /// Kept in ObjectState under the Unchangeable key; reads false until it is set.
        /// </summary>
        public bool Unchangeable
        {
            get
            {
                object state;
                if (ObjectState.TryGetValue(StateName.Unchangeable, out state))
                {
                    return (bool)state;
                }
                return false;
            }
            set
            {
                ObjectState[StateName.Unchangeable] = value;
            }
        }

        public string ImageAddress
        {
            get { return _imageAddress; }
            set { _imageAddress = value; }
        }

        /// <summary>
        /// Valid only when the mode is not MediaWordAssociationWithoutReco, since _speechReco is
        /// never created in that mode.
        /// </summary>
        public string SpeechRecoId
        {
            get
            {
                EnsureChildControls();
                return _speechReco.ClientID;
            }
        }

        public int RecoLanguageId
        {
            get { return _recoLanguageId; }
            set { _recoLanguageId = value; }
        }

        public string RecoVocabulary
        {
            get { return _recoVocabulary; }
            set { _recoVocabulary = value; }
        }

        public bool RecoActive
        {
            get { return _recoActive; }
            set { _recoActive = value; }
        }

        public string RecoVocabularyForSets
        {
            get { return _recoVocabularyForSets; }
            set { _recoVocabularyForSets = value; }
        }

        public bool RecoGenerateCurves
        {
            get { return _recoGenerateCurves; }
            set { _recoGenerateCurves = value; }
        }

        public bool RecoUseTranscriptions
        {
            get { return _recoUseTranscriptions; }
            set { _recoUseTranscriptions = value; }
        }

        public RecoModes RecoMode
        {
            get { return _recoMode; }
            set { _recoMode = value; }
        }

        public bool RecoEnableCallback
        {
            get { return _recoEnableCallback; }
            set { _recoEnableCallback = value; }
        }

        public string RecoActivityBehaviorId
        {
            get { return _recoActivityBehaviorId; }
            set { _recoActivityBehaviorId = value; }
        }

        public bool RecoManualMode
        {
            get;
            set;
        }

        public bool RecoDisplayMessages
        {
            get;
            set;
        }

        public int RecoThreshold
        {
            get;
            set;
        }
        #endregion

        #region PRIVATE METHODS
        void Initialize()
        {
        }


        #endregion

        #region PROTECTED METHODS
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // The outer div from TagKey gets the mediaWordAssociationArea class after the base
            // attributes.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.MediaWordAssociationArea);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Children are ensured after the base call, so the attributes and settings below land
            // on the children built for the current mode.
            EnsureChildControls();
            if (ActivityMode == DisplayMode.MediaWordAssociationWithoutReco)
            {
                // Writes the flag as an "unchangeable" attribute of "1" or "0" on whichever list
                // element this mode renders.
                _radWordList.Attributes.Add("unchangeable", (Unchangeable ? "1" : "0"));
            }
            else
            {
                _tabWordList.Attributes.Add("unchangeable", (Unchangeable ? "1" : "0"));
                _tabWordList.Attributes.Add("class", CssClassName.TabWordListArea);
                
                // The Reco* properties are only stored until this point; values assigned after
                // PreRender no longer reach the speech control.
                _speechReco.LanguageID = RecoLanguageId;
                _speechReco.Vocabulary = RecoVocabulary;
                _speechReco.RecoMode = RecoMode;
                _speechReco.VocabularyForSets = RecoVocabularyForSets;
                _speechReco.GenerateCurves = RecoGenerateCurves;
                _speechReco.UseTranscriptions = RecoUseTranscriptions;
                _speechReco.EnableCallback = RecoEnableCallback;
                _speechReco.ActivityBehaviorId = RecoActivityBehaviorId;
                _speechReco.ManualMode = RecoManualMode;
                _speechReco.DisplayMessages = RecoDisplayMessages;
                _speechReco.Threshold = RecoThreshold;

                _speechReco.Attributes.Add("class", CssClassName.RecoControlArea);
            }
        }

        /// <summary>
        /// Output order is an imageArea div, then a wordAndRecoArea div holding the optional
        /// recoArea div and the word list div, then the hidden input. All of it sits inside the
        /// outer div from TagKey.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ImageArea);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // The img tag is left out when ImageAddress is null or empty, but the imageArea div is
            // still written.
            if (!string.IsNullOrEmpty(ImageAddress))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ImageAddress);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }

            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordAndRecoArea);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Compares to MediaWordAssociationWithReco exactly, while the speech child is built
            // for any mode other than MediaWordAssociationWithoutReco. Only this mode emits the
            // speech control and the wordListAreaWithReco class.
            if (ActivityMode == DisplayMode.MediaWordAssociationWithReco)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.RecoArea);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                _speechReco.RenderControl(writer);

                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordListAreaWithReco);
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordListArea);
            }

            // Opens the word list div with whichever class one of the branches above queued.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Words is set at construction and never reassigned, so this check holds; an empty
            // collection still renders the empty list element.
            if (Words != null)
            {
                if (ActivityMode == DisplayMode.MediaWordAssociationWithoutReco)
                {
                    int index = 0;
                    foreach (Sentence answer in Words)
                    {
                        // TitleArray is indexed in step with Words and must have at least as many
                        // entries, or this throws ArgumentOutOfRangeException.
                        string title = TitleArray[index];

                        // The item value is its zero-based position as text, e.g. "0" for the
                        // first word. The item is selected when AnswerIndex equals that position.
                        var item = new ListItem(title, index.ToString(CultureInfo.CurrentUICulture));
                        item.Attributes.Add("Class", CssClassName.InitialAnswer);
                        if (AnswerIndex == index)
                        {
                            item.Selected = true;
                        }

                        // Items are built at render time rather than at creation, so the list
                        // reflects Words and TitleArray as they stand when rendering.
                        _radWordList.Items.Add(item);
                        index++;
                    }

                    _radWordList.RenderControl(writer);                 
                }
                else
                {
                    int index = 0;
                    foreach (Sentence answer in Words)
                    {
                        string title = TitleArray[index];

                        var rowItem = new HtmlTableRow();
                        // Each row holds one cell whose markup is the title after a dash: the
                        // title "cat" gives "- cat". InnerHtml does not encode it.
                        var cellItem = new HtmlTableCell { 
                            InnerHtml = string.Format(CultureInfo.CurrentUICulture, "- {0}", title)};

                        rowItem.Attributes.Add("Class", CssClassName.InitialAnswer);
                        rowItem.Cells.Add(cellItem);
                        _tabWordList.Rows.Add(rowItem);
                        index++;
                    }

                    _tabWordList.RenderControl(writer);
                }

            }

            writer.RenderEndTag();

            writer.RenderEndTag();

            // Written after both inner divs close, so the hidden input is the last child of the
            // outer div.
            _hWordItemId.RenderControl(writer);

        }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderBase(writer);
        }

        protected override void CreateChildControls()
        {
            // The layout is decided by ActivityMode at this moment; changing the mode afterwards
            // leaves the children already built in place.
            base.CreateChildControls();
            if (ActivityMode == DisplayMode.MediaWordAssociationWithoutReco)
            {
                _radWordList = new RadioButtonList { ID = ObjectIdPrefix.WordList };
                Controls.Add(_radWordList);
            }
            else
            {
                _tabWordList = new HtmlTable { ID = ObjectIdPrefix.WordList };
                Controls.Add(_tabWordList);

                _speechReco = new Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition { ID = ObjectIdPrefix.SpeechReco };
                this.Controls.Add(_speechReco);
            }

            // The hidden input is created in every mode.
            _hWordItemId = new HtmlInputHidden { ID = ObjectIdPrefix.HWordItemID };
            Controls.Add(_hWordItemId);

            // Marks creation as done, so later EnsureChildControls calls do not build a second
            // set.
            ChildControlsCreated = true;
        }

        #endregion
    };
}
