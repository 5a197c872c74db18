/*
 * Shows one lesson sequence: its title, a summary with progress, remaining time and a start
 * button, and a table with one row per cell giving activity type, done and correct percentages and
 * export options. OnInit rebuilds the sequence parameter from saved page data when the request
 * continues a lesson. OnLoad then calls LoadData on the first load, which picks that parameter or
 * the one passed to the control, refreshes its progress and fills the three parts. Rows and the
 * start button post back through RaisePostBackEvent, which starts the chosen sequence cell, or a
 * library or guided activity for a false cell, through the nearest ancestor implementing
 * IActivityControlLoader.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common ;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Security;

using AjaxControlToolkit;
using System.Resources;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// the sequence page to shown the information of the sequence 
    /// </summary>
    public class SequenceUserControl : Selvivik.TellMeMore.Web.Common.UserControl, IPostBackEventHandler, IDynamicalSiteMapItem
    {
        /// <summary>
        /// the prefixes of the object ids
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// the sequence page
            /// </summary>
            public const string LessonSequenceControlId = "su";
        }

        #region fields

        private const string CssResume = "review";
        private const string CssReview = "review";
        /// <summary>
        /// Event names sent as the first '|'-separated part of a postback argument and compared in
        /// RaisePostBackEvent.
        /// </summary>
        private const string CLICK_CELL_EVENT_NAME = "openCell";
        private const string CLICK_FALSE_LIBRARY_EVENT_NAME = "openFalseLibrary";
        private const string CLICK_FALSE_GUIDED_EVENT_NAME = "openFalseGuided";

        protected TooltipControl tootipControl;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected LessonSummaryControl lessonSummaryView;
        protected LessonOverviewPanel lessonOverview;


        /// <summary>
        /// the activity types of the false cells, by cell key
        /// </summary>
        private Dictionary<string, ActivityType> _falseCells
        {
            // Created on first read and stored through SetStateValue, so later reads return the
            // stored dictionary; RaisePostBackEvent looks up false-cell keys in it, and a key that
            // is not present makes the indexer throw KeyNotFoundException.
            get
            {
                Dictionary<string, ActivityType> falseCells = GetStateValue<Dictionary<string, ActivityType>>("_falseCells", null);
                if (falseCells == null)
                {
                    falseCells = new Dictionary<string, ActivityType>();
                    SetStateValue("_falseCells", falseCells);
                }
                return falseCells;
            }
        }

        #endregion fields



        #region Dynamic Navigation 
        /// <summary>
        /// the site map node key of the current sequence
        /// </summary>
        public SiteMapNodeKey SiteMapNodeKey
        {
            get
            {
                // Always the current sequence node, whatever sequence is shown.
                return SiteMapNodeKey.CurrentSequenceNodeKey;
            }
        }

        /// <summary>
        /// sequenece name
        /// </summary>
        public string SiteMapNodeTitle { get; set; }

        private string suggestedCellId = string.Empty;


        /// <summary>
        /// Filled only in OnInit when the query string holds CurrentHistoryPointKey; LoadData uses
        /// it instead of ObjectParameter under the same condition.
        /// </summary>
        public SequenceObjectParameter ContinueSequenceParameter { get; set; }

        #endregion Dynamic Navigation

        #region private

        /// <summary>
        /// fills the parameter with the progress and remaining time of the sequence
        /// </summary>
        private SequenceObjectParameter GetObjectParameter(SelvivikId userId, SequenceObjectParameter parameter)
        {
            // The same parameter object is updated and returned, so the caller's reference sees
            // the new progress and remaining time.
            LearningItemSynthesis summary = BpGuidedMode.Instance.GetSequenceSummary(userId, parameter.DisciplineId, parameter.SequenceId, UserContext.InterfaceCulture);
            parameter.SequencePercentDone = summary.Done;
            parameter.SequenceRemainingDuration = summary.RemainingTime.Value;
            return parameter;
        }

        /// <summary>
        /// Builds the whole view. The discipline default, the user's current level, the cells and
        /// the suggested starting cell are looked up first, then the overview, the summary and the
        /// title are filled in that order.
        /// </summary>
        private void LoadData()
        {
            string uiCulture = UserContext.InterfaceCulture;
            SelvivikId userId = new SelvivikId(UserContext.UserId);

            BasePage page = Page as BasePage;
            PublicActivityPageData parentPageData = PublicActivityPageData.Parse(page.PublicData);

            // When CurrentHistoryPointKey is in the query string, the parameter rebuilt in OnInit
            // is used; otherwise the one passed to the control.
            var parameter = this.Page.Request.QueryString["CurrentHistoryPointKey"] != null
                     ? this.ContinueSequenceParameter
                     : ObjectParameter as SequenceObjectParameter;

            // A missing or empty discipline falls back to the default one before the summary, the
            // level and the cells are looked up, since these lookups need it.
            if (parameter.DisciplineId == null || parameter.DisciplineId.Equals(SelvivikId.Empty))
            {
                parameter.DisciplineId = CommonUtility.DefaultDisciplineId;
            }

            // Either way its progress and remaining time are refreshed here.
            parameter = GetObjectParameter(userId, parameter);

            SiteMapNodeTitle = parameter.SequenceTitle;

            SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(userId, parameter.DisciplineId);

            // Keeps the level on the page's public data; RaisePostBackEvent reads UserLevel from
            // that data again when a cell is opened.
            parentPageData.UserLevel = levelId;

            Collection<Cell> cells = ActivityCatalogue.GetCells(userId, parameter.DisciplineId, levelId, parameter.SequenceId, uiCulture);
            // The suggested cell both marks one overview row and becomes the target of the
            // summary's start button.
            SelvivikId suggestCellId = ActivityCatalogue.GetSuggestedStartingCell(userId, parameter.DisciplineId, parameter.SequenceId);

            InitLessonOverViewPanel(userId, cells, suggestCellId, parameter);

            InitLessonSummaryView(parameter, suggestCellId.Value);

            InitControls(parameter);
        }

        /// <summary>
        /// Returns an empty string when the sequence has no image; otherwise the medium's type is
        /// set to Cell on the sequence's own medium object before its URL is built.
        /// </summary>
        private string GetSequenceImageUrl(Sequence sequence)
        {
            Medium medium = sequence.Image;
            string imageUrl = string.Empty;

            if (medium != null)
            {
                medium.MediumType = MediumType.Cell;
                imageUrl = MediumUtility.GetMediumUrlAddress(medium, "0");
            }

            return imageUrl;

        }

        private void InitLessonOverViewPanel(SelvivikId userId, Collection<Cell> cells, SelvivikId suggestCellId, SequenceObjectParameter parameter)
        {
            //#34720: Exportation
            Collection<SelvivikId> exportableAudioActivities = BpExportMediaGuidedMode.Instance.GetListOfExportableAudioActivitiesForSequence(parameter.SequenceId);
            Collection<SelvivikId> exportablePdaActivities = BpExportMediaGuidedMode.Instance.GetListOfExportablePdaActivitiesForSequence(parameter.SequenceId);

            // When the sequence has no exportable activity of a kind, that export menu item is
            // disabled; each row below then enables its own export only if its cell id is in the
            // matching list.
            if (exportableAudioActivities.Count == 0)
            {
                lessonOverview.ExportButton.MenuItems.Audio.Disable = true;
            }
            if (exportablePdaActivities.Count == 0)
            {
                lessonOverview.ExportButton.MenuItems.PDA.Disable = true;
            }


            lessonOverview.DisplayMode = GuidedModeType.Sequence;
            lessonOverview.Title = LocalizationUtility.GetResourceString("STR_ACTIVITIES_OF_THE_LESSON");
            lessonOverview.SetColumnTitle(new string[] {
                LocalizationUtility.GetResourceString("STR_EXERCISE"),
                LocalizationUtility.GetResourceString("STR_DONE"),
                LocalizationUtility.GetResourceString("STR_CORRECT") }
            );

            int cellIndex = 0;

            ActivityRow activityItem;

            // One row per cell, in the order GetCells returns them.
            foreach (Cell cell in cells)
            {
                activityItem = new ActivityRow();

                activityItem.Text = cell.ActivityType;
                activityItem.DonePercent = cell.PercentDone;
                activityItem.SuccessPercent = cell.PercentCorrect;
                activityItem.CountOfExercise = cell.NumberOfActivities;

                activityItem.IsSuggested = (cell.Id).Equals(suggestCellId);
                activityItem.IsSupported = cell.IsSupport;

                activityItem.ServerTrigger = this;
                // Each row posts back under the openCell event with 'sequenceId|cellId', e.g.
                // sequence 12 and cell 34 give '12|34', which RaisePostBackEvent splits into
                // args[1] and args[2].
                activityItem.ServerTriggerEventArgs = parameter.SequenceId.Value + "|" + cell.Id.Value;
                activityItem.ServerTriggerEventName = CLICK_CELL_EVENT_NAME;

                activityItem.AudioExportEnabled = exportableAudioActivities.Contains(cell.Id);
                activityItem.PDAExportEnabled = exportablePdaActivities.Contains(cell.Id);

                lessonOverview.AddItem(activityItem as LessonOverviewRow);

                cellIndex++;
            }
        }



        /// <summary>
        /// Builds the summary panel: a start button pointing at the given cell, the done
        /// percentage, the image URL filled in OnInit, and a remaining-time line.
        /// </summary>
        private void InitLessonSummaryView(SequenceObjectParameter parameter, string cellId)
        {
            SelvivikButton actionButton = new SelvivikButton();

            actionButton.SetText(LocalizationUtility.GetResourceString("STR_ACTIVITY_ACCESS_BUTTON"));
            // The button is shown inactive with the review class, yet it still carries the
            // openCell trigger with 'sequenceId|cellId', so a click opens the suggested cell just
            // as a row click would.
            actionButton.SetInactiveCssClass(CssReview);
            //css is the same
            actionButton.SetActive(false);
            actionButton.ServerTriggerEventArgs.Add(parameter.SequenceId.Value + "|" + cellId);
            actionButton.ServerTrigger = this;
            actionButton.ServerTriggerEventName = CLICK_CELL_EVENT_NAME;

            actionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            actionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_ACTIVITY_ACCESS_BUTTON_Title"));
            actionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_ACTIVITY_ACCESS_BUTTON_Text"));


            lessonSummaryView.DonePercent = parameter.SequencePercentDone;
            lessonSummaryView.SequenceTitleCss = "title";
            lessonSummaryView.ImageUrl = parameter.SequenceImageUrl;
            // A null SequencePercentDone falls back to the text of a new PercentView, so the
            // caption is built either way.
            lessonSummaryView.DonePercentAreaTitle = string.Format(LocalizationUtility.GetResourceString("STR_PERCENT_DONE_OF_THE_LESSON"),
                (parameter.SequencePercentDone ?? new PercentView()).Text);

            lessonSummaryView.AddChild(actionButton);

            lessonSummaryView.TimeAreaTitle = LocalizationUtility.GetResourceString("STR_REMAINING_TIME") + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

            // With hours, the hours resource gets the hour count and two-digit minutes (1 hour 5
            // minutes gives '1' and '05'). With no hours, under 5 minutes gives the few-minutes
            // text, and 5 or more gives the minutes text (12 gives '12'). With neither, the whole
            // title is cleared, label included.
            if (parameter.SequenceRemainingDuration.Hours > 0)
            {
                lessonSummaryView.TimeAreaTitle +=
                    string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_hours"),
                    parameter.SequenceRemainingDuration.Hours.ToString(),
                     string.Format(CultureInfo.CurrentUICulture, "{0:00}", parameter.SequenceRemainingDuration.Minutes));
            }
            else if (parameter.SequenceRemainingDuration.Minutes > 0)
            {
                if (parameter.SequenceRemainingDuration.Minutes < 5)
                {
                    lessonSummaryView.TimeAreaTitle += LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_few_minutes");
                }
                else
                {
                    lessonSummaryView.TimeAreaTitle +=
                        string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_minutes"),
                        string.Format(CultureInfo.CurrentUICulture, "{0:00}", parameter.SequenceRemainingDuration.Minutes));
                }
            }
            else
            {
                lessonSummaryView.TimeAreaTitle = string.Empty;
            }
        }

        private void InitControls(SequenceObjectParameter parameter)
        {
            lblTitle.Text = parameter.SequenceTitle;
            // Ties the export button to this sequence's id so exports cover the shown sequence.
            lessonOverview.ExportButton.ExportItemId = parameter.SequenceId.Value;
            lessonOverview.HeadCss = "title titleActivity";



        }


        #endregion private

        #region on

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Continuing a lesson: the sequence parameter comes from the page data saved under
            // "LessonSummaryData", and the image URL and title are filled from the dashboard entry
            // with the same sequence id, in this session (the URL carries no session id).
            if (Page.Request.QueryString["CurrentHistoryPointKey"] != null)
            {
                PublicPageData pubData = new PublicPageData(Page.Session.SessionID, Page.Request.QueryString["CurrentHistoryPointKey"]);
                ContinueSequenceParameter = pubData.GetData<DynamicControlLoaderParameter>("LessonSummaryData", null).Tag as SequenceObjectParameter;


                SelvivikId authenticationUserId = new SelvivikId(UserContext.UserId);
                // The level and the dashboard are looked up with the default discipline, not with
                // a discipline from the saved parameter.
                SelvivikId levelId = ActivityCatalogue.GetCurrentLevelId(authenticationUserId, CommonUtility.DefaultDisciplineId);
                Collection<Sequence> dashboardOfSequencesForLevel = BpGuidedMode.Instance.GetDashboardOfSequencesForLevel(authenticationUserId, CommonUtility.DefaultDisciplineId, levelId, UserContext.LearningCulture);

                foreach (Sequence sequence in dashboardOfSequencesForLevel)
                {
                    // Stops at the first dashboard entry with the same id; if none matches, the
                    // image URL and title stay as saved, and LoadData still sets the title from
                    // the parameter.
                    if (sequence.Id == ContinueSequenceParameter.SequenceId)
                    {
                        ContinueSequenceParameter.SequenceImageUrl = GetSequenceImageUrl(sequence);
                        this.SiteMapNodeTitle = sequence.Title;
                        return;
                    }
                }


            }
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // LoadData runs only on the first load; on postbacks OnInit still rebuilds
            // ContinueSequenceParameter but the view is not refilled here.
            if (IsFirstTimeLoaded)
            {
                LoadData();
            }
        }

        #endregion on


        #region IPostBackEventHandler Members

        public void RaisePostBackEvent(string eventArgument)
        {
            // The first part is the event name; the rest depends on the event: two ids for a cell
            // click, one false-cell key otherwise. The button sends each of its arguments URL-encoded
            // (the cell's "sequence|cell" pair as one), so the whole is decoded before it is split.
            var args = HttpUtility.UrlDecode(eventArgument).Split('|');
            if (args[0] == CLICK_CELL_EVENT_NAME)
            {
                // The level saved by LoadData on the first load is read back for StartSequence.
                BasePage basePage = Page as BasePage;
                var p = PublicActivityPageData.Parse(basePage.PublicData);
                SelvivikId levelId = p.UserLevel;
                // Walks up from this control through each ancestor that still has a parent; the
                // first one implementing IActivityControlLoader starts the sequence at the clicked
                // cell, with args[1] as the sequence id and args[2] as the cell id. If none is
                // found, the click does nothing.
                for (Control control = this; control.Parent != null; control = control.Parent)
                {
                    IActivityControlLoader instance = control as IActivityControlLoader;
                    if (instance != null)
                    {
                        NavigationContext navigationContext = ActivityCatalogue.StartSequence(new SelvivikId(UserContext.UserId), levelId, new SelvivikId(args[1]), new SelvivikId(args[2]));
                        instance.StartActivity(StartActivityParameterFactory.CreateParameter(navigationContext));
                        break;
                    }
                }
            }
            else if (args[0] == CLICK_FALSE_LIBRARY_EVENT_NAME)
            {
                for (Control control = this; control.Parent != null; control = control.Parent)
                {
                    IActivityControlLoader instance = control as IActivityControlLoader;
                    if (instance != null)
                    {
                        // A false cell opens a library navigation context with only its activity
                        // type set, looked up by the key in args[1]; the same ancestor search as
                        // for cells finds the loader.
                        NavigationContext navigationContext = new NavigationContextLibrary();

                        navigationContext.ActivityType = _falseCells[args[1]];

                        instance.StartActivity(StartActivityParameterFactory.CreateParameter(navigationContext));

                        break;
                    }
                }
            }
            else if (args[0] == CLICK_FALSE_GUIDED_EVENT_NAME)
            {
                for (Control control = this; control.Parent != null; control = control.Parent)
                {
                    IActivityControlLoader instance = control as IActivityControlLoader;
                    if (instance != null)
                    {
                        // Same as the library case, but with a guided navigation context.
                        NavigationContext navigationContext = new NavigationContextGuided();
                        navigationContext.ActivityType = _falseCells[args[1]];

                        instance.StartActivity(StartActivityParameterFactory.CreateParameter(navigationContext));

                        break;
                    }
                }
            }
        }

        #endregion
    }
}
