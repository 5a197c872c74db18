/*
 * Builds a lesson summary block: a title, time and image values, a sequence title, a done-percent
 * progress bar and a list of child controls. The bar exists from construction, so the DonePercent
 * setter can push its Value into the bar at any time. AddChild wraps each item in an li element
 * inside the main container. CreateChildControls gives the bar a fixed ID and CSS class and adds
 * it to Controls ahead of the container.
 */
using Selvivik.Web.WebControls;
using Selvivik.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.WebControls
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GuidedMode.LessonSummaryControl.Html.LessonSummaryControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class LessonSummaryControl : AjaxScriptControlBase
    {
        private const string CssProgressBar = "progressBar";

        private PlaceHolder _mainContainer = new PlaceHolder();
        /// <summary>
        /// Created with the control, so setting DonePercent before CreateChildControls still
        /// updates the bar.
        /// </summary>
        private ProgressBarControl _doneBar = new ProgressBarControl();

        public string Title
        {
            get;
            set;
        }
        public string DonePercentAreaTitle
        {
            get;
            set;
        }
        public string SequenceTitleCss
        {
            get;
            set;
        }
        private PercentView _donePercent;
        public PercentView DonePercent
        {
            get { return _donePercent; }
            set
            {
                // A null value is replaced with an empty PercentView, and the bar value is synced
                // at once so it never lags behind DonePercent.
                if (value == null)
                {
                    value = new PercentView();
                }
                _donePercent = value;
                _doneBar.PercentValue = value.Value;
            }
        }


        public string TimeAreaTitle
        {
            get;
            set;
        }
        public string TimeAreaValue
        {
            get;
            set;
        }
        public string ImageUrl
        {
            get;
            set;
        }
        public string SequenceTitle
        {
            get;
            set;
        }

        protected PlaceHolder MainContainer
        {
            get { return _mainContainer; }
        }

        protected ProgressBarControl DonePercentBar
        {
            get { return _doneBar; }
        }

        public void AddChild(System.Web.UI.Control item)
        {
            // Each child is wrapped in an li element inside the main container.
            HtmlGenericControl childrenContainer = new HtmlGenericControl("li");
            childrenContainer.Controls.Add(item);
            MainContainer.Controls.Add(childrenContainer);
        }

        private void Initialization()
        {
            // The ID is fixed, so the bar is told apart from others only through the naming
            // containers above it.
            _doneBar.ID = "donePercentBar";
            _doneBar.CssClass = CssProgressBar;
            Controls.Add(_doneBar);

            // Added after the bar, so the bar comes before the list in Controls.
            Controls.Add(_mainContainer); 
        }

        protected override void CreateChildControls()
        {
            Initialization(); 
        }
    }
}
