using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Grammar Explanation Activity Control
    /// </summary>
    public class GrammarExplanationActivityControl
        : ActivityControl<BpGrammarExplanation, ActivityGrammarExplanation, SubActivityGrammarExplanation>
    {
        #region Constants
        private const string CONTROL_VPATH_SUB_GRAMMAREXPLANATION =
            "~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationSubActivityControl.ascx";
        private const string TooltipOnButtonClass = "tooltipOnButton";
        /// <summary>
        /// Cache Key for Category Of Grammar
        /// </summary>
        private const string GRAMMAR_CATEGORY_KEY = "GrammarPointCategoryKEY";

        /// <summary>
        /// Cache Key for Course Level
        /// </summary>
        private const string lIBRARY_LEVEL_KEY = "LibraryLevelNameKey";

        /// <summary>
        /// Cache Key for Current Language Type
        /// </summary>
        private const string CURRENT_LANGUAGE_TYPE_KEY = "CurrentLanguageTypeKey";         
        #endregion

        #region Controls
        /// <summary>
        /// TooltipControl on Environment
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
        /// <summary>
        /// Activity Title Label
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;
        /// <summary>
        /// Web Toolbar
        /// </summary>
        protected Toolbar tmmToolbar;
        /// <summary>
        /// Instruction Label
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblInstruction;
        /// <summary>
        /// Screen Helper
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        /// <summary>
        /// Activity Information
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        /// <summary>
        /// Sub Activity Panel
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;

        #endregion

        #region Properties
        /// <summary>
        /// Get and Set the Course Language Id (kept in the state: it is set on the first load only, and a reload's menus ask for it).
        /// </summary>
        public string CourseLanguageId
        {
                get { return GetStateValue<string>("CourseLanguageId", null); }
                set { SetStateValue<string>("CourseLanguageId", value); }
        }
        
        /// <summary>
        /// Gets or sets the current language.
        /// </summary>
        /// <value>The current language.</value>
        public LanguageType CurrentLanguage
        {
            get {
                // If no language has been stored yet, the native language is used.
                if (ObjectState.ContainsKey(CURRENT_LANGUAGE_TYPE_KEY))
                {
                    return (LanguageType)ObjectState[CURRENT_LANGUAGE_TYPE_KEY];
                }
                else
                {
                    return LanguageType.InterfaceLanguage; 
                }
            }
            set { ObjectState[CURRENT_LANGUAGE_TYPE_KEY] = value; }
        }

        /// <summary>
        ///  Collection of Category Of Grammar
        /// </summary>
        public Collection<GrammarPointCategory> GrammarPointCategories
        { 
            get {
                // Returns null, not an empty collection, when nothing has been stored; callers
                // must handle that case.
                if (ObjectState.ContainsKey(GRAMMAR_CATEGORY_KEY))
                {
                    return (Collection<GrammarPointCategory>)ObjectState[GRAMMAR_CATEGORY_KEY]; 
                }
                else
                {
                    return null;
                }
            }
            set {ObjectState[GRAMMAR_CATEGORY_KEY] = value;}
        }

        /// <summary>
        /// Collection of Level
        /// </summary>
        public Collection<LibraryLevelName> Levels
        {
            set { ObjectState[lIBRARY_LEVEL_KEY] = value; }
            get
            {
                // As with the categories, null means the levels were never set, not that there are
                // none.
                if (ObjectState.ContainsKey(lIBRARY_LEVEL_KEY))
                {
                    return (Collection<LibraryLevelName>)ObjectState[lIBRARY_LEVEL_KEY];
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the activity grammar explanation.
        /// </summary>
        /// <value>The activity grammar explanation.</value>
        private ActivityGrammarExplanation ActivityGrammarExplanation { get; set; }

        /// <summary>
        /// Gets the Activity Information Client Id.
        /// </summary>
        public string ActivityInformationClientId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the HelpInfo on Screen
        /// </summary>
        /// <param name="activity"></param>
        private void SetHelpInfoOnScreen(ActivityGrammarExplanation activity)
        {
            if (activity != null)
            {
                Instruction instruction = activity.Instruction;

                // Instruction is used without a null check, so an activity with no instruction
                // fails here.
                lblInstruction.Text = instruction.SyntheticText;

                this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
                this.screenHelper.CssClass = "screenHelper";

                screenHelper.TipTitle = instruction.TipTitle;
                screenHelper.TipText = instruction.TipText;
                screenHelper.DetailedText = instruction.DetailedText;
            }
        }
        #endregion

        #region Control Methods
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            lblActivityTitle.Text = LocalizationUtility.GetResourceString ("STR_SECONDARY_NAVIGATION_EXPLANATIONS_ON_LANGUAGE");
            this.ActivityTitle = lblActivityTitle.Text;

            SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;
            // One control and one data item per page, so each page shows exactly one explanation,
            // and OnSubActivityDataLoaded can rely on index zero.
            MaxSubActivityControlNumberPerPage = 1;
            MaxSubActivityDataNumberPerPage = 1;
            // The sub-activity controls built from SubActivityVirtualPath are placed in this
            // panel.
            SubActivityContainer = pnlSubActivity;
            this.ActivityExtender = new ActivityExtender();

            activityInformation.ActivityControl = this;
            // ClientID is read here, after the ActivityControl link has been set, and it is kept
            // for use on the client side.
            this.ActivityInformationClientId = this.activityInformation.ClientID;
        }

        public override void LoadControls()
        {
            // The extender was created in InitControlProperties, so this must run after it;
            // otherwise ActivityExtender is still null.
            this.ActivityExtender.ActivityTitleClientId = lblActivityTitle.ClientID;
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The single-word translation item is hidden just before rendering, so it stays hidden
            // whatever state earlier steps left it in.
            tmmToolbar.TranslationMenuItems.Word.Visible = false;
            base.OnPreRender(e);
        }

        public override void OnActivityDataLoaded
            (object activityControl, LoadActivityDataEventArgs<ActivityGrammarExplanation> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            // Text translation is shown only once activity data has loaded, since its click
            // handler depends on a sub-activity control.
            tmmToolbar.TranslationMenuItems.Text.Visible = true;

            ActivityGrammarExplanation = e.ActivityInstance;

            // Levels and categories go into ObjectState, so later reads return them through the
            // getters. Until they are set, those getters return null.
            Levels = e.ActivityInstance.Levels;
            GrammarPointCategories = e.ActivityInstance.GrammarPointCategories;
            this.CourseLanguageId = e.ActivityInstance.CourseLanguage;

            SetHelpInfoOnScreen(ActivityGrammarExplanation);
        }

        /// <summary>
        /// Called when data of sub activity is loaded.
        /// </summary>
        /// <param name="sender">Activity control to which data has been loaded.</param>
        /// <param name="e">Event of data loaded.</param>
        public override void OnSubActivityDataLoaded(object sender,
            SubActivityDataLoadedEventArgs<SubActivityGrammarExplanation> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first sub-activity control is read, which matches the limit of one control
            // per page set in InitControlProperties. If no control has been loaded, or the first
            // is of another type, the lookup fails before the toolbar is wired.
            GrammarExplanationSubActivityControl subActCtrl = e.SubActivityControls[0] as GrammarExplanationSubActivityControl;

            // The toolbar's text translation item runs this script, which finds the client-side
            // component registered under the sub-activity's ClientID. A new control on each page
            // therefore means a new script target each time sub-activity data loads.
            string translationJSFunction =
                string.Format(CultureInfo.CurrentCulture, "javascript:$find('{0}')._doTranslation();", subActCtrl.ClientID);

            tmmToolbar.TranslationMenuItems.Text.ClientClickedJSFunction = translationJSFunction;

            // Interscambio controlli
            subActCtrl.ToolbarClientId = tmmToolbar.ClientID;
        }

        #endregion
    }
}
