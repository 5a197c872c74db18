/*
 * Builds the user's weekly synthesis of accessed notions, split into an explanations part and a
 * themes part, each with its own pager and panel. The initialisation step resolves the user,
 * discipline and language, sets the static labels and gives each of the four groups an empty list.
 * On the first request it also puts both pagers on page 1. At pre-render, LoadData fetches the
 * per-type synthesis and the current page of notions into the four ItemGroupData fields. The two
 * Load…ItemGroups methods then rebuild the panels from those fields, so they must run after
 * LoadData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    public partial class ExplanationsAndThemesUserControl : Common.UserControl
    {

        #region Fields

        private Selvivik.TellMeMore.BusinessProcesses.NavigationModes.BpSynthesis _bpSynthesis;
        private SelvivikId _userId;
        private SelvivikId _disciplineId;
        private string _interfaceLanguage;
        private string _translationLanguage;
        /// <summary>
        /// The four groups hold this week's and earlier items for explanations and themes, and live
        /// for one request only. InitControlProperties recreates them, LoadData fills them and the
        /// panel builders read them.
        /// </summary>
        private ItemGroupData _explanationsThisWeek;
        private ItemGroupData _explanationsBefore;
        private ItemGroupData _themesThisWeek;
        private ItemGroupData _themesBefore;
        /// <summary>
        /// Day, full month name and four-digit year, rendered with the current culture, for example
        /// "05 March 2024".
        /// </summary>
        private const string DATE_FORMAT_STRING = "dd MMMM yyyy";

        #endregion Fields

        /// <summary>
        /// Runs before OnLoad and OnPreRender, which is why every field that LoadData uses is set
        /// here.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            _bpSynthesis = Selvivik.TellMeMore.BusinessProcesses.NavigationModes.BpSynthesis.Instance;
            _userId = new SelvivikId(UserContext.UserId);
            _disciplineId = new SelvivikId(UserSession.GetSession(SessionType.Discipline));
            _interfaceLanguage = UserContext.InterfaceCulture;
            _translationLanguage = UserContext.InterfaceCulture;

            lblTitle.Text = LocalizationUtility.GetResourceString("STR_WORKED_NOTIONS_SYNTHESIS_TITLE");
            lblCurrentTime.Text = DateTimeStringGenerator.Generate();

            lblExplanations_Title.Text = LocalizationUtility.GetResourceString("STR_WORKED_NOTIONS_SYNTHESIS_EXPLANATIONS_PART_TITLE");
            lblThemes_Title.Text = LocalizationUtility.GetResourceString("STR_WORKED_NOTIONS_SYNTHESIS_TOPICS_PART_TITLE");

            // Each group starts with an empty list so LoadData can call Add directly, and the
            // panel builders can read Count even when no synthesis of that type exists.
            _explanationsThisWeek = new ItemGroupData();
            _explanationsThisWeek.Items = new List<string>();

            _explanationsBefore = new ItemGroupData();
            _explanationsBefore.Items = new List<string>();

            _themesThisWeek = new ItemGroupData();
            _themesThisWeek.Items = new List<string>();

            _themesBefore = new ItemGroupData();
            _themesBefore.Items = new List<string>();

            // The pages are reset to 1 only on the first request. On postbacks the pagers keep
            // whatever page they hold, so paging through a section is not undone.
            if (!IsPostBack)
            {
                pgnExplanations.CurrentPage = 1;
                pgnExplanations.UseDefaultStyle = true;

                pgnThemes.CurrentPage = 1;
                pgnThemes.UseDefaultStyle = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Data is loaded at pre-render rather than at load, so a page change made by a pager event
        /// on this postback is already in CurrentPage when the notions are fetched.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            LoadData();
            LoadExplanationsItemGroups();
            LoadThemesItemGroups();
        }

        #region Private methods

        /// <summary>
        /// Loads synthesis of access notions for current user.
        /// </summary>
        private void LoadData()
        {
            // One call returns the synthesis entries for every notion type. The loop below keeps
            // one per type, and if a type appears more than once the last entry wins.
            Collection<SynthesisOfAccessedNotion> synthesisOfAccessNotions =
                _bpSynthesis.GetSynthesisOfAccessNotions(_userId, _disciplineId, _interfaceLanguage);

            SynthesisOfAccessedNotion explanationsSynthesis = null;
            SynthesisOfAccessedNotion themesSynthesis = null;

            foreach (SynthesisOfAccessedNotion synthesis in synthesisOfAccessNotions)
            {
                if (synthesis.TypeOfNotion == NotionType.Explanation)
                {
                    explanationsSynthesis = synthesis;
                }
                else if (synthesis.TypeOfNotion == NotionType.Thematic)
                {
                    themesSynthesis = synthesis;
                }
            }

            // With no synthesis for a type, the pager falls back to a single page. That group's
            // descriptions then stay null and its lists stay empty.
            if (explanationsSynthesis != null)
            {
                pgnExplanations.TotalPage = explanationsSynthesis.PageCount;
            }
            else
            {
                pgnExplanations.TotalPage = 1;
            }

            if (themesSynthesis != null)
            {
                pgnThemes.TotalPage = themesSynthesis.PageCount;
            }
            else
            {
                pgnThemes.TotalPage = 1;
            }

            // Titles are set even when no explanations synthesis exists, so both group headers
            // always have text.
            _explanationsThisWeek.Title = LocalizationUtility.GetResourceString("STR_SYNTHESIS_THIS_WEEK");
            _explanationsBefore.Title = LocalizationUtility.GetResourceString("STR_SYNTHESIS_BEFORE");
            // Only when a synthesis exists are its dates used for the descriptions and as the
            // split point, and only then is the current page of notions fetched.
            if (null != explanationsSynthesis)
            {
                _explanationsThisWeek.Description = string.Format(CultureInfo.CurrentCulture,
                    LocalizationUtility.GetResourceString("STR_SYNTHESIS_THIS_WEEK_date"),
                    explanationsSynthesis.PreviousWeekDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture),
                    explanationsSynthesis.CurrentDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture));

                _explanationsBefore.Description = string.Format(CultureInfo.CurrentCulture,
                    LocalizationUtility.GetResourceString("STR_SYNTHESIS_BEFORE_Date"),
                    explanationsSynthesis.PreviousWeekDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture));

                Collection<AccessedNotion> explanations = _bpSynthesis.GetPaginatedAccessedNotions(_userId, _disciplineId,
                    NotionType.Explanation, pgnExplanations.CurrentPage, _interfaceLanguage);

                foreach (AccessedNotion accessedNotion in explanations)
                {
                    if (!string.IsNullOrEmpty(accessedNotion.Text))
                    {
                        // A notion goes into this week only if it was last accessed strictly after
                        // PreviousWeekDate. With PreviousWeekDate at 1 March 00:00, an access on 1
                        // March 09:00 counts as this week, while one at exactly 1 March 00:00 goes
                        // to the earlier group. Notions with empty text are skipped.
                        if (accessedNotion.LastAccessedDateTime.CompareTo(explanationsSynthesis.PreviousWeekDate) > 0)
                        {
                            _explanationsThisWeek.Items.Add(accessedNotion.Text);
                        }
                        else
                        {
                            _explanationsBefore.Items.Add(accessedNotion.Text);
                        }
                    }
                }
            }

            _themesThisWeek.Title = LocalizationUtility.GetResourceString("STR_SYNTHESIS_THIS_WEEK");
            _themesBefore.Title = LocalizationUtility.GetResourceString("STR_SYNTHESIS_BEFORE");
            // Same split as for explanations, using the themes synthesis dates and the themes
            // pager's current page.
            if (null != themesSynthesis)
            {
                _themesThisWeek.Description = string.Format(CultureInfo.CurrentCulture,
                    LocalizationUtility.GetResourceString("STR_SYNTHESIS_THIS_WEEK_date"),
                    themesSynthesis.PreviousWeekDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture),
                    themesSynthesis.CurrentDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture));

                _themesBefore.Description = string.Format(CultureInfo.CurrentCulture,
                    LocalizationUtility.GetResourceString("STR_SYNTHESIS_BEFORE_Date"),
                    themesSynthesis.PreviousWeekDate.ToString(DATE_FORMAT_STRING, CultureInfo.CurrentCulture));

                Collection<AccessedNotion> themes = _bpSynthesis.GetPaginatedAccessedNotions(_userId, _disciplineId,
                    NotionType.Thematic, pgnThemes.CurrentPage, _interfaceLanguage);

                foreach (AccessedNotion accessedNotion in themes)
                {
                    if (!string.IsNullOrEmpty(accessedNotion.Text))
                    {
                        if (accessedNotion.LastAccessedDateTime.CompareTo(themesSynthesis.PreviousWeekDate) > 0)
                        {
                            _themesThisWeek.Items.Add(accessedNotion.Text);
                        }
                        else
                        {
                            _themesBefore.Items.Add(accessedNotion.Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the panel first, so it never shows controls left over from an earlier build. It
        /// then adds the this-week group, a spacer and the earlier group.
        /// </summary>
        private void LoadExplanationsItemGroups()
        {
            pnlExplanations.Controls.Clear();

            WebControls.Synthesis.ExplanationsAndThemes.ItemGroup itemThisWeek
                = new WebControls.Synthesis.ExplanationsAndThemes.ItemGroup();
            itemThisWeek.Title = _explanationsThisWeek.Title;
            itemThisWeek.Description = _explanationsThisWeek.Description;
            itemThisWeek.Items = _explanationsThisWeek.Items;
            // The this-week header appears only on page 1, so later pages list their items without
            // repeating the week heading.
            itemThisWeek.ShowHeader = pgnExplanations.CurrentPage == 1 ? true : false;
            pnlExplanations.Controls.Add(itemThisWeek);
            pnlExplanations.Controls.Add(new System.Web.UI.WebControls.Literal() { Text = "<br/><br/>" });

            WebControls.Synthesis.ExplanationsAndThemes.ItemGroup itemBefore
                = new WebControls.Synthesis.ExplanationsAndThemes.ItemGroup();
            itemBefore.Title = _explanationsBefore.Title;
            itemBefore.Description = _explanationsBefore.Description;
            itemBefore.Items = _explanationsBefore.Items;
            // The earlier group shows its header only when the current page put at least one item
            // into it.
            itemBefore.ShowHeader = _explanationsBefore.Items.Count > 0 ? true : false;
            pnlExplanations.Controls.Add(itemBefore);
        }

        /// <summary>
        /// Mirrors LoadExplanationsItemGroups for the themes panel and pager.
        /// </summary>
        private void LoadThemesItemGroups()
        {
            pnlThemes.Controls.Clear();

            WebControls.Synthesis.ExplanationsAndThemes.ItemGroup itemThisWeek
                = new WebControls.Synthesis.ExplanationsAndThemes.ItemGroup();
            itemThisWeek.Title = _themesThisWeek.Title;
            itemThisWeek.Description = _themesThisWeek.Description;
            itemThisWeek.Items = _themesThisWeek.Items;
            itemThisWeek.ShowHeader = pgnThemes.CurrentPage == 1 ? true : false;
            pnlThemes.Controls.Add(itemThisWeek);
            pnlThemes.Controls.Add(new System.Web.UI.WebControls.Literal() { Text = "<br/><br/>" });

            WebControls.Synthesis.ExplanationsAndThemes.ItemGroup itemBefore
                = new WebControls.Synthesis.ExplanationsAndThemes.ItemGroup();
            itemBefore.Title = _themesBefore.Title;
            itemBefore.Description = _themesBefore.Description;
            itemBefore.Items = _themesBefore.Items;
            itemBefore.ShowHeader = _themesBefore.Items.Count > 0 ? true : false;
            pnlThemes.Controls.Add(itemBefore);
        }

        #endregion Private methods
    }
}
