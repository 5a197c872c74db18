using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Composes one grid and two clue lists (across, then down) and publishes their client IDs so
    /// the client scripts can find each other. The Word objects are shared by reference, so numbers
    /// set here are seen by the grid and both lists.
    /// </summary>
    [ToolboxData("<{0}:CrosswordsControl runat=server></{0}:CrosswordsControl>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl", "Selvivik.TellMeMore.WebControls.Learning.Crosswords.CrosswordsControl.Script.CrosswordsControl.js")]
    public class CrosswordsControl : AjaxScriptControlBase
    {
        /// <summary>
        /// List of words.
        /// </summary>
        private Collection<Word> _words = new Collection<Word>();

        /// <summary>
        /// Horizontal word list.
        /// </summary>
        private Wordlist _horizontalWordList;

        /// <summary>
        /// Vertical word list.
        /// </summary>
        private Wordlist _verticalWordList;

        /// <summary>
        /// CrosswordsGrid.
        /// </summary>
        private CrosswordsGrid _crosswordsGrid;

        /// <summary>
        /// Dimension.
        /// </summary>
        private int _dimension;

        private CrosswordsDisplayMode _activityMode;

        private string _softKeyboardId;

        private string _wordlistId;

        /// <summary>
        /// Horizontal wordlist title.
        /// </summary>
        private string _horizontalTitle;

        /// <summary>
        /// Vertical wordlist title.
        /// </summary>
        private string _verticalTitle;

        #region  Constants Struction

        /// <summary>
        /// Css class name
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// PanelArea
            /// </summary>
            public const string PanelArea = "panelArea";

            /// <summary>
            /// GridPanelArea
            /// </summary>
            public const string GridPanelArea = "gridPanelArea";

            /// <summary>
            /// ContentHeaderArea
            /// </summary>
            public const string ContentHeaderArea = "contentHeaderArea";

            /// <summary>
            /// HorizontalListArea
            /// </summary>
            public const string HorizontalListArea = "horizontalListArea";

            /// <summary>
            /// VerticalListArea
            /// </summary>
            public const string VerticalListArea = "verticalListArea";

            /// <summary>
            /// WordListTitle
            /// </summary>
            public const string WordListTitle = "wordListTitle";

            /// <summary>
            /// WordItemHoverRightArea.
            /// </summary>
            public const string wordItemHoverRightArea = "wordItemHoverRightArea";

            /// <summary>
            /// WordItemSelectedLeftArea.
            /// </summary>
            public const string wordItemSelectedLeftArea = "wordItemSelectedLeftArea";

            public const string wordItemSelectedMiddleArea = "wordItemSelectedMiddleArea";

            public const string wordItemSelectedRightArea = "wordItemSelectedRightArea";

            /// <summary>
            /// WordItemNumberArea.
            /// </summary>
            public const string wordItemNumber = "wordItemNumber";

            /// <summary>
            /// WordItemSoundImageArea.
            /// </summary>
            public const string wordItemSoundImage = "wordItemSoundImage";

            /// <summary>
            /// WordItemContentArea.
            /// </summary>
            public const string wordItemContent = "wordItemContent";
        }

        /// <summary>
        /// Child IDs are single letters so client IDs stay short. They must stay distinct from each
        /// other, because each child's ClientID is built from this control's ID plus this one.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string HorizontalWordListPrefix = "h";

            public const string VerticalWordListPrefix = "v";

            public const string CrosswordsGrid = "c";
        }
        #endregion

        /// <summary>
        /// SetWordCollection
        /// </summary>
        void SetWordCollection()
        {
            // Every word goes to the grid, but each word goes to only one list. Any orientation
            // other than Horizontal lands in the vertical list.
            if (this.Words != null)
            {
                foreach (Word word in this.Words)
                {
                    _crosswordsGrid.Words.Add(word);
                }

                // The words are split into temporary collections first, so each list keeps the
                // relative order the words have in Words.
                Collection<Word> horzontalCollection = new Collection<Word>();
                Collection<Word> verticalCollection = new Collection<Word>();

                foreach (Word word in Words)
                {
                    if (word.OrientationOfText == TextOrientation.Horizontal)
                    {
                        horzontalCollection.Add(word);
                    }
                    else
                    {
                        verticalCollection.Add(word);
                    }
                }

                foreach (Word word in horzontalCollection)
                {
                    _horizontalWordList.Words.Add(word);
                }

                foreach (Word word in verticalCollection)
                {
                    _verticalWordList.Words.Add(word);
                }
            }
        }

        /// <summary>
        /// deal with the words number
        /// </summary>
        void SetWordNumber()
        {
            // Across and down words are numbered with separate counters, each starting at 1.
            // Wordlist relies on this when it looks for numbers 1..Count in its own words. Only
            // words whose WordNumber is still 0 are numbered, so numbers set earlier are kept.
            if (this.Words != null)
            {
                // Calculate the words number
                int horizintalWordNumber = 1;
                int verticalWordNumber = 1;

                // First pass: two words starting on the same cell (same Column and Line) get their
                // numbers together. The across word takes the next across number and the down
                // word takes the next down number. Example: A at (0,0), B at (0,0) and C at (2,1)
                // across. A gets across 1 and B gets down 1; C finds no partner here.
                for (int i = 0; i < Words.Count; i++)
                {
                    for (int j = i + 1; j < Words.Count; j++)
                    {
                        if (Words[i].WordNumber == 0 && Words[i].Column == Words[j].Column && Words[i].Line == Words[j].Line)
                        {
                            bool downFirst = Words[i].OrientationOfText != TextOrientation.Horizontal && Words[j].OrientationOfText == TextOrientation.Horizontal;
                            Words[downFirst ? j : i].WordNumber = horizintalWordNumber++;
                            Words[downFirst ? i : j].WordNumber = verticalWordNumber++;
                            break;
                        }
                    }
                }

                // Second pass: words that share no start cell take the next number of their own
                // orientation. In the example, C becomes across 2.
                for (int i = 0; i < Words.Count; i++)
                {
                    if (Words[i].WordNumber == 0)
                    {
                        if (Words[i].OrientationOfText == TextOrientation.Horizontal)
                        {
                            Words[i].WordNumber = horizintalWordNumber++;
                        }
                        else
                        {
                            Words[i].WordNumber = verticalWordNumber++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the dimension of the crossword.
        /// </summary>
        public int Dimension
        {
            get { return this._dimension; }
            set { this._dimension = value; }
        }

        /// <summary>
        /// Gets and sets the pronounciation-writing value.
        /// </summary>
        public CrosswordsDisplayMode ActivityMode
        {
            get { return this._activityMode; }
            set { this._activityMode = value; }
        }

        /// <summary>
        /// Gets and sets the namingcontainer id of the SoftKeyboard.  
        /// </summary>
        [ClientPropertyName("softKeyBoardID")]
        [ExtenderControlProperty]
        public string SoftKeyboardId
        {
            get { return this._softKeyboardId; }
            set { this._softKeyboardId = value; }
        }

        /// <summary>
        /// Gets the namingcontainer id of the CrosswordsGrid. 
        /// </summary>
        [ClientPropertyName("crosswordsGridID")]
        [ExtenderControlProperty]
        public string CrosswordsGridId
        {
            get
            {
                // The grid only exists after CreateChildControls, so it must be built before its
                // ClientID is read.
                this.EnsureChildControls();
                return this._crosswordsGrid.ClientID;
            }
        }

        /// <summary>
        /// Gets and sets the subActivity Id.
        /// </summary>
        [ClientPropertyName("subActivityID")]
        [ExtenderControlProperty]
        public string SubActivityId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the wordlist Id's array.
        /// </summary>
        [ClientPropertyName("wordListIDArray")]
        [ExtenderControlProperty]
        public string WordlistIdArray
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the wordlist Id.
        /// </summary>
        public string WordlistId
        {
            set { this._wordlistId = value; }
            get { return this._wordlistId; }
        }

        /// <summary>
        /// Gets the words.
        /// </summary>
        public Collection<Word> Words
        {
            get { return this._words; }
        }

        /// <summary>
        /// Gets or sets the horizontal title.
        /// </summary>
        public string HorizontalTitle
        {
            set { this._horizontalTitle = value; }
            get { return this._horizontalTitle; }
        }

        /// <summary>
        /// Gets or sets the vertical title.
        /// </summary>
        public string VerticalTitle
        {
            set { this._verticalTitle = value; }
            get { return this._verticalTitle; }
        }

        /// <summary>
        /// Gets the value of System.Web.UI.HtmlTextWriterTag.Div as the tag of the control.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Adds control attributes to render.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.PanelArea);

            // Marker attribute read by client-side script. The value "1" must stay in line with
            // what the script expects.
            writer.AddAttribute("IsGridAndWordList", "1");
        }

        /// <summary>
        /// Create Child control.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            //Create and add CrosswordsGrid into the Controls
            _crosswordsGrid = new CrosswordsGrid();
            // The grid receives this control's ClientID, so its script can find the parent panel
            // element.
            _crosswordsGrid.ID = ObjectIdPrefix.CrosswordsGrid;
            _crosswordsGrid.Dimension = this.Dimension;
            _crosswordsGrid.ActivityMode = this.ActivityMode;
            _crosswordsGrid.CrosswordsControlId = this.ClientID;
            _crosswordsGrid.SoftKeyboardId = this.SoftKeyboardId;

            this.Controls.Add(_crosswordsGrid);

            //Create and add horizontalWordList into the this.Controls
            _horizontalWordList = new Wordlist();
            _horizontalWordList.ID = ObjectIdPrefix.HorizontalWordListPrefix;
            _horizontalWordList.ActivityMode = this.ActivityMode;
            _horizontalWordList.CrosswordsControlId = this.ClientID;
            _horizontalWordList.WordlistTitle = this.HorizontalTitle;
            // The grid's ClientID is read only after the grid was added to Controls, so it already
            // carries this control's naming prefix.
            _horizontalWordList.CrosswordsGridId = this._crosswordsGrid.ClientID;

            this.Controls.Add(_horizontalWordList);

            //Create and add verticalWordList into the Controls
            _verticalWordList = new Wordlist();
            _verticalWordList.ID = ObjectIdPrefix.VerticalWordListPrefix;
            _verticalWordList.ActivityMode = this.ActivityMode;
            _verticalWordList.CrosswordsControlId = this.ClientID;
            _verticalWordList.WordlistTitle = this.VerticalTitle;
            _verticalWordList.CrosswordsGridId = this._crosswordsGrid.ClientID;

            this.Controls.Add(_verticalWordList);

            // The list ClientIDs are read after both lists were added, for the same prefix reason.
            // The order is always across first, then down, joined by a comma.
            _crosswordsGrid.WordlistIdArray = this._horizontalWordList.ClientID + "," + this._verticalWordList.ClientID;
            this.WordlistIdArray = this._horizontalWordList.ClientID + "," + this._verticalWordList.ClientID;

            // This must run after all three children exist, because it fills their Words
            // collections. Numbering runs afterwards and updates the shared Word objects in place.
            this.SetWordCollection();
            this.SetWordNumber();

            // Marks the children as built, so a later EnsureChildControls does not rebuild them
            // and fill the lists a second time.
            this.ChildControlsCreated = true;
        }

        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // RenderBase writes the outer div, using the tag, attributes and contents below.
            this.RenderBase(writer);
        }

        /// <summary>
        /// Renders the contents of the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            //Draw the panel arrage.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.GridPanelArea);
            // The grid sits in its own panel div together with an empty header div. The two lists
            // are rendered after that panel as siblings.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            //Draw the headerare.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ContentHeaderArea);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            //Draw the grid.
            _crosswordsGrid.RenderControl(writer);
            writer.RenderEndTag();

            //Draw the word list.
            _horizontalWordList.RenderControl(writer);
            _verticalWordList.RenderControl(writer);
        }
    }
}
