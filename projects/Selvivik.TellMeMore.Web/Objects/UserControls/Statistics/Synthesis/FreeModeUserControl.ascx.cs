/*
 * Renders the free-mode synthesis statistics of the current user in the discipline stored in the
 * session, with one page section per workshop group and two pie charts per workshop.
 * InitControlProperties reads the user, discipline and languages, fills the level drop-down from
 * the levels the user has worked, and picks a default level on first load. The submit handler
 * records the chosen level in _levelId. OnPreRender, which ASP.NET runs after postback event
 * handlers, reads _levelId to load one level or all levels and binds rptMain. Each rptMain item
 * then binds its own nested workshop repeater, whose items fill the charts and labels.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
using Selvivik.Types;
using Selvivik.Web;
using Infragistics.UltraChart.Shared.Styles;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    public class FreeModeUserControl : UserControl
    {
        #region const-readonly fields
        private const string STATE_KEY_SELECTED_LEVEL = "{58F2F9BE-CA8C-414f-B202-82CEF8984640}";

        /// <summary>
        /// Value of the extra drop-down item that stands for every level; OnPreRender compares
        /// _levelId against it to choose the all-levels load.
        /// </summary>
        private const string ID_ALL_LEVELS = "All Levels";

        private const string INVALID_PERCENTAGE_VALUE = "Invalid percentage value.";

        private const string CANNOT_FIND_LEVEL_ID = "Cannot find level id.";

        private const string INVALID_EVENT_ARGUMENTS = "Invalid event arguments";
        #endregion

        #region Private fields

        private BpFreeMode _bpFreeMode;

        private SelvivikId _userId;

        private SelvivikId _disciplineId;

        private string _interfaceLanguage;

        private string _translationLanguage;

        private Collection<Level> _levels;

        /// <summary>
        /// Level chosen for this request; set by the first-load default or by the submit handler,
        /// and left null when neither runs, in which case OnPreRender binds nothing.
        /// </summary>
        private string _levelId;

        #endregion

        #region Controls

        protected Literal lblTitle;

        protected Label lblCurrentTime;

        protected Label lblHeader_Levels;

        protected StyledDropDownListWithButton ddlHeader_Levels;

        protected Literal lblHeader_TimePast_Prefix;

        protected Literal lblHeader_TimePast_Content;

        protected Literal lblHeader_ActivitiesFinished;

        protected Literal lblHeader_FinishedAndCorrect;

        protected Repeater rptMain;

        #endregion

        #region Protected Members

        /// <summary>
        /// Initializes this User Control's Properties
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            _bpFreeMode = BpFreeMode.Instance;
            _userId = new SelvivikId( UserContext.UserId );
            _disciplineId = new SelvivikId( UserSession.GetSession( SessionType.Discipline ) );
            // The current culture name is used to list the worked levels, while
            // _translationLanguage is used for the synthesis data itself.
            _interfaceLanguage = CultureInfo.CurrentCulture.ToString();
            _translationLanguage = UserContext.InterfaceCulture;

            lblTitle.Text = LocalizationUtility.GetResourceString( "STR_FREE_MODE_SYNTHESIS_TITLE" );

            // header
            lblCurrentTime.Text = DateTimeStringGenerator.Generate();

            lblHeader_TimePast_Prefix.Text = LocalizationUtility.GetResourceString( "STR_SPAN_TIME" ) + ":";

            lblHeader_ActivitiesFinished.Text = LocalizationUtility.GetResourceString( "STR_SYNTHESIS_ACTIVITIES_DONE_PERCENT" );
            lblHeader_FinishedAndCorrect.Text = LocalizationUtility.GetResourceString( "STR_SYNTHESIS_ACTIVITIES_CORRECT_PERCENT" );

            // levels
            _levels = _bpFreeMode.GetWorkedLevels( _userId, _disciplineId, _interfaceLanguage );
            // Level items are added in the order GetWorkedLevels returns them, so item index i
            // matches _levels[i].
            foreach (Level level in _levels)
            {
                ddlHeader_Levels.DropDownList.AddNewItem( 
                    new StyledDropDownListItem
                    {
                        Text = level.Name,
                        Value = level.Id.Value,
                    } );
            }

            // Attached on every call, first load or postback, so a submitted selection reaches the
            // handler.
            ddlHeader_Levels.SelectionSubmitted += ddlHeader_Levels_SelectionSubmitted;

            if (_levels.Count > 1)
            {
                // The "All levels" item is only offered when there are at least two levels, and it
                // is appended after them.
                ddlHeader_Levels.DropDownList.AddNewItem(
                    new StyledDropDownListItem
                    {
                        Text = LocalizationUtility.GetResourceString( "STR_ALL_LEVELS" ),
                        Value = ID_ALL_LEVELS,
                    } );

                // select the extra item "All levels" when first loading
                if (!IsPostBack)
                {
                    // The "All levels" item sits right after the real levels, so its index equals
                    // the level count; with 3 levels they take indices 0 to 2 and "All levels"
                    // takes 3.
                    ddlHeader_Levels.SelectedIndex = _levels.Count;
                    _levelId = ID_ALL_LEVELS;
                }

                lblHeader_Levels.Text = LocalizationUtility.GetResourceString( "STR_SYNTHESIS_LEVELS_WORKED" );
            }
            else if (_levels.Count == 1)
            {
                // select the only level when first loading
                if (!IsPostBack)
                {
                    ddlHeader_Levels.SelectedIndex = 0;
                    // OnPreRender later wraps this string back into a SelvivikId to load this
                    // single level.
                    _levelId = _levels[ 0 ].Id.ToString();
                }

                lblHeader_Levels.Text = LocalizationUtility.GetResourceString( "STR_SYNTHESIS_LEVEL_WORKED" );
            }
            else if (_levels.Count == 0)
            {
                // With no worked levels, no default is chosen, so _levelId stays unset and
                // OnPreRender renders no statistics; the drop-down and its button are disabled as
                // well.
                lblHeader_Levels.Text = LocalizationUtility.GetResourceString( "STR_SYNTHESIS_LEVEL_WORKED" );
                ddlHeader_Levels.DropDownList.IsEnabled = false;
                ddlHeader_Levels.Button.Disabled = true;
            }

            ddlHeader_Levels.ButtonText = LocalizationUtility.GetResourceString( "STR_SEARCH" );
        }

        #endregion

        #region Handlers
        protected void ddlHeader_Levels_SelectionSubmitted(object sender, SelectionEventArgs e)
        {
            if ((e == null) || Equals( e, EventArgs.Empty ))
            {
                ExceptionHandler.HandleException( new PresentationException( INVALID_EVENT_ARGUMENTS ) );
            }

            // Stored for OnPreRender, which runs after this handler and loads the data for this
            // value.
            _levelId = e.SelectedValue;
            // Re-selects the submitted index so the drop-down keeps showing the user's choice.
            ddlHeader_Levels.SelectedIndex = e.SelectedIndex;
        }

        /// <summary>
        /// Raises the <see cref="E:PreRender"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender( EventArgs e )
        {
            base.OnPreRender( e );

            // Unset on a postback that did not come from the level submit, and on every load when
            // there are no levels.
            if (string.IsNullOrEmpty( _levelId ))
            {
                return;
            }

            if (_levelId == ID_ALL_LEVELS)
            {
                LoadDataForAllLevels();
            }
            else
            {
                LoadDataForOneLevel( new SelvivikId( _levelId ) );
            }
        }

        /// <summary>
        /// Handles the ItemDataBound event of the statistics repeater. 
        /// </summary>
        protected void rptMain_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) ||
                (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // This is a local control looked up inside the repeater item template, not the
                // page-title field of the same name.
                var lblTitle = (Literal)e.Item.FindControl( "lblTitle" );
                var rptWorkShops = (Repeater)e.Item.FindControl( "rptWorkShops" );
                var synthesisOfWorkshopGroup = (SynthesisOfWorkshopGroup)e.Item.DataItem;

                lblTitle.Text = synthesisOfWorkshopGroup.Title;

                // The handler is attached to this item's nested repeater before DataBind, so each
                // workshop row is filled while this group is bound.
                rptWorkShops.ItemDataBound += rptWorkShops_ItemDataBound;
                rptWorkShops.DataSource = synthesisOfWorkshopGroup.SynthesisOfWorkshops;
                rptWorkShops.DataBind();
            }
        }

        /// <summary>
        /// Handles the ItemDataBound event of the workshop repeater. 
        /// </summary>        
        protected void rptWorkShops_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) ||
                (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                var lblWorkShopTitle = (Literal)e.Item.FindControl( "lblWorkShopTitle" );
                // Both charts are located by their generated ids; the first one shows the done
                // share and the second shows the correct share.
                var pieChartDone = (PieChartUserControl)e.Item.FindControl( "ctl00" );
                var pieChartCorrect = (PieChartUserControl)e.Item.FindControl( "ctl01" );
                var lblDone = (Literal)e.Item.FindControl( "lblDone" );
                var lblCorrect = (Literal)e.Item.FindControl( "lblCorrect" );
                var synthesisOfWorkshop = (SynthesisOfWorkshop)e.Item.DataItem;

                string title = synthesisOfWorkshop.Title;
                if (string.IsNullOrEmpty( title ))
                {
                    // A Literal writes its text without encoding, so the non-breaking space entity
                    // keeps an empty title cell from collapsing.
                    lblWorkShopTitle.Text = "&nbsp;";
                }
                else
                {
                    lblWorkShopTitle.Text = title;
                }

                // PercentDone.Value is a fraction, so it is scaled to 0 to 100 here; for example,
                // 0.25 becomes 25 and SetPieChartData then draws slices of 25 and 75.
                SetPieChartData( pieChartDone, synthesisOfWorkshop.PercentDone.Value*100 );
                SetPieChartDoneStyle( pieChartDone );

                SetPieChartData( pieChartCorrect, synthesisOfWorkshop.PercentCorrect.Value*100 );
                SetPieChartCorrectStyle( pieChartCorrect );

                // The label shows the data's own preformatted text, not the scaled number given to
                // the chart.
                lblDone.Text = synthesisOfWorkshop.PercentDone.Text;
                lblCorrect.Text = synthesisOfWorkshop.PercentCorrect.Text;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the data for all Levels.
        /// </summary>
        private void LoadDataForAllLevels()
        {
            // Both load paths run the same steps in the same order: fill missing styles, update
            // the header, then bind the repeater, so the item templates see the completed styles.
            SynthesisOfFreeMode synthesis = _bpFreeMode.GetSynthesis( _userId, _disciplineId, _translationLanguage );
            CheckPresentationStyles( synthesis );
            UpdateHeaderDisplay( synthesis );

            Collection<SynthesisOfWorkshopGroup> synthesisOfWorkshopGroups = synthesis.SynthesisOfWorkshopGroups;
            rptMain.DataSource = synthesisOfWorkshopGroups;
            rptMain.DataBind();
        }

        /// <summary>
        /// Loads the data for one level.
        /// </summary>
        private void LoadDataForOneLevel( SelvivikId levelId )
        {
            // This uses the same pipeline as LoadDataForAllLevels, but the data is limited to the
            // given level.
            SynthesisOfFreeMode synthesis =
                _bpFreeMode.GetSynthesisForLevel( _userId, _disciplineId, levelId, _translationLanguage );
            CheckPresentationStyles( synthesis );
            UpdateHeaderDisplay( synthesis );

            Collection<SynthesisOfWorkshopGroup> synthesisOfWorkshopGroups = synthesis.SynthesisOfWorkshopGroups;
            rptMain.DataSource = synthesisOfWorkshopGroups;
            rptMain.DataBind();
        }

        /// <summary>
        /// Checks the UI presentation styles of the workshop groups.
        /// </summary>
        /// <param name="data">The <see cref="Selvivik.TellMeMore.BusinessData.Navigation.Synthesis.SynthesisOfFreeMode"/> instance.</param>
        private void CheckPresentationStyles( SynthesisOfFreeMode data )
        {
            var synthesisOfWorkshopGroups = data.SynthesisOfWorkshopGroups;
            foreach (var synthesisOfWorkshopGroup in synthesisOfWorkshopGroups)
            {
                // A group without a presentation style takes the workshop type of its first
                // workshop. A group that has no workshops, or a null workshop list, keeps its
                // empty style. The returned data objects are changed in place.
                if (string.IsNullOrEmpty( synthesisOfWorkshopGroup.PresentationStyle ) &&
                    synthesisOfWorkshopGroup.SynthesisOfWorkshops != null &&
                    synthesisOfWorkshopGroup.SynthesisOfWorkshops.Count > 0)
                {
                    synthesisOfWorkshopGroup.PresentationStyle =
                        synthesisOfWorkshopGroup.SynthesisOfWorkshops[0].TypeOfWorkshop.ToString();
                }
            }
        }

        private void UpdateHeaderDisplay( SynthesisOfFreeMode data )
        {
            // Only the elapsed-time text comes from the data; the other header labels are fixed
            // resource strings set during initialization.
            lblHeader_TimePast_Content.Text = data.ElapsedTime.Text;
        }

        private string BuildTimePastString( int elapsedSeconds )
        {
            var timeSpan = TimeSpan.FromSeconds( elapsedSeconds );
            var result = new StringBuilder();
            result.AppendFormat( CultureInfo.CurrentCulture,
                                 LocalizationUtility.GetResourceString( "STR_TIME_HOURS" ),
                                 timeSpan.Hours, timeSpan.Minutes );

            return result.ToString();
        }

        /// <summary>
        /// Sets the pie chart's data.
        /// </summary>
        private void SetPieChartData( ISelvivikChart<PieChartDataItem> chart, double percentage )
        {
            // Values below zero or above 100 are reported as invalid; zero and exactly 100 are
            // accepted.
            if (percentage < -double.Epsilon || percentage > 100)
            {
                ExceptionHandler.HandleException( new PresentationException( INVALID_PERCENTAGE_VALUE ) );
            }

            // Two slices, the percentage and its complement, so the pie always totals 100; for
            // example, 40 gives slices of 40 and 60. The names are empty because the legend is
            // hidden.
            var dataSource = new Collection<PieChartDataItem>
                {
                    new PieChartDataItem
                    {
                        Name = string.Empty,
                        Value = percentage,
                    },
                    new PieChartDataItem
                    {
                        Name = string.Empty,
                        Value =  100 - percentage,
                    },
                };

            chart.SetChartData( dataSource, null );
        }

        #region pie chart Style

        /// <summary>
        /// Sets the pie chart common style.
        /// </summary>
        /// <param name="chart">The chart.</param>
        private void SetPieChartCommonStyle( PieChartUserControl chart )
        {
            // These settings are shared by both chart kinds. They are applied before the color
            // model, so each caller's colors are set last.
            chart.ChartControl.Width = 100;
            chart.ChartControl.Height = 100;
            chart.ChartControl.BackColor = Color.Transparent;

            chart.ChartControl.PieChart3D.PieThickness = 9;

            chart.ChartControl.Transform3D.XRotation = 40;
            chart.ChartControl.Transform3D.Perspective = 10;

            chart.ChartControl.Legend.Visible = false;

            // With a threshold of zero, a very small slice such as 1 percent is not merged into an
            // "Others" category and stays drawn on its own.
            chart.ChartControl.PieChart3D.OthersCategoryPercent = 0.00d;
        }

        /// <summary>
        /// Sets the pie chart done style.
        /// </summary>
        /// <param name="chart">The chart.</param>
        private void SetPieChartDoneStyle( PieChartUserControl chart )
        {
            SetPieChartCommonStyle( chart );

            // With two slices, the first slice (the done share) is drawn in the blue start color
            // and the remainder in the grey end color.
            chart.ChartControl.ColorModel.ModelStyle = ColorModels.CustomLinear;
            chart.ChartControl.ColorModel.ColorBegin = Color.FromArgb( 0x40, 0x8d, 0xdc );
            chart.ChartControl.ColorModel.ColorEnd = Color.FromArgb( 0xcc, 0xcc, 0xcc );
        }

        /// <summary>
        /// Sets the pie chart correct style.
        /// </summary>
        /// <param name="chart">The chart.</param>
        private void SetPieChartCorrectStyle( PieChartUserControl chart )
        {
            SetPieChartCommonStyle( chart );

            // This matches the done style except for its green start color, so the correct chart
            // differs from the done chart only in hue.
            chart.ChartControl.ColorModel.ModelStyle = ColorModels.CustomLinear;
            chart.ChartControl.ColorModel.ColorBegin = Color.FromArgb( 0x62, 0xd2, 0x5b );
            chart.ChartControl.ColorModel.ColorEnd = Color.FromArgb( 0xcc, 0xcc, 0xcc );
        }

        #endregion

        #endregion
    }
}
