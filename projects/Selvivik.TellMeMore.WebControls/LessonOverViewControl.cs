/*
 * LessonOverviewPanel collects LessonOverviewRow items through AddItem, and when child controls
 * are created it splits them across a left and a right placeholder. Each placeholder is headed by
 * a caption row built by LessonOverViewRowFactory. RowControl is the row container that the
 * factory returns: cells added through AddCell go into its own placeholder, which joins the
 * control tree in CreateChildControls. Rows and column titles are read when CreateChildControls
 * runs, so items added after that are not laid out in that pass. In OnPreRender the export
 * button's mode is chosen from DisplayMode, and the button's rendered HTML is kept in the private
 * Export property.
 */
using System.Web.UI;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;
using System.Web;
using Selvivik.TellMeMore.Types;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Web;
using Selvivik.Web.WebControls;



namespace Selvivik.TellMeMore.WebControls
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GuidedMode.LessonOverViewControl.RowControl.Html.RowControl.htm", "Selvivik.TellMeMore.WebControls")]

    class RowControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Exists from construction, so the factory can add cells through AddCell before this
        /// control's CreateChildControls attaches the placeholder.
        /// </summary>
        private PlaceHolder _mainContainer = new PlaceHolder();

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected PlaceHolder MainContainer
        {
            get
            {
                return _mainContainer;
            }
        }

        /// <summary>
        /// Attribute text that the factory appends to, such as " au=\"1\"". It starts null, and C#
        /// string concatenation treats null as empty, so the first += yields just the appended
        /// text.
        /// </summary>
        public string ExtendProperties
        {
            get;
            set;
        }

        public void AddCell(CellControl item)
        {
            MainContainer.Controls.Add(item);
        }

        private void Initialization()
        {

            Controls.Add(_mainContainer);
        }

        protected override void CreateChildControls()
        {
            Initialization();
        }
    }


    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GuidedMode.LessonOverViewControl.LessonOverViewPanel.Html.LessonOverViewPanel.htm", "Selvivik.TellMeMore.WebControls")]
    public class LessonOverviewPanel : AjaxScriptControlBase
    {

        /// <summary>
        /// Set through SetColumnTitle and passed to every CreateTitleRow call. When at least one
        /// row exists it must be non-null before CreateChildControls, because the factory reads its
        /// Length.
        /// </summary>
        private string[] _columnTitle;
        private PlaceHolder _leftTableContainer = new PlaceHolder();
        private PlaceHolder _rightTableContainer = new PlaceHolder();
        private Collection<LessonOverviewRow> _rows = new Collection<LessonOverviewRow>();

        /// <summary>
        /// Created in the constructor so callers can configure it early. It joins the control tree
        /// only in OnPreRender.
        /// </summary>
        private TellMeMore.WebControls.Learning.ExportButton _exportButton;

        public LessonOverviewPanel()
            : base()
        {
            _exportButton = new Learning.ExportButton();
        }

        public string HeadCss
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        private string Export
        {
            get;
            set;
        }

        public void SetColumnTitle(string[] value)
        {
            _columnTitle = value;
        }

        public Selvivik.TellMeMore.WebControls.Learning.ExportButton ExportButton
        {
            get
            {
                return _exportButton;
            }
        }

        /// <summary>
        /// Read only in OnPreRender: LearningPath selects the GuidedMode export mode, and every
        /// other value selects GuidedModeLesson.
        /// </summary>
        public GuidedModeType DisplayMode
        {
            get;
            set;
        }

        protected PlaceHolder LeftTableContainer
        {
            get
            {
                return _leftTableContainer;
            }
        }

        protected PlaceHolder RightTableContainer
        {
            get
            {
                return _rightTableContainer;
            }
        }

        private void Initialization()
        {
            // With no rows, only the two empty containers are added.
            if (_rows.Count > 0)
            {
                // The row type of the first item decides the layout of both caption rows and the
                // filler row, so all items are expected to share one type.
                _leftTableContainer.Controls.Add(LessonOverViewRowFactory.CreateTitleRow(_columnTitle, _rows[0].GetType()));
                _rightTableContainer.Controls.Add(LessonOverViewRowFactory.CreateTitleRow(_columnTitle, _rows[0].GetType()));
                // The left column takes the extra row when the count is odd; for example, 5 rows
                // give 3 on the left and 2 plus one empty filler row on the right.
                int leftCount = _rows.Count / 2;
                if (_rows.Count % 2 == 1)
                {
                    leftCount += 1;
                }
                for (int firstIndex = 0; firstIndex < leftCount; firstIndex++)
                {
                    _leftTableContainer.Controls.Add(LessonOverViewRowFactory.CreateRow(_rows[firstIndex]));
                }

                // Continues from where the left column stopped, so every row is placed exactly
                // once; for example, 4 rows put indexes 0 and 1 on the left and 2 and 3 on the
                // right.
                for (int secondIndex = leftCount; secondIndex < _rows.Count; secondIndex++)
                {
                    _rightTableContainer.Controls.Add(LessonOverViewRowFactory.CreateRow(_rows[secondIndex]));
                }
                if (_rows.Count % 2 == 1)
                {
                    _rightTableContainer.Controls.Add(LessonOverViewRowFactory.CreateEmptyRow(_rows[0].GetType()));
                }
            }
            // Both containers are added even when there are no rows, so they are always present as
            // children.
            Controls.Add(_leftTableContainer);
            Controls.Add(_rightTableContainer);
        }

        public void AddItem(LessonOverviewRow item)
        {
            _rows.Add(item);
        }

        protected override void CreateChildControls()
        {
            Initialization();
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            // The base PreRender work runs before the export button is added and rendered.
            base.OnPreRender(e);
            if (DisplayMode == GuidedModeType.LearningPath)
            {
                _exportButton.ModeType = TellMeMore.WebControls.Learning.ModeType.GuidedMode;
            }
            else
            {
                _exportButton.ModeType = TellMeMore.WebControls.Learning.ModeType.GuidedModeLesson;
            }
            // The export button is added in PreRender and rendered into Export for the template,
            // because DisplayMode is only read at this point.
            Controls.Add(_exportButton);
            // The rendered HTML is stored in Export, whose private getter is not read anywhere
            // else in this class.
            Export = HtmlTemplateUtility.Render(_exportButton);
        }
    }
}
