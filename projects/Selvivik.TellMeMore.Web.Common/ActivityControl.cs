using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Web.UI;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This is the common base class of all the activity controls. It starts the activity through its
    /// business process, loads the activity data, creates the sub activity controls of the current page
    /// in <see cref="SubActivityContainer"/>, loads their data and navigates between sub activities and
    /// activities.
    /// </summary>
    /// <typeparam name="TBpActivity">The business process of the activity (it has a static Instance property).</typeparam>
    /// <typeparam name="TActivity">Type of the activity data.</typeparam>
    /// <typeparam name="TSubActivity">Type of the sub activity data.</typeparam>
    public abstract class ActivityControl<TBpActivity, TActivity, TSubActivity> : UserControl, IActivityControl
        where TBpActivity : BpActivity<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivity
    {
        #region constant
        private const string PROPERTY_NAME_INSTANCE = "Instance";
        private const string SUB_ACTIVITY_CONTROL_ID_PREFIX = "subActivity";

        private struct StateName
        {
            public const string StartActivityParameter = "StartActivityParameter";
            public const string TrackingId = "TrackingId";
            public const string ActivityId = "ActivityId";
            public const string ActivityType = "ActivityType";
            public const string ActivityTitle = "ActivityTitle";
            public const string ActivityDescription = "ActivityDescription";
            public const string Links = "Links";
            public const string CourseLanguage = "CourseLanguage";
            public const string RecoLanguageId = "RecoLanguageId";
            public const string TranslationEnabled = "TranslationEnabled";
            public const string KeyboardCharacters = "KeyboardCharacters";
            public const string SubActivityCount = "SubActivityCount";
            public const string CurrentSubActivityIndex = "CurrentSubActivityIndex";
            public const string PresentationActivityBehaviour = "PresentationActivityBehaviour";
            public const string IsDialoge = "IsDialoge";
            public const string DisplayRecoMessages = "DisplayRecoMessages";
            public const string SubActivityData = "SubActivityData";
            public const string LabelTexts = "LabelTexts";
        }
        #endregion

        #region private field
        private TActivity _activity;
        private ActivityExtender _activityExtender;
        private Control _subActivityContainer;
        private string _subActivityVirtualPath;
        private int _maxSubActivityControlNumberPerPage = 1;
        private int _maxSubActivityDataNumberPerPage = 1;
        private bool _loadsNewSubActivities;
        private readonly Collection<Control> _subActivityControls = new Collection<Control>();
        #endregion

        #region event
        /// <summary>
        /// Raised when the activity data of a newly started activity is loaded.
        /// </summary>
        public event EventHandler<LoadActivityDataEventArgs<TActivity>> ActivityDataLoaded;

        /// <summary>
        /// Raised when the data of the sub activities of the current page is loaded.
        /// </summary>
        public event EventHandler<SubActivityDataLoadedEventArgs<TSubActivity>> SubActivityDataLoaded;
        #endregion

        #region constructor
        protected ActivityControl()
        {
            this.ActivityDataLoaded += this.OnActivityDataLoaded;
            this.SubActivityDataLoaded += this.OnSubActivityDataLoaded;
        }
        #endregion

        #region properties
        /// <summary>
        /// The business process instance of the activity.
        /// </summary>
        protected TBpActivity BpActivityInstance
        {
            get
            {
                PropertyInfo pInfo = typeof(TBpActivity).GetProperty(PROPERTY_NAME_INSTANCE, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                return (TBpActivity)pInfo.GetValue(null, null);
            }
        }

        public ActivityType ActivityType
        {
            get { return GetStateValue<ActivityType>(StateName.ActivityType, default(ActivityType)); }
        }

        public SelvivikId ActivityId
        {
            get { return GetStateValue<SelvivikId>(StateName.ActivityId, SelvivikId.Empty); }
        }

        public virtual string ActivityTitle
        {
            get { return GetStateValue<string>(StateName.ActivityTitle, string.Empty); }
            set { SetStateValue<string>(StateName.ActivityTitle, value); }
        }

        public virtual string ActivityDescription
        {
            get { return GetStateValue<string>(StateName.ActivityDescription, string.Empty); }
            set { SetStateValue<string>(StateName.ActivityDescription, value); }
        }

        public StartActivityParameter StartActivityParameter
        {
            // The loader hands the parameter over as the object parameter of the control as well.
            get { return GetStateValue<StartActivityParameter>(StateName.StartActivityParameter, null) ?? (this.ObjectParameter as StartActivityParameter); }
            set { SetStateValue<StartActivityParameter>(StateName.StartActivityParameter, value); }
        }

        public SelvivikId TrackingId
        {
            get { return GetStateValue<SelvivikId>(StateName.TrackingId, SelvivikId.Empty); }
        }

        public Collection<Link> Links
        {
            get { return GetStateValue<Collection<Link>>(StateName.Links, null); }
        }

        public string CourseLanguage
        {
            get { return GetStateValue<string>(StateName.CourseLanguage, null); }
        }

        public int RecoLanguageId
        {
            get { return GetStateValue<int>(StateName.RecoLanguageId, 0); }
        }

        public string TranslationLanguage
        {
            get { return UserContext.TranslationCulture; }
        }

        public bool TranslationEnabled
        {
            get { return GetStateValue<bool>(StateName.TranslationEnabled, false); }
        }

        public bool IsDialoge
        {
            get { return GetStateValue<bool>(StateName.IsDialoge, false); }
            set { SetStateValue<bool>(StateName.IsDialoge, value); }
        }

        /// <summary>
        /// Whether the speech recognition controls of the sub activities display their messages.
        /// </summary>
        public bool DisplayRecoMessages
        {
            get { return GetStateValue<bool>(StateName.DisplayRecoMessages, true); }
            set { SetStateValue<bool>(StateName.DisplayRecoMessages, value); }
        }

        /// <summary>
        /// The extra characters of the soft keyboard of the activity.
        /// </summary>
        public Collection<char> KeyboardCharacters
        {
            get { return GetStateValue<Collection<char>>(StateName.KeyboardCharacters, null); }
        }

        /// <summary>
        /// Absolute index of the first sub activity of the current page.
        /// </summary>
        public int CurrentSubActivityIndex
        {
            get { return GetStateValue<int>(StateName.CurrentSubActivityIndex, 0); }
            set { SetStateValue<int>(StateName.CurrentSubActivityIndex, value); }
        }

        public int SubActivityCount
        {
            get { return GetStateValue<int>(StateName.SubActivityCount, 0); }
            set { SetStateValue<int>(StateName.SubActivityCount, value); }
        }

        public Collection<string> AllSubActivityClientId
        {
            get
            {
                Collection<string> clientIds = new Collection<string>();
                foreach (Control control in _subActivityControls)
                {
                    clientIds.Add(control.ClientID);
                }
                return clientIds;
            }
        }

        public PresentationActivityBehaviour PresentationActivityBehaviour
        {
            get { return GetStateValue<PresentationActivityBehaviour>(StateName.PresentationActivityBehaviour, null); }
        }

        public ActivityExtender ActivityExtender
        {
            get { return _activityExtender; }
            set
            {
                if (_activityExtender != null)
                {
                    this.Controls.Remove(_activityExtender);
                }

                _activityExtender = value;

                if (_activityExtender != null)
                {
                    // Named as the activities that name it do (this.UniqueID): with an automatic id it could
                    // take this control's own id and be found in its place as the target.
                    if (string.IsNullOrEmpty(_activityExtender.ID))
                    {
                        _activityExtender.ID = this.UniqueID;
                    }
                    this.Controls.Add(_activityExtender);
                }
            }
        }

        /// <summary>
        /// Virtual path of the user control of one sub activity.
        /// </summary>
        public string SubActivityVirtualPath
        {
            get { return _subActivityVirtualPath; }
            set { _subActivityVirtualPath = value; }
        }

        /// <summary>
        /// The control the sub activity controls are added to.
        /// </summary>
        public Control SubActivityContainer
        {
            get { return _subActivityContainer; }
            set { _subActivityContainer = value; }
        }

        /// <summary>
        /// Number of sub activity controls created on one page; a negative number means one per sub activity data of the page.
        /// </summary>
        public int MaxSubActivityControlNumberPerPage
        {
            get { return _maxSubActivityControlNumberPerPage; }
            set { _maxSubActivityControlNumberPerPage = value; }
        }

        /// <summary>
        /// Number of sub activities shown on one page; a negative number means all the remaining sub activities.
        /// </summary>
        public int MaxSubActivityDataNumberPerPage
        {
            get { return _maxSubActivityDataNumberPerPage; }
            set { _maxSubActivityDataNumberPerPage = value; }
        }

        /// <summary>
        /// Whether a later load (a postback, or the page loaded again under its page id: a reload, the same link followed
        /// again) hands the sub activities their data again, kept in the state: for the activities whose sub activity
        /// controls are filled from SubActivityDataLoaded only (the others fill theirs from GetSubActivityData).
        /// </summary>
        public bool LoadsSubActivitiesOnEachLoad { get; set; }

        /// <summary>
        /// The sub activity controls of the current page.
        /// </summary>
        public Collection<Control> SubActivityControls
        {
            get { return _subActivityControls; }
        }
        #endregion

        #region public method
        /// <summary>
        /// Starts the activity given by the parameter (in link mode, the activity the link leads to) and loads its data.
        /// </summary>
        /// <returns>The tracking id of the started activity.</returns>
        public SelvivikId StartActivity(StartActivityParameter parameter)
        {
            this.StartActivityParameter = parameter;
            SelvivikId userId = new SelvivikId(UserContext.UserId);

            NavigationContext context = parameter.Context;
            StartLinkActivityParameter linkParameter = parameter as StartLinkActivityParameter;
            if (parameter.Mode == NavigationMode.Link && linkParameter != null)
            {
                // a word's conjugation link opens the conjugation of its verb, the link owner (the verb's conjugation id), its
                // pronunciation link the pronunciation of the word, the link owner (the word's pronunciation id)
                context = linkParameter.Link.ActivityType == ActivityType.ConjugationOfOneVerb
                    ? ActivityCatalogue.GoToConjugationOfOneVerb(userId, linkParameter.TrackingId, linkParameter.Context, linkParameter.LinkOwnerId)
                    : linkParameter.Link.ActivityType == ActivityType.WordWork
                    ? ActivityCatalogue.GoToPronunciationOfOneWord(userId, linkParameter.TrackingId, linkParameter.Context, linkParameter.LinkOwnerId)
                    : ActivityCatalogue.FollowLink(userId, linkParameter.TrackingId, linkParameter.Context, linkParameter.Link);
                parameter.Context = context;
            }

            SelvivikId trackingId = BpActivityInstance.StartActivity(userId, context);
            SetStateValue<SelvivikId>(StateName.TrackingId, trackingId);
            SetStateValue<SelvivikId>(StateName.ActivityId, context.ActivityId);
            SetStateValue<ActivityType>(StateName.ActivityType, context.ActivityType);
            this.CurrentSubActivityIndex = 0;

            this.LoadActivityData();

            return trackingId;
        }

        public void SetPresentationByNavigationMode(NavigationMode mode)
        {
            switch (mode)
            {
                case NavigationMode.Link:
                    SetLinkModePresentation();
                    break;
                case NavigationMode.Guided:
                case NavigationMode.CuratedGuided:
                    SetGuidedModePresentation();
                    break;
                case NavigationMode.Free:
                    SetFreeModePresentation();
                    break;
                case NavigationMode.Library:
                    SetLibraryModePresentation();
                    break;
            }
        }

        public virtual void SetLinkModePresentation()
        {
        }

        public virtual void SetGuidedModePresentation()
        {
        }

        public virtual void SetFreeModePresentation()
        {
        }

        public virtual void SetLibraryModePresentation()
        {
        }

        /// <summary>
        /// Starts the next activity of the navigation (guided or free mode).
        /// </summary>
        public bool NextActivity()
        {
            StartActivityParameter parameter = this.StartActivityParameter;
            if (parameter == null || parameter.Context == null)
            {
                return false;
            }

            return StartOtherActivity(ActivityCatalogue.GetNextActivity(parameter.Context));
        }

        /// <summary>
        /// Starts the first activity of the next cell (guided mode).
        /// </summary>
        public bool NextDifferentActivity()
        {
            NavigationContextGuided context = (this.StartActivityParameter == null) ? null : this.StartActivityParameter.Context as NavigationContextGuided;
            if (context == null)
            {
                return false;
            }

            return StartOtherActivity(ActivityCatalogue.GetNextDifferentCell(context));
        }

        /// <summary>
        /// Starts the next activity that is not complete (guided mode).
        /// </summary>
        public bool NextIncompleteActivity()
        {
            NavigationContextGuided context = (this.StartActivityParameter == null) ? null : this.StartActivityParameter.Context as NavigationContextGuided;
            if (context == null)
            {
                return false;
            }

            return StartOtherActivity(ActivityCatalogue.GetNextIncompleteActivity(context));
        }

        /// <summary>
        /// Shows the page of sub activities that follows the current one.
        /// </summary>
        public bool NextSubActivity()
        {
            return NextSubActivity(this.CurrentSubActivityIndex + GetSubActivityDataCount());
        }

        /// <summary>
        /// Shows the page of sub activities starting at the given absolute index.
        /// </summary>
        public bool NextSubActivity(int subActivityIndex)
        {
            if (subActivityIndex < 0 || subActivityIndex >= this.SubActivityCount)
            {
                return false;
            }

            this.CurrentSubActivityIndex = subActivityIndex;

            _loadsNewSubActivities = true;
            try
            {
                CreateSubActivityControls();
                LoadControls();
                LoadSubActivities();
            }
            finally
            {
                _loadsNewSubActivities = false;
            }

            return true;
        }

        /// <summary>
        /// Goes to the next sub activity page, or to the next activity after the last page.
        /// </summary>
        public bool NextInstance()
        {
            if (NextSubActivity())
            {
                return true;
            }

            return NextActivity();
        }

        public PublicActivityPageData GetActivityPageData()
        {
            return PublicActivityPageData.Parse(((BasePage)this.Page).PublicData);
        }

        /// <summary>
        /// Leaves the activity and shows the sequence page (or the learning path page when no sequence page was shown);
        /// in free mode, the workshop page the activity was opened from.
        /// </summary>
        public void ExitFromActivity(bool gotoSequence)
        {
            IDynamicControlLoader loader = this.Parent as IDynamicControlLoader;
            if (loader == null)
            {
                return;
            }

            PublicActivityPageData pageData = GetActivityPageData();
            if (this.StartActivityParameter.Context.Mode == NavigationMode.Free)
            {
                Response.Redirect(pageData.CurrentWorkshopPage);
            }

            DynamicControlLoaderParameter parameter = gotoSequence ? pageData.LoadSequencesParameter : null;
            if (parameter == null)
            {
                parameter = pageData.LoadLearningPathParameter;
            }

            if (parameter != null)
            {
                loader.UninstallDynamicControl();
                loader.ReloadDynamicControl(parameter);
            }
        }

        /// <summary>
        /// The data of the sub activities loaded so far, by absolute index.
        /// </summary>
        public SortedDictionary<int, TSubActivity> GetSubActivityData()
        {
            SortedDictionary<int, TSubActivity> subActivities = GetStateValue<SortedDictionary<int, TSubActivity>>(StateName.SubActivityData, null);
            if (subActivities == null)
            {
                subActivities = new SortedDictionary<int, TSubActivity>();
                SetStateValue<SortedDictionary<int, TSubActivity>>(StateName.SubActivityData, subActivities);
            }

            return subActivities;
        }

        /// <summary>
        /// The data of one sub activity (absolute index), loaded from the business process the first time.
        /// </summary>
        public TSubActivity GetSubActivityData(int subActivityIndex)
        {
            SortedDictionary<int, TSubActivity> subActivities = GetSubActivityData();
            TSubActivity subActivity;
            if (!subActivities.TryGetValue(subActivityIndex, out subActivity))
            {
                subActivity = BpActivityInstance.GetSubActivityData(this.TrackingId, subActivityIndex, this.TranslationLanguage);
                subActivities[subActivityIndex] = subActivity;
            }

            return subActivity;
        }

        /// <summary>
        /// Loads the dynamic controls of the sub activity controls of the current page (created before by
        /// CreateSubActivityControls: activity controls that override this without calling it still read
        /// <see cref="SubActivityControls"/>).
        /// </summary>
        public virtual void LoadControls()
        {
            foreach (Control control in _subActivityControls)
            {
                SubActivityControlBase<TSubActivity> subActivityControl = control as SubActivityControlBase<TSubActivity>;
                if (subActivityControl != null)
                {
                    subActivityControl.LoadControls();
                }
            }
        }

        /// <summary>
        /// Creates the sub activity controls of the current page in <see cref="SubActivityContainer"/>.
        /// </summary>
        private void CreateSubActivityControls()
        {
            if (_subActivityContainer != null)
            {
                foreach (Control control in _subActivityControls)
                {
                    _subActivityContainer.Controls.Remove(control);
                }
            }
            _subActivityControls.Clear();

            if (_subActivityContainer == null || string.IsNullOrEmpty(_subActivityVirtualPath))
            {
                return;
            }

            int controlCount = GetSubActivityControlCount();
            for (int i = 0; i < controlCount; i++)
            {
                Control control = LoadControl(_subActivityVirtualPath);
                control.ID = SUB_ACTIVITY_CONTROL_ID_PREFIX + (this.CurrentSubActivityIndex + i).ToString(System.Globalization.CultureInfo.InvariantCulture);

                SubActivityControlBase<TSubActivity> subActivityControl = control as SubActivityControlBase<TSubActivity>;
                if (subActivityControl != null)
                {
                    // set before the control is added, its initialization reads them
                    subActivityControl.ActivityControl = this;
                    subActivityControl.UserId = UserContext.UserId;
                    subActivityControl.TrackingId = this.TrackingId.Value;
                    subActivityControl.SubActivityControlIndex = i;
                    subActivityControl.IsFirstTimeLoaded = this.IsFirstTimeLoaded || _loadsNewSubActivities;
                }

                _subActivityContainer.Controls.Add(control);
                _subActivityControls.Add(control);
            }
        }

        /// <summary>
        /// Called when the activity data of a newly started activity is loaded.
        /// </summary>
        public virtual void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<TActivity> e)
        {
        }

        /// <summary>
        /// Called when the data of the sub activities of the current page is loaded.
        /// </summary>
        public virtual void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<TSubActivity> e)
        {
        }
        #endregion

        #region protected method
        protected bool HasPreviousSubActivity()
        {
            return this.CurrentSubActivityIndex > 0;
        }

        protected override void OnInit(EventArgs e)
        {
            // The stored state (tracking id, sub activity count...) is read by InitControlProperties,
            // so it is synchronized before the base initialization.
            SynchronizeObjectState();
            base.OnInit(e);

            // A later load shows again what the last one left in the activity's labels (its instruction line, filled from
            // ActivityDataLoaded on the first load only, or from its sub activities): a reload brings no view state back.
            if (!this.IsFirstTimeLoaded)
            {
                KeepLabelTexts(this, GetStateValue<Dictionary<string, string>>(StateName.LabelTexts, new Dictionary<string, string>()), false);
            }
        }

        protected override void TrackViewState()
        {
            // The state was already synchronized in OnInit; a second synchronization would find it
            // stored and take the control for an already loaded one.
            bool isFirstTimeLoaded = this.IsFirstTimeLoaded;
            base.TrackViewState();
            this.IsFirstTimeLoaded = isFirstTimeLoaded;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            bool isFirstTimeLoaded = this.IsFirstTimeLoaded;
            if (isFirstTimeLoaded)
            {
                if (_activity == null && this.TrackingId != SelvivikId.Empty)
                {
                    LoadActivityData();
                }

                if (_activity != null)
                {
                    this.ActivityDataLoaded(this, new LoadActivityDataEventArgs<TActivity>(_activity));
                }
            }

            CreateSubActivityControls();
            LoadControls();

            if (isFirstTimeLoaded || this.LoadsSubActivitiesOnEachLoad)
            {
                LoadSubActivities();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (_activityExtender != null)
            {
                EnsureID();
                _activityExtender.TargetControlID = this.ID;
            }

            StartActivityParameter parameter = this.StartActivityParameter;
            if (parameter != null)
            {
                SetPresentationByNavigationMode(parameter.Mode);
            }

            if (this.Page is BasePage)
            {
                PublicActivityPageData pageData = GetActivityPageData();
                if (this.IsFirstTimeLoaded)
                {
                    pageData.InitializeSubActivityResult();
                }
                pageData.SubActivityCount = this.SubActivityCount;
            }

            Dictionary<string, string> labelTexts = new Dictionary<string, string>();
            KeepLabelTexts(this, labelTexts, true);
            SetStateValue<Dictionary<string, string>>(StateName.LabelTexts, labelTexts);
        }

        /// <summary>
        /// The extender is added in code, so the render method of the control's markup does not render it (nor
        /// register its client behaviour): it is rendered here when the markup did not.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);

            if (_activityExtender != null && !_activityExtender.IsRendered)
            {
                _activityExtender.RenderControl(writer);
            }
        }
        #endregion

        #region private method
        private void LoadActivityData()
        {
            ActivityPresentation<TActivity> presentation = BpActivityInstance.GetActivityData(this.TrackingId, this.TranslationLanguage);
            _activity = presentation.Activity;

            SetStateValue<Collection<Link>>(StateName.Links, _activity.Links);
            SetStateValue<string>(StateName.CourseLanguage, _activity.CourseLanguage);
            SetStateValue<int>(StateName.RecoLanguageId, _activity.RecoLanguageId);
            SetStateValue<bool>(StateName.TranslationEnabled, _activity.TranslationEnabled);
            SetStateValue<Collection<char>>(StateName.KeyboardCharacters, (_activity.KeyboardCharacters != null) ? _activity.KeyboardCharacters.Chars : null);
            SetStateValue<PresentationActivityBehaviour>(StateName.PresentationActivityBehaviour,
                new PresentationActivityBehaviour(presentation.PresentationActivityBehavior, new BusinessActivityBehaviorDictionary()));
            this.SubActivityCount = _activity.NumberOfSubActivities;
            SetStateValue<SortedDictionary<int, TSubActivity>>(StateName.SubActivityData, null);
        }

        /// <summary>
        /// Keeps the texts of the labels of the activity (not those of its sub activities) in the given dictionary, or
        /// gives them back from it.
        /// </summary>
        private static void KeepLabelTexts(Control parent, Dictionary<string, string> texts, bool keep)
        {
            foreach (Control control in parent.Controls)
            {
                System.Web.UI.WebControls.Label label = control as System.Web.UI.WebControls.Label;
                Selvivik.Web.WebControls.SelvivikLabel selvivikLabel = control as Selvivik.Web.WebControls.SelvivikLabel;
                if ((label == null && selvivikLabel == null) || control.ID == null)
                {
                    if (!(control is INamingContainer))
                    {
                        KeepLabelTexts(control, texts, keep);
                    }
                }
                else if (keep)
                {
                    texts[control.ID] = (label != null) ? label.Text : selvivikLabel.Text;
                }
                else if (texts.ContainsKey(control.ID))
                {
                    if (label != null) label.Text = texts[control.ID]; else selvivikLabel.Text = texts[control.ID];
                }
            }
        }

        private void LoadSubActivities()
        {
            int dataCount = GetSubActivityDataCount();
            Collection<TSubActivity> subActivities = new Collection<TSubActivity>();
            // the sub activities of a consultation by id are read by id, by their controls and processors
            for (int i = 0; i < dataCount && !(BpActivityInstance is BpActivityConsultationById<TActivity, TSubActivity>); i++)
            {
                subActivities.Add(GetSubActivityData(this.CurrentSubActivityIndex + i));
            }

            this.SubActivityDataLoaded(this, new SubActivityDataLoadedEventArgs<TSubActivity>(_subActivityControls, subActivities));
        }

        private int GetSubActivityDataCount()
        {
            int remaining = Math.Max(0, this.SubActivityCount - this.CurrentSubActivityIndex);
            return (_maxSubActivityDataNumberPerPage < 0 || _maxSubActivityDataNumberPerPage > remaining) ? remaining : _maxSubActivityDataNumberPerPage;
        }

        private int GetSubActivityControlCount()
        {
            // a consultation by id has its controls whatever number of sub activities it reads by id (none for the conjugations)
            if (BpActivityInstance is BpActivityConsultationById<TActivity, TSubActivity> && _maxSubActivityControlNumberPerPage >= 0)
            {
                return _maxSubActivityControlNumberPerPage;
            }
            int dataCount = GetSubActivityDataCount();
            return (_maxSubActivityControlNumberPerPage < 0 || _maxSubActivityControlNumberPerPage > dataCount) ? dataCount : _maxSubActivityControlNumberPerPage;
        }

        /// <summary>
        /// Starts the activity of the given context in the loader that holds this control.
        /// </summary>
        private bool StartOtherActivity(NavigationContext context)
        {
            // Past the end of a sequence the guided path goes on to the next sequence, at the end of a level to the next
            // level, after the last level nowhere.
            NavigationContextGuided guided = context as NavigationContextGuided;
            if (guided != null && guided.EndOfSequence)
            {
                SelvivikId userId = new SelvivikId(UserContext.UserId);
                context = ActivityCatalogue.HasReachedEndOfLastLevel(userId, guided) ? null
                    : ActivityCatalogue.HasReachedEndOfLevel(userId, guided) ? ActivityCatalogue.GoToNextLevel(userId, guided)
                    : ActivityCatalogue.GoToNextSequence(userId, guided);
            }

            if (context == null)
            {
                return false;
            }

            Control parent = this.Parent;
            while (parent != null && !(parent is IActivityControlLoader))
            {
                parent = parent.Parent;
            }

            IActivityControlLoader loader = parent as IActivityControlLoader;
            if (loader == null)
            {
                return false;
            }

            // the state of this control must not be taken by the next activity control
            loader.UninstallDynamicControl();
            loader.StartActivity(StartActivityParameterFactory.CreateParameter(context));
            return true;
        }
        #endregion
    }
}
