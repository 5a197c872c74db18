/*
 * Builds a text with gaps from PartsAndHoles: each non-empty entry becomes a Literal, and each
 * null or empty entry becomes a FillInTheBlanksPanel drop target. The pieces are added to the
 * placeholder in array order, and each panel is registered with the shared DragAndDropExtender.
 * The caller must set PartsAndHoles, DragAndDropExtender and the values passed to each panel
 * before OnLoad, which builds the controls and sets BlanksCount; OnPreRender then numbers the
 * panels from PanelStartIndex.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class TextWithBlanksControl : System.Web.UI.UserControl
    {
        //css class 
        private const string CSSCLASS_QUESTION_AREA_LAST = "questionAreaLast";

        //dragAndDropPanels groupName
        private const string FILL_IN_THE_BLANKS_PANEL_GROUP_NAME = "fillInTheBlanksDest";

        /// <summary>
        /// Prefixes are joined with the array index, not a per-kind counter, so IDs stay unique
        /// within the control; index 3 gives "pd3" for a hole or "l3" for text.
        /// </summary>
        struct ObjectIdPrefix
        {
            public const string FillInTheBlanksPanelIDPrefix = "pd";
            public const string SelvivikLabelIDPrefix = "l";
            public const string FillInTheBlanksItemIDPrefix = "i";
        }

        protected PlaceHolder phTextWithBlanks;

        /// <summary>
        /// Panels in creation order; OnPreRender numbers them by their position here.
        /// </summary>
        private Collection<FillInTheBlanksPanel> _fillInTheBlanksPanels;
        private int _blanksCount;
        /// <summary>
        /// Defaults to -1 when the caller never sets it, giving panel indexes -1, 0, 1 and so on.
        /// </summary>
        private int _panelStartIndex = -1;
        private DragAndDropExtender _dragAndDropExtender;
        private int _length;
        private string _subActivityClientId = string.Empty;
        private string[] _partsAndHoles;

        public int PanelStartIndex
        {
            get
            {
                return _panelStartIndex;
            }
            set
            {
                _panelStartIndex = value;
            }
        }
        public int BlanksCount
        {
            get
            {
                return _blanksCount;
            }
            set
            {
                _blanksCount = value;
            }
        }
        public DragAndDropExtender DragAndDropExtender
        {
            get
            {
                return _dragAndDropExtender;
            }
            set
            {
                _dragAndDropExtender = value;
            }
        }
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        public string SubActivityClientId
        {
            get
            {
                return _subActivityClientId;
            }
            set
            {
                _subActivityClientId = value;
            }
        }
        public string[] PartsAndHoles 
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
        public string CorrectionButtonId
        {
            get;
            set;
        }
        //add a collection to group fillInTheBlankPanels according to the partAndHolesStringArray
        private void AddFillInTheBlanksPanels()
        {
            if (_fillInTheBlanksPanels == null)
            {
                _fillInTheBlanksPanels = new Collection<FillInTheBlanksPanel>();
            }
            int fillInTheBlanksPanelCounter = 0;

            // PartsAndHoles must be non-null here, and DragAndDropExtender must be set before the
            // first hole.
            for (int i = 0; i < this.PartsAndHoles.Length; i++)
            {
                string partOrHole = this.PartsAndHoles[i];
                // Example: ["I ", "", " to school", null] gives literal l0, panel pd1, literal l2
                // and panel pd3, with BlanksCount 2.
                if (string.IsNullOrEmpty(partOrHole))
                {
                    fillInTheBlanksPanelCounter++;
                    FillInTheBlanksPanel fillInTheBlanksPanel = new FillInTheBlanksPanel();
                    fillInTheBlanksPanel.ID = ObjectIdPrefix.FillInTheBlanksPanelIDPrefix + i.ToString();
                    // The panel is added to the extender's panel list as a drop target, and the
                    // extender is passed to it by client ID below.
                    DragAndDropExtender.DragAndDropPanels.Add(fillInTheBlanksPanel);
                    DragAndDropExtender.Controls.Add(fillInTheBlanksPanel);
                    fillInTheBlanksPanel.SubActivityClientId = SubActivityClientId;
                    fillInTheBlanksPanel.Length = Length;
                    // Every blank starts in the same state, whatever was placed in it earlier.
                    fillInTheBlanksPanel.State = (int)States.State_AUC_CHECK_WRONG; // class questionAreaItemDestInitial: empty destination
                    fillInTheBlanksPanel.GroupName = FILL_IN_THE_BLANKS_PANEL_GROUP_NAME;
                    fillInTheBlanksPanel.CorrectionButtonId = CorrectionButtonId;
                    fillInTheBlanksPanel.ExtenderId = DragAndDropExtender.ClientID;
                    fillInTheBlanksPanel.IsFirstTimeLoaded = true;

                    this.phTextWithBlanks.Controls.Add(fillInTheBlanksPanel);

                    this._fillInTheBlanksPanels.Add(fillInTheBlanksPanel);
                }
                else
                {
                    Literal literal = new Literal();
                    literal.ID = ObjectIdPrefix.SelvivikLabelIDPrefix + i.ToString();
                    literal.Text = partOrHole;
                    this.phTextWithBlanks.Controls.Add(literal);
                }
            }
            //Save the number of FillInTheBlanks in the text
            BlanksCount = fillInTheBlanksPanelCounter;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //Add fillInTheBlanksPanels control dynamically
            AddFillInTheBlanksPanels();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            //Initializations according to PanelStartIndex
            for (int i = 0; i < _fillInTheBlanksPanels.Count; i++)
            {
                FillInTheBlanksPanel panel = _fillInTheBlanksPanels[i];
                panel.Index = PanelStartIndex + i;
            }
        }
    }
}
