namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Web;
    using System.Collections.ObjectModel;
    using System.Web.UI;
    using System.Globalization;
    using System.Web.UI.HtmlControls;
    using Selvivik.Web;
    using Selvivik.Types;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.BusinessProcesses;
    using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
    using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
    using Selvivik.TellMeMore.Web.SystemManagement;

    /// <summary>
    /// The user control of learning path 
    /// </summary>
    public class LearningPathUserControl : Selvivik.TellMeMore.Web.Common.UserControl, IPostBackEventHandler, IDynamicalSiteMapItem
    {
        private const string CssResume = "review";

        private const string CLICK_SEQUENCE_EVENT_NAME = "openSequence";

        private int indexOfSupportedSequence;

        /// <summary>
        /// The tooltip control.
        /// </summary>
        protected TooltipControl tootipControl;

        /// <summary>
        /// The user level label.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblUserLevel;

        /// <summary>
        /// The lesson summary view.
        /// </summary>
        protected LessonSummaryControl lessonSummaryView;

        /// <summary>
        /// The lesson overview panel.
        /// </summary>
        protected LessonOverviewPanel lessonOverview;

        #region Public Properties

        /// <summary>
        /// The class of object Id prefix for creating instrumentation Id 
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// Prefix for the instrumentation Ids of lesson sequence controls.
            /// </summary>
            public const string LessonSequenceControlId = "lp" ;               
        }

        /// <summary>
        /// SequenceParameterList.
        /// </summary>
        public Collection<SequenceObjectParameter> SequenceObjectParameters
        {
            get
            {               
                // The list is kept in control state, so postback handlers can resolve a row index
                // without reloading the catalogue.
                Collection<SequenceObjectParameter> sequenceObjectParameters = this.GetStateValue<Collection<SequenceObjectParameter>>("SequenceObjectParameters", null);
                
                if (null == sequenceObjectParameters)
                {
                    sequenceObjectParameters = new Collection<SequenceObjectParameter>();
                    this.SetStateValue("SequenceObjectParameters", sequenceObjectParameters);
                }

                return sequenceObjectParameters;
            }
        }
        
        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Loads the data of learning path user control from the activity catalogue.
        /// And loads the data into the respective embedded user controls.
        /// </summary>
        private void LoadData()
        {
            //Call the process to get the suggested sequence
            SelvivikId pupilId = new SelvivikId(UserContext.UserId);
            string currentInterfaceCulture = UserContext.InterfaceCulture;
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;

            //Get the current level of pupil and set it to the state property of base page.
            SelvivikId currentLevel = ActivityCatalogue.GetCurrentLevelId(pupilId, disciplineId);

            BasePage basePage = this.Page as BasePage;

            if (null != basePage)
            {
                // The current level is also stored in the page's public data, for use beyond this
                // control; that step is skipped when the page is not a BasePage.
                PublicActivityPageData.Parse(basePage.PublicData).UserLevel = currentLevel;
            }            
            
            //Set the sequence object parameter and init the world map.
            this.SequenceObjectParameters.Clear();

            // Everything else in this method indexes into this list, so an empty list throws when
            // the suggested sequence is read.
            Collection<Sequence> sequenceList = ActivityCatalogue.GetSequences(pupilId, disciplineId, currentLevel, currentInterfaceCulture);
                        
            SelvivikId suggestedSequenceId = ActivityCatalogue.GetSuggestedSequenceId(pupilId, disciplineId);

            this.InitLessonOverViewPanel(sequenceList, disciplineId, suggestedSequenceId);
            // indexOfSupportedSequence is set only by InitLessonOverViewPanel, so it has to run
            // first; if nothing matches the suggested Id, the index stays 0.
            this.InitLessonSummaryView(sequenceList[this.indexOfSupportedSequence]);

            this.LoadUserLevel();
        }
        
        /// <summary>
        /// Inits the lesson over view panel by passing the suggested sequence data.
        /// </summary>
        /// <param name="sequenceList">The sequence list.</param>
        /// <param name="disciplineId">The discipline Id.</param>
        /// <param name="suggestedSqId">The suggested sequence Id.</param>
        private void InitLessonOverViewPanel(Collection<Sequence> sequenceList, SelvivikId disciplineId, SelvivikId suggestedSqId)
        {
            // Title and headers of LessonOverViewPanel.
            this.lessonOverview.DisplayMode = GuidedModeType.LearningPath;
            this.lessonOverview.Title = LocalizationUtility.GetResourceString("STR_LESSONS_LIST_VIEW_title");
            this.lessonOverview.SetColumnTitle(new string[] {
                LocalizationUtility.GetResourceString("STR_LESSONS_LIST"),
                LocalizationUtility.GetResourceString("STR_REMAINING_TIME"),
                LocalizationUtility.GetResourceString("STR_DONE"),
                LocalizationUtility.GetResourceString("STR_CORRECT") });

            this.lessonOverview.HeadCss = "title";

            //If there doesn't have suitable sequence currently , the first one is default suggested
            if (suggestedSqId.Value.Length == 0)
            {
                // With no suggestion, the first sequence is used; this throws on an empty list.
                suggestedSqId = sequenceList[0].Id;
            }

            foreach (Sequence sq in sequenceList)
            {
                // Sets the LessonOverView panel controls.
                SequenceRow sequenceRow = new SequenceRow();
                sequenceRow.Text = sq.Title;
                sequenceRow.DonePercent = sq.PercentDone;
                sequenceRow.SuccessPercent = sq.PercentCorrect;
                sequenceRow.Duration = sq.EstimatedRemainingDuration.Text;
                sequenceRow.IsSuggested = false;
                sequenceRow.ServerTrigger = this;
                // The row's postback argument is its position in SequenceObjectParameters, read
                // before the Add below, so row n maps to parameter n (for example, the third row
                // sends "2").
                sequenceRow.ServerTriggerEventArgs = this.SequenceObjectParameters.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
                sequenceRow.ServerTriggerEventName = CLICK_SEQUENCE_EVENT_NAME;

                if (sq.Id.Equals(suggestedSqId))
                {
                    // The count is taken before this sequence's parameter is added, so it equals
                    // this sequence's index in the list.
                    this.indexOfSupportedSequence = this.SequenceObjectParameters.Count;
                    sequenceRow.IsSuggested = true;
                }
                this.lessonOverview.AddItem(sequenceRow);

                SequenceObjectParameter sequenceObjectParameter = new SequenceObjectParameter(); 
                sequenceObjectParameter.SequenceId = sq.Id;
                sequenceObjectParameter.SequenceTitle = sq.Title;
                sequenceObjectParameter.LearningPathId = sq.LearningPathId;
                sequenceObjectParameter.SequencePercentDone = sq.PercentDone;
                sequenceObjectParameter.SequenceRemainingDuration = sq.EstimatedRemainingDuration.Value;
                sequenceObjectParameter.SequenceImageUrl = this.GetSequenceImageUrl(sq);
                sequenceObjectParameter.DisciplineId = disciplineId;

                this.SequenceObjectParameters.Add(sequenceObjectParameter);                
            }
        }

        /// <summary>
        /// Inits the lesson summary view summary passing the parameters(sequence title, percent
        /// of sequence done and remaining time)
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        private void InitLessonSummaryView(Sequence sequence)
        {
            // Add the lesson title and start button to the lesson summary view
            System.Web.UI.WebControls.Label lblLessonTitle = new System.Web.UI.WebControls.Label();
            lblLessonTitle.Text = sequence.Title;
            
            SelvivikButton beginButton = new SelvivikButton();
            beginButton.SetText(LocalizationUtility.GetResourceString("STR_ACCESS_LESSON_DETAILS_BUTTON"));
            beginButton.SetInactiveCssClass(LearningPathUserControl.CssResume);
            // The button starts inactive and posts back the suggested row index with the same
            // event name as the rows, so RaisePostBackEvent handles both the same way.
            beginButton.SetActive(false);           
            beginButton.ServerTriggerEventArgs.Add(this.indexOfSupportedSequence.ToString());
            beginButton.ServerTrigger = this;
            beginButton.ServerTriggerEventName = CLICK_SEQUENCE_EVENT_NAME;
            
            //Lesson summary view
            this.lessonSummaryView.Title = LocalizationUtility.GetResourceString("STR_SUGGESTED_LESSON");
            this.lessonSummaryView.ImageUrl = this.GetSequenceImageUrl(sequence);
            this.lessonSummaryView.DonePercent = sequence.PercentDone;
            this.lessonSummaryView.DonePercentAreaTitle = string.Format(LocalizationUtility.GetResourceString("STR_PERCENT_DONE_OF_THE_LESSON"), sequence.PercentDone.Text);
            this.lessonSummaryView.SequenceTitle = lblLessonTitle.Text;
            this.lessonSummaryView.AddChild(beginButton);

            //The remaining time
            this.lessonSummaryView.TimeAreaTitle = LocalizationUtility.GetResourceString("STR_REMAINING_TIME") + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");

            // An estimate of 1h05 shows the hours with minutes padded to two digits ("1", "05");
            // any minutes under an hour show "few minutes" below 5 and a padded count from 5 to
            // 59.
            if (sequence.EstimatedRemainingDuration.Value.Hours > 0)
            {
                this.lessonSummaryView.TimeAreaTitle +=
                    string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_hours"),
                        sequence.EstimatedRemainingDuration.Value.Hours.ToString(),
                        string.Format(CultureInfo.CurrentUICulture, "{0:00}", sequence.EstimatedRemainingDuration.Value.Minutes));
            }
            else if (sequence.EstimatedRemainingDuration.Value.Minutes > 0)
            {
                // Only the Hours and Minutes components are checked, so a duration of one day or
                // more with zero hours and zero minutes falls through to the empty text.
                if (sequence.EstimatedRemainingDuration.Value.Minutes < 5)
                {
                    this.lessonSummaryView.TimeAreaTitle += LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_few_minutes");
                }
                else
                {
                    this.lessonSummaryView.TimeAreaTitle +=
                        string.Format(LocalizationUtility.GetResourceString("STR_TIME_TO_FINISH_ESTIMATION_minutes"),
                        string.Format(CultureInfo.CurrentUICulture, "{0:00}", sequence.EstimatedRemainingDuration.Value.Minutes));
                }
            }
            else
            {                
                // With no hours and no minutes left, the whole time title is cleared, including
                // the label assigned above.
                this.lessonSummaryView.TimeAreaTitle = string.Empty;
            }
        }

        /// <summary>
        /// Gets the sequence image URL.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <returns>The string about thumbnail url.</returns>
        private string GetSequenceImageUrl(Sequence sequence)
        {
            Medium sequenceMedium = sequence.Image;
            string sequencePictureUrl = string.Empty;

            if (null != sequenceMedium)
            {
                // The medium's type is changed in place, so the sequence's image is left set to
                // thumbnail afterwards.
                sequenceMedium.MediumType = MediumType.ThumbNail;
                sequencePictureUrl = MediumUtility.GetMediumUrlAddress(sequenceMedium, "0");
            }

            return sequencePictureUrl;
        }
        
        /// <summary>
        /// Loads the user level into the user level label.
        /// </summary>
        private void LoadUserLevel()
        {
            SelvivikId pupilId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;

            SelvivikId currentLevelId = TMMEntryCatalogue.GetPupilCurrentLevel(pupilId, disciplineId);

            Collection<Level> levels = TMMEntryCatalogue.GetLevelList();

            // The label keeps its previous text when there is no level or no matching Id.
            if (null != currentLevelId && null != levels)
            {
                foreach (Level lv in levels)
                {
                    if (lv.Id.Equals(currentLevelId))
                    {
                        this.lblUserLevel.Text = lv.Name;
                        break;
                    }
                }
            }
        }
        #endregion Private Methods
           
        #region Protected Methods

        /// <summary>
        /// Saves the history point and loads the learning path data.
        /// </summary>
        /// <param name="e">Parameter of EventArgs.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            // Call the base page OnLoad.            
            base.OnLoad(e);

            // Reload unless the postback targets this control.
            if (base.IsFirstTimeLoaded || this.Page.Request.Form["__EVENTTARGET"] != this.UniqueID)
            {
                // To save the history point for the current page.
                BasePage basePage = this.Page as BasePage;
                // basePage is used without a null check, so this control has to be hosted on a
                // BasePage.
                basePage.HistoryManager.SaveHistoryPoint(4);

                try
                {
                    // Load all the views contained in the Learning Path user control.
                    LoadData();
                }
                catch (PresentationException exception)
                {
                    // Shows exceptions user friendly messages when needed.
                    ExceptionHandler.HandleException(exception);
                }
            }
        }
        #endregion Protected Methods

        #region IPostBackEventHandler Members

        /// <summary>
        /// Raises the post back event.
        /// </summary>
        /// <param name="eventArgument">
        /// The event argument.
        /// </param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // The expected argument looks like "openSequence|2", and a non-numeric index throws
            // before the range check.
            string[] parameters = eventArgument.Split('|');            

            if (parameters[0] == CLICK_SEQUENCE_EVENT_NAME)
            {
                int sequenceParameterIndex = Convert.ToInt32(parameters[1], System.Globalization.CultureInfo.InvariantCulture);
                // Indexes outside the stored parameter list are ignored, so a stale or altered
                // argument cannot pick a missing sequence.
                if (sequenceParameterIndex < 0 || sequenceParameterIndex >= this.SequenceObjectParameters.Count)
                {
                    return;
                }
                
                SequenceObjectParameter sequenceObjectParameter = SequenceObjectParameters[sequenceParameterIndex];

                //Refresh the right section.
                PublicActivityPageData publicActivityPageData = PublicActivityPageData.Parse(((BasePage)this.Page).PublicData);

                Control control = this;

                // This walks up the parents to the nearest dynamic control loader; when there is
                // none, nothing is loaded and the public data is left unchanged.
                while (control.Parent != null)
                {
                    IDynamicControlLoader loader = control as IDynamicControlLoader;

                    if (null != loader)
                    {
                        DynamicControlLoaderParameter dynamicControlLoader =
                        DynamicControlLoaderParameter.GetLoadUserControlParameter("~/Objects/UserControls/Learning/Training/MyTraining/SequenceUserControl.ascx", sequenceObjectParameter);

                        // The loader parameter is kept in the public page data as well as being
                        // loaded now.
                        publicActivityPageData.LoadSequencesParameter = dynamicControlLoader;
                        loader.ReloadDynamicControl(dynamicControlLoader);

                        break;
                    }
                    control = control.Parent;
                }
            }
        }
        #endregion

        #region IDynamicalSiteMapItem Members

        /// <summary>
        /// siteMap key.
        /// </summary>
        public SiteMapNodeKey SiteMapNodeKey
        {
            get
            {
                return SiteMapNodeKey.GuidedModeLevel;
            }
        }

        /// <summary>
        /// Sitemap Node Title.
        /// </summary>
        public string SiteMapNodeTitle
        {
            get
            {
                SelvivikSiteMapNode node = SelvivikSiteMapProvider.GetSiteMapNodeByKey(SiteMap.RootNode, SiteMapNodeKey.GuidedModeLevel.ToString());

                string levelName = string.Empty;

                if (null != node)
                {
                    levelName = node.TitleWithPrefix;
                }

                return levelName;
            }
        }

        #endregion
    }
}
