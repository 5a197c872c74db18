/*
 * Shows a pupil's level-test history for the current discipline and saves new level-test scores
 * that the client posts back. InitControlProperties reads the user, discipline and languages and
 * links the launch button to the test launcher. OnLoad stores any score posted to this control.
 * OnPreRender then reads the results, keeps the level tests sorted oldest first and binds them to
 * the repeater, whose ItemDataBound handler fills each row. Because Load runs before PreRender, a
 * score saved on a postback already appears in the list of that same response. TestUrl and
 * ScoreUrl build absolute addresses of the test and result pages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;
using Strategy = Selvivik.Web.WebControls.SelvivikButtonStrategies.ServerClickStrategy;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	public partial class ProgressionTestsUserControl : UserControl
	{
		/// <summary>
		/// Each row's arrow is an empty table cell, and its CSS class (arrTop, arr or arrBot)
		/// decides how it looks.
		/// </summary>
		private const string ARROW_IMAGE_FORMAT_STRING = @"<td class=""{0}""></td>";
		private const string URL_FORMAT = "{0}://{1}:{2}{3}";

		private BpPupils _bpPupils;

		private SelvivikId _userId;

		private SelvivikId _disciplineId;

		private string _interfaceLanguage;
		private string _translationLanguage;

		/// <summary>
		/// Filled in OnPreRender and read by rptNotes_ItemDataBound during binding, which uses its
		/// Count to find the last row.
		/// </summary>
		private List<ProgressionTestsDataItem> _list;

		#region UserControl Overrides

		protected override void InitControlProperties()
		{
			base.InitControlProperties();

			_userId = new SelvivikId(UserContext.UserId);
			_disciplineId = new SelvivikId(UserSession.GetSession(SessionType.DisciplineId));
			_interfaceLanguage = CultureInfo.CurrentCulture.ToString();
			// The two languages come from different sources. The interface language is the
			// thread's current culture and goes to the test launcher. The translation language is
			// the user's interface culture and goes to the results query.
			_translationLanguage = UserContext.InterfaceCulture;
			
			lblTitle.Text = LocalizationUtility.GetResourceString("STR_PROGRESSION_TEST_SCREEN_TITLE");
			lblVerifyMyProgress.Text = LocalizationUtility.GetResourceString("STR_PROGRESSION_TEST_DESCRIPTION_TITLE_your_progress");
			lblProposal.Text = LocalizationUtility.GetResourceString("STR_PROGRESSION_TEST_DESCRIPTION_TEXT_your_level");
			btnLaunchTest.Text = LocalizationUtility.GetResourceString("STR_LAUNCH_PROGRESSION_TEST");
			btnLaunchTest.SetStrategy(new Strategy());

			testLauncher.RegisterProgressionTestButton(btnLaunchTest, _disciplineId, _interfaceLanguage);

			lblResults.Text = LocalizationUtility.GetResourceString("STR_TESTS_YOUR_RESULTS");
			lblComment.Text = LocalizationUtility.GetResourceString("STR_PT_TEST_RESULT_NUMBER_Explanation");

			_list = new List<ProgressionTestsDataItem>();
			_bpPupils = BpPupils.Instance;			
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			Selvivik.TellMeMore.BusinessData.Administration.Hosts.TestsSynthesis testsSynthesis = _bpPupils.GetLevelTestsResults(_userId, _disciplineId, _translationLanguage);

			// Only level tests are kept, and any other test type in LevelTests is dropped.
			foreach (var item in testsSynthesis.LevelTests) {
				if (item.TestType == TestType.LevelTest) {
					_list.Add(new ProgressionTestsDataItem {
						ActualScore = item.Score,
						FullScore = item.MaxScore,
						Date = item.Date
					});
				}
			}

			// Sorted by ascending date, so row 0 is the oldest test. List.Sort is not stable, so
			// tests with the same date may come out in any order.
			_list.Sort(new ProgressionTestsDataItemComparer());

			rptNotes.DataSource = _list;
			rptNotes.DataBind();
			lblNotes_Encouragement.Text = testsSynthesis.WordsOfEncouragement;
            if (String.IsNullOrEmpty(lblNotes_Encouragement.Text))
            {
                pnlEncouragement.Visible = false;
            }

			// With no level tests the score panel is hidden, though the repeater has already been
			// bound to the empty list.
			if (_list == null || _list.Count == 0) {
				panelScores.Visible = false;
				return;
			}else {
				panelScores.Visible = true;
			}
		}

		#endregion

		#region Presentation Logic

		protected void rptNotes_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Header) {
				System.Web.UI.WebControls.Label lblNote = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblNotes_HeaderTemplate_Note");
				lblNote.Text = LocalizationUtility.GetResourceString("STR_TESTS_SCORE");

				System.Web.UI.WebControls.Label lblDate = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblNotes_HeaderTemplate_Date");
				lblDate.Text = LocalizationUtility.GetResourceString("STR_TESTS_DATE");
			} else if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
					   e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem) {
				ProgressionTestsDataItem item = (ProgressionTestsDataItem)e.Item.DataItem;

				System.Web.UI.WebControls.Label note = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblNotes_ItemTemplate_Note");
				// Row 0, the oldest test, uses its own result format, and every later row shares
				// the general one. Scores show one decimal, so a score of 8 prints as 8.0 in an
				// English culture.
				if (e.Item.ItemIndex == 0) {
					note.Text = string.Format(LocalizationUtility.GetResourceString("STR_PT_TEST_RESULT_NUMBER"), item.ActualScore.ToString("N1", CultureInfo.CurrentCulture));
				} else if (e.Item.ItemIndex > 0) {
					note.Text = string.Format(LocalizationUtility.GetResourceString("STR_TEST_RESULT_NUMBER"), item.ActualScore.ToString("N1", CultureInfo.CurrentCulture));
				} else {
					throw new PresentationException();
				}

				System.Web.UI.WebControls.Label date = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblNotes_ItemTemplate_Date");
				date.Text = DateTimeStringGenerator.Generate(item.Date);

				System.Web.UI.WebControls.Literal imgArrow = (System.Web.UI.WebControls.Literal)e.Item.FindControl("literalNotes_ItemTemplate_ArrowImage");				
				// With three tests the arrows run arrTop, arr, arrBot. With a single test, index 0
				// is both first and last and takes arrTop, but the check below hides it.
				if (e.Item.ItemIndex == 0) {
					imgArrow.Text = string.Format(CultureInfo.CurrentCulture, ARROW_IMAGE_FORMAT_STRING, "arrTop");
				} else if (e.Item.ItemIndex > 0 && e.Item.ItemIndex < _list.Count - 1) {
					imgArrow.Text = string.Format(CultureInfo.CurrentCulture, ARROW_IMAGE_FORMAT_STRING, "arr");
				} else if (e.Item.ItemIndex == _list.Count - 1) {
					imgArrow.Text = string.Format(CultureInfo.CurrentCulture, ARROW_IMAGE_FORMAT_STRING, "arrBot");
				}

				// One row has no progression to point along, so its arrow is hidden.
				if (_list == null || _list.Count < 2) {
					imgArrow.Visible = false;
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SaveTestResult();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Saves a score only on a postback aimed at this control: the client must post
		/// __EVENTTARGET equal to this control's UniqueID and put the score in __EVENTARGUMENT. A
		/// missing or empty argument saves nothing.
		/// </summary>
		private void SaveTestResult()
		{
			if (!IsPostBack) {
				return;
			}

			string eventTarget = Request.Params["__EVENTTARGET"];
			if (eventTarget != UniqueID) {
				return;
			}

			string eventArgument = Request.Params["__EVENTARGUMENT"];
			if (string.IsNullOrEmpty(eventArgument)) {
				return;
			}

			try {
				const float maxScore = 10.0f;
				// Parsed with the invariant culture, so the client sends a dot decimal such as
				// 7.5. Text that is not a number throws FormatException, which the catch below
				// ignores.
				float testResult = float.Parse(eventArgument, System.Globalization.CultureInfo.InvariantCulture);
				// NaN and any score outside 0 to 10 are dropped without saving, and infinity also
				// fails the range check.
				if (float.IsNaN(testResult) || testResult < 0.0f || testResult > maxScore) {
					return;
				}

				// Every saved result is stored as a level test scored out of 10.
				BpPupils.Instance.AddTestResult(_userId, _disciplineId, testResult, maxScore, TestType.LevelTest);
			} catch (FormatException) {
			}
		}

		#endregion

		#region protected string TestUrl
		/// <summary>
		/// Gets the Test url.
		/// </summary>
		protected string TestUrl
		{
			get
			{
				return string.Format(System.Globalization.CultureInfo.InvariantCulture, URL_FORMAT, Request.Url.Scheme, Request.Url.Host, Request.Url.Port, Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(SpecificUrlType.ProgressionTest)));
			}
		}
		#endregion

		#region protected string ScoreUrl
		/// <summary>
		/// Gets the Score url.
		/// </summary>
		protected string ScoreUrl
		{
			get
			{
				return string.Format(System.Globalization.CultureInfo.InvariantCulture, URL_FORMAT, Request.Url.Scheme, Request.Url.Host, Request.Url.Port, Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(SpecificUrlType.ProgressionTestResult)));
			}
		}
		#endregion
	}
}

#region Additional Classes

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	
	public class ProgressionTestsDataItem
	{
		public float ActualScore { get; set; }
		public float FullScore { get; set; }
		public DateTime Date { get; set; }
	}

	/// <summary>
	/// Orders items by ascending Date. Both items must be non-null, since the Date of each is read
	/// directly.
	/// </summary>
	public class ProgressionTestsDataItemComparer : IComparer<ProgressionTestsDataItem>
	{
		public int Compare(ProgressionTestsDataItem x, ProgressionTestsDataItem y)
		{
			return x.Date.CompareTo(y.Date);
		}
	}

}

#endregion
