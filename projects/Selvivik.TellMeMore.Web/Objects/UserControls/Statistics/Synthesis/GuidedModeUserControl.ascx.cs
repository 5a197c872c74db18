/*
 * Builds a per-user statistics panel for guided mode. It shows a header with elapsed time and two
 * percentage pie charts, and a list of sequences, each with its own pair of charts.
 * InitControlProperties runs on every request: it reads user and session values, rebuilds the
 * level dropdown and wires the event handlers. The dropdown and pager handlers only record the
 * chosen level or page. OnPreRender then loads the data, either for all levels with paging or for
 * one level on a single page. GuildedModeListItem turns each sequence record into display strings
 * and 0–100 percentages for the list's data binding.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	public partial class GuidedModeUserControl : UserControl
	{
		private const string STATE_KEY_SELECTED_LEVEL = "{5817F734-7488-4c5e-ADAA-328959C50A1F}";
		private const string ID_ALL_LEVELS = "All Levels";
		private const string INVALID_PERCENTAGE_VALUE = @"Invalid percentage value.";
		private const string INVALID_EVENT_ARGUMENTS = @"Invalid event arguments";

		private BpGuidedMode _bpGuidedMode;

		private SelvivikId _userId;

		private SelvivikId _disciplineId;

		private string _interfaceLanguage;

		private string _translationLanguage;

		private string _learningLanguage;

		private Collection<Level> _levels;

		private string _levelId;

		#region UserControl Overrides

		/// <summary>
		/// Runs on every request, postbacks included. So the dropdown items and event subscriptions
		/// are rebuilt each time, while the default selections and pager setup are applied only on
		/// the first request.
		/// </summary>
		protected override void InitControlProperties()
		{
			base.InitControlProperties();

			_bpGuidedMode = BpGuidedMode.Instance;

			_userId = new SelvivikId(UserContext.UserId);
			_disciplineId = new SelvivikId(UserSession.GetSession(SessionType.DisciplineId));
			_interfaceLanguage = UserContext.InterfaceCulture;
			_translationLanguage = UserContext.InterfaceCulture;
			_learningLanguage = UserSession.GetSession(SessionType.LearningLanguage);

			string title = LocalizationUtility.GetResourceString("STR_GUIDED_MODE_SYNTHESIS_TITLE");
			// The localized title may hold a {0} placeholder, which is filled with the localized
			// guided-mode name; otherwise the title is shown as it is.
			if (title.Contains("{0}")) {
				lblTitle.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, title, LocalizationUtility.GetResourceString("STR_GUIDED_MODE"));
			} else {
				lblTitle.Text = title;
			}

			lblCurrentTime.Text = DateTimeStringGenerator.Generate();
			lblHeader_TimePast_Prefix.Text = LocalizationUtility.GetResourceString("STR_SPAN_TIME") + ":";

			// Pagers start at page 1 of 1 only on the first request, so a postback keeps whatever
			// page the pager already holds.
			if (!IsPostBack) {
				pgnTop.CurrentPage = 1;
				pgnTop.TotalPage = 1;
				SetPaginationStyle(pgnTop);
				pgnBottom.CurrentPage = 1;
				pgnBottom.TotalPage = 1;
				SetPaginationStyle(pgnBottom);
			}

			// Subscriptions are not persisted between requests, so they must be re-attached on
			// each request for the Navigated events to reach the handlers on postback.
			pgnTop.Navigated += paginationTop_Navigated;
			pgnBottom.Navigated += paginationBottom_Navigated;

			_levels = _bpGuidedMode.GetWorkedLevels(_userId, _disciplineId, _translationLanguage);
			foreach (Level level in _levels) {
				ddlHeader_Levels.DropDownList.AddNewItem(new StyledDropDownListItem() {
					Text = level.Name,
					Value = level.Id.ToString()
				});
			}
			lblHeader_Levels.Text = LocalizationUtility.GetResourceString("STR_SYNTHESIS_LEVEL_WORKED");
			// With several levels, an extra "All Levels" item is appended after the real levels.
			// Its index therefore equals the level count: with 3 levels the items sit at 0–2 and
			// "All Levels" at 3, which is the default selection.
			if (_levels.Count > 1) {
				ddlHeader_Levels.DropDownList.AddNewItem(new StyledDropDownListItem() {
					Text = LocalizationUtility.GetResourceString("STR_ALL_LEVELS"),
					Value = ID_ALL_LEVELS
				});

				if (!IsPostBack) {
					ddlHeader_Levels.SelectedIndex = _levels.Count;
					_levelId = ID_ALL_LEVELS;
				}
			} else if (_levels.Count == 1) {
				if (!IsPostBack) {
					ddlHeader_Levels.SelectedIndex = 0;
					_levelId = _levels[0].Id.Value;
				}
			} else if (_levels.Count == 0) {								
				ddlHeader_Levels.DropDownList.IsEnabled = false;
				ddlHeader_Levels.Button.Disabled = true;
			}

			ddlHeader_Levels.ButtonText = LocalizationUtility.GetResourceString("STR_SEARCH");
			ddlHeader_Levels.SelectionSubmitted += ddlHeader_Levels_SelectionSubmitted;

			SetPieChartDoneStyle(chartHeader_Done);
			SetPieChartCorrectStyle(chartHeader_Correct);
		}

		#endregion

		#region Presentation Logic

		/// <summary>
		/// Only records the submitted level and keeps the dropdown on that index; the data is
		/// loaded later in OnPreRender, which runs after postback event handlers.
		/// </summary>
		protected void ddlHeader_Levels_SelectionSubmitted(object sender, SelectionEventArgs e)
		{
			if (e == null || e == EventArgs.Empty) {
				ExceptionHandler.HandleException(new PresentationException(INVALID_EVENT_ARGUMENTS));
			}
			
			_levelId = e.SelectedValue;
			ddlHeader_Levels.SelectedIndex = e.SelectedIndex;
		}

		/// <summary>
		/// Fields are reset on every request. _levelId is therefore set only by the first-request
		/// defaults or by a submitted selection; otherwise the dropdown's current value is used.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			if (string.IsNullOrEmpty(_levelId) && !string.IsNullOrEmpty(ddlHeader_Levels.SelectedValue)) {
				_levelId = ddlHeader_Levels.SelectedValue;
			}

			if (string.IsNullOrEmpty(_levelId)) {
				chartHeader_Done.Visible = false;
				chartHeader_Correct.Visible = false;
				return;
			}

			// "All Levels" is a sentinel value, not a level id. Every other value is parsed as a
			// SelvivikId.
			if(_levelId == ID_ALL_LEVELS) {
				LoadDataForAllLevels();
			} else {
				LoadDataForOneLevel(new SelvivikId(_levelId));
			}
		}

		/// <summary>
		/// The two pagers mirror each other, so navigating with either one leaves both showing the
		/// same page. LoadDataForAllLevels reads the page from the top pager.
		/// </summary>
		protected void paginationTop_Navigated(object sender, PaginationEventArgs e)
		{
			pgnBottom.CurrentPage = e.TargetPageNumber;
		}

		protected void paginationBottom_Navigated(object sender, PaginationEventArgs e)
		{
			pgnTop.CurrentPage = e.TargetPageNumber;
		}

		/// <summary>
		/// Fills one list row from a GuildedModeListItem. Header and footer rows are skipped. The
		/// two charts are found by the IDs ctl00 (done) and ctl01 (correct), and their data and
		/// style are set for each row.
		/// </summary>
		protected void listMain_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
				e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem) {
				
				GuildedModeListItem item = e.Item.DataItem as GuildedModeListItem;

				// Common properties
				System.Web.UI.WebControls.Image icon = (System.Web.UI.WebControls.Image)e.Item.FindControl("imgListTemplate_Icon");
				icon.ImageUrl = item.Icon;

				System.Web.UI.WebControls.Label title = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblListTemplate_Title");
				title.Text = item.Title;

				System.Web.UI.WebControls.Literal timePrefix = (System.Web.UI.WebControls.Literal)e.Item.FindControl("lblListTemplate_Time_Prefix");
				timePrefix.Text = item.TimePrefix;

				System.Web.UI.WebControls.Label timeContent = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblListTemplate_Time_Content");
				timeContent.Text = item.TimeContent;

				PieChartUserControl chartDone = (PieChartUserControl)e.Item.FindControl("ctl00");
				SetPieChartData(chartDone, item.ActivityFinished);
				SetPieChartDoneStyle(chartDone);

				PieChartUserControl chartCorrect = (PieChartUserControl)e.Item.FindControl("ctl01");
				SetPieChartData(chartCorrect, item.FinishedAndCorrect);
				SetPieChartCorrectStyle(chartCorrect);
			}
		}

		/// <summary>
		/// Sets only the done and correct charts of a repeater item, using the same IDs and styling
		/// as the list rows.
		/// </summary>
		protected void rptMain_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
				e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem) {

				GuildedModeListItem item = e.Item.DataItem as GuildedModeListItem;

				{
					// Chart
					PieChartUserControl chart = (PieChartUserControl)e.Item.FindControl("ctl00");
					SetPieChartData(chart, item.ActivityFinished);
					SetPieChartDoneStyle(chart);
				}
				{
					PieChartUserControl chart = (PieChartUserControl)e.Item.FindControl("ctl01");
					SetPieChartData(chart, item.FinishedAndCorrect);
					SetPieChartCorrectStyle(chart);
				}
			}
		}

		#endregion

		#region Private methods

		private void SetPaginationStyle(Pagination pgn)
		{
			pgn.UseDefaultStyle = false;
			pgn.EnabledPreviousPageButtonCssClass = "enabledPrevPageBtn";
			pgn.DisabledPreviousPageButtonCssClass = "disabledPrevPageBtn";
			pgn.EnabledNextPageButtonCssClass = "enabledNextPageBtn";
			pgn.DisabledNextPageButtonCssClass = "disabledNextPageBtn";
			pgn.SeparatorCssClass = "saperator";
		}

		/// <summary>
		/// Paginated path: the overall synthesis gives the header values and the page count for
		/// both pagers, and the top pager's current page selects which sequences are fetched and
		/// bound.
		/// </summary>
		private void LoadDataForAllLevels()
		{
			SynthesisOfAllSequences data = _bpGuidedMode.GetSynthesisOfAllSequences(_userId, _disciplineId, _interfaceLanguage);
			UpdateHeaderDisplay(data);
			
			int pageCount = data.PageCount;
			pgnTop.TotalPage = pageCount;
			pgnBottom.TotalPage = pageCount;

			int currentPage = pgnTop.CurrentPage;
			Collection<SynthesisOfSequence> list = _bpGuidedMode.GetPaginatedSyntheticViewOfWorkOnSequences(
				_userId,
				_disciplineId,
				currentPage,
				_interfaceLanguage);

			Collection<GuildedModeListItem> dataSource = new Collection<GuildedModeListItem>();

			foreach (SynthesisOfSequence item in list) {
				dataSource.Add(new GuildedModeListItem(Page, item));
			}

			listMain.DataSource = dataSource;
			listMain.DataBind();
		}

		/// <summary>
		/// Single-level path: all sequences of the level are fetched at once, so both pagers are
		/// reset to page 1 of 1.
		/// </summary>
		private void LoadDataForOneLevel(SelvivikId levelId)
		{
			SynthesisOfAllSequences dataOfLevel = _bpGuidedMode.GetSynthesisOfAllSequencesForLevel(
				_userId,
				_disciplineId,
				levelId,
				_interfaceLanguage);

			UpdateHeaderDisplay(dataOfLevel);

			pgnTop.TotalPage = 1;
			pgnBottom.TotalPage = 1;
			pgnTop.CurrentPage = 1;
			pgnBottom.CurrentPage = 1;

			Collection<SynthesisOfSequence> list = _bpGuidedMode.GetSyntheticViewOfWorkOnSequencesForLevel(
				_userId,
				_disciplineId,
				levelId,
				_interfaceLanguage);

			Collection<GuildedModeListItem> dataSource = new Collection<GuildedModeListItem>();

			foreach (SynthesisOfSequence item in list) {
				dataSource.Add(new GuildedModeListItem(Page, item));
			}

			listMain.DataSource = dataSource;
			listMain.DataBind();
		}

		#region Chart Methods

		private void UpdateHeaderDisplay(SynthesisOfAllSequences data)
		{
			// PercentDone and PercentCorrect values are fractions, so they are scaled by 100 for
			// the charts, while their Text is shown as it is in the labels.
			lblHeader_TimePast_Content.Text = data.ElapsedTime.Text;
			lblHeader_ActivitiesFinished.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, @"{0} ({1})", LocalizationUtility.GetResourceString("STR_SYNTHESIS_ACTIVITIES_DONE_PERCENT"), data.PercentDone.Text);
			lblHeader_FinishedAndCorrect.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, @"{0} ({1})", LocalizationUtility.GetResourceString("STR_SYNTHESIS_ACTIVITIES_CORRECT_PERCENT"), data.PercentCorrect.Text);

			SetPieChartData(chartHeader_Done, data.PercentDone.Value * 100);
			SetPieChartData(chartHeader_Correct, data.PercentCorrect.Value * 100);
		}

		/// <summary>
		/// Draws a two-slice pie whose slices add up to 100. For example, 42 gives slices of 42 and
		/// 58. Values outside 0–100 are passed to ExceptionHandler, with a tolerance of
		/// double.Epsilon below zero.
		/// </summary>
		private void SetPieChartData(ISelvivikChart<PieChartDataItem> chart, double percentage)
		{
			if (percentage < -double.Epsilon || percentage > 100.0) {
				ExceptionHandler.HandleException(new PresentationException(INVALID_PERCENTAGE_VALUE));
			}

			Collection<PieChartDataItem> dataSource = new Collection<PieChartDataItem>();
			dataSource.Add(new PieChartDataItem {
				Name = string.Empty,
				Value = percentage
			});
			dataSource.Add(new PieChartDataItem {
				Name = string.Empty,
				Value = 100.0 - percentage
			});

			chart.SetChartData(dataSource, null);
		}

		/// <summary>
		/// Shared 80×80 transparent 3D pie setup with no legend. Both the done and correct styles
		/// apply it first and then set only their color model.
		/// </summary>
		private void SetPieChartCommonStyle(PieChartUserControl chart)
		{
			chart.ChartControl.Width = 80;
			chart.ChartControl.Height = 80;
			chart.ChartControl.BackColor = Color.Transparent;
			chart.ChartControl.PieChart3D.PieThickness = 9;
			chart.ChartControl.Transform3D.XRotation = 40f;
			chart.ChartControl.Transform3D.Perspective = 10f;
			chart.ChartControl.Legend.Visible = false;
			// Default value for ultrachart, otherwise others picto will appear.
			chart.ChartControl.PieChart3D.OthersCategoryPercent = 0.0;
		}

		private void SetPieChartDoneStyle(PieChartUserControl chart)
		{
			SetPieChartCommonStyle(chart);
			// The done and correct charts share ColorEnd and the CustomLinear model, and differ
			// only in ColorBegin.
			chart.ChartControl.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
			chart.ChartControl.ColorModel.ColorBegin = Color.FromArgb(64, 141, 220);
			chart.ChartControl.ColorModel.ColorEnd = Color.FromArgb(204, 204, 204);
		}

		private void SetPieChartCorrectStyle(PieChartUserControl chart)
		{
			SetPieChartCommonStyle(chart);
			chart.ChartControl.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
			chart.ChartControl.ColorModel.ColorBegin = Color.FromArgb(98, 210, 91);
			chart.ChartControl.ColorModel.ColorEnd = Color.FromArgb(204, 204, 204);
		}

		#endregion // Chart Methods

		#endregion // Private methods

	}// Class GuidedModeUserControl
}

#region Additional Classes

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	/// <summary>
	/// Display model for one sequence row. Import fills every property from a SynthesisOfSequence.
	/// The page argument is used only to resolve the default icon path.
	/// </summary>
	public class GuildedModeListItem {

		private const string DEFAULT_ICON = "~/App_Themes/Default/Learning/Synthesis/Images/GuidedMode_03.png";

		public GuildedModeListItem(
			System.Web.UI.Control page,
			Selvivik.TellMeMore.BusinessData.Navigation.Synthesis.SynthesisOfSequence item) {
			
			Import(page, item);
		}

		public void Import(
		System.Web.UI.Control page,
		Selvivik.TellMeMore.BusinessData.Navigation.Synthesis.SynthesisOfSequence item) {

			Title = item.Title;

			TimePrefix = LocalizationUtility.GetResourceString("STR_SPAN_TIME") + ":";

			System.TimeSpan time = item.ElapsedTime.Value;
			// Only the Hours and Minutes parts of the span are used. For 0h42m the minutes format
			// gets 42; for 1h05m the hours format gets 1 and "05", since the minutes are padded to
			// two digits.
			if (time.Hours == 0) {
				TimeContent = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TIME_MINUTS"), time.Minutes);
			} else {
				TimeContent = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TIME_HOURS"), time.Hours, time.Minutes.ToString("D2"));
			}

			// When the sequence has no thumbnail reference, the row falls back to the theme's
			// default image, resolved against the page.
			if (item.Thumbnail == null || item.Thumbnail.Reference == null) {
				Icon = page.ResolveUrl(DEFAULT_ICON);
			} else {
				Icon = Selvivik.TellMeMore.Web.Common.MediumUtility.GetMediumUrlAddress(item.Thumbnail);
			}

			// The percentages are stored as 0–100 so they can be passed straight to
			// SetPieChartData when the row is bound.
			ActivityFinished = item.PercentDone.Value * 100.0;
			FinishedAndCorrect = item.PercentCorrect.Value * 100.0;
		}

		public string Icon { get; set; }
		public string Title { get; set; }
		public string TimePrefix { get; set; }
		public string TimeContent { get; set; }
		public double ActivityFinished { get; set; }
		public double FinishedAndCorrect { get; set; }

	}
}

#endregion
