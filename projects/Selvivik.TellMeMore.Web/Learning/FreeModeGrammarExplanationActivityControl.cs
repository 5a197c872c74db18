using System.Collections.ObjectModel;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;
using System.Globalization;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Grammr Explanation Activity Control (FREE MODE)
    /// </summary>
    public class FreeModeGrammarExplanationActivityControl : ActivityControl<BpFreeModeGrammar, ActivityGrammarExplanation, SubActivityGrammarExplanation>
    {
        #region constant

        /// <summary>
        /// the grammar explanation sub activity virtual path
        /// </summary>
        private const string CONTROL_VPATH_SUB_GRAMMAREXPLANATION = @"~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationSubActivityControl.ascx";

        /// <summary>
        /// the style class for the help button
        /// </summary>
        private const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// the state key of the grammar points
        /// </summary>
        private const string GRAMMAR_POINT_TITLE_KEY = "GrammarPointTitleKey";

        /// <summary>
        /// Determines the current activity language
        /// </summary>
        private const string CURRENT_LANGUAGE_TYPE_KEY = "CurrentLanguageTypeKey";
        #endregion

        #region Controls' declaration

        /// <summary>
        /// tooltips control
        /// </summary>
        protected TooltipControl tooltipOnButton;

        /// <summary>
        /// the label of the header
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;

        /// <summary>
        ///  the toolbar
        /// </summary>
        protected Toolbar tmmToolbar;

        /// <summary>
        ///  the instruction
        /// </summary>
        protected Selvivik.Web.WebControls.SelvivikLabel lblInstruction;

        /// <summary>
        /// the help button
        /// </summary>
        protected ScreenHelperControl screenHelper;

        /// <summary>
        ///  the area where the activityInformation control is located
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        /// <summary>
        /// the placeholder which will contain all sub activities
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        #endregion

        /// <summary>
        /// the activity
        /// </summary>
        private ActivityGrammarExplanation ActivityGrammarExplanation { get; set; }

        /// <summary>
        ///  the points of the grammar
        /// </summary>
        public Collection<GrammarPointTitle> GrammarPoints
        {
            get
            {
                // A missing key returns null rather than an empty collection, so callers must
                // check for null.
                if (!this.ObjectState.ContainsKey(FreeModeGrammarExplanationActivityControl.GRAMMAR_POINT_TITLE_KEY))
                {
                    return null;
                }

                return (Collection<GrammarPointTitle>)this.ObjectState[FreeModeGrammarExplanationActivityControl.GRAMMAR_POINT_TITLE_KEY];
            }
            set
            {
                this.ObjectState[FreeModeGrammarExplanationActivityControl.GRAMMAR_POINT_TITLE_KEY] = value;
            }
        }

        /// <summary>
        /// the language activity
        /// </summary>
        public LanguageType CurrentLanguage
        {
            get
            {
                // Native is the default language until a value is stored in object state.
                if (!this.ObjectState.ContainsKey(FreeModeGrammarExplanationActivityControl.CURRENT_LANGUAGE_TYPE_KEY))
                {
                    return LanguageType.InterfaceLanguage;
                }
                return (LanguageType)this.ObjectState[FreeModeGrammarExplanationActivityControl.CURRENT_LANGUAGE_TYPE_KEY];
            }
            set
            {
                this.ObjectState[FreeModeGrammarExplanationActivityControl.CURRENT_LANGUAGE_TYPE_KEY] = value;
            }
        }

        /// <summary>
        /// get the language id
        /// </summary>
        public string CurrentLanguageid { get; set; }

        /// <summary>
        /// get the course language
        /// </summary>
        private string CLanguage { get; set; }

        /// <summary>
        /// the activity information client identifier
        /// </summary>
        public string ActivityInformationClientId { get; set; }        

        #region Private methods
        /// <summary>
        /// fill the information screen container from activity instruction
        /// </summary>
        /// <param name="activity">the activity</param>       
        private void SetHelpInfoOnScreen(ActivityGrammarExplanation activity)
        {
            // A null activity leaves the instruction and helper labels unchanged.
            if (activity != null)
            {
                Selvivik.TellMeMore.BusinessData.Content.Global.Instruction info = activity.Instruction;
                lblInstruction.Text = info.SyntheticText;

                //Screen Helper control to be displayed
                screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
                screenHelper.CssClass = "screenHelper";

                //we have to initialize the TooltipControl with the data of instructions
                screenHelper.TipTitle = info.TipTitle;
                screenHelper.TipText = info.TipText;
                screenHelper.DetailedText = info.DetailedText;
            }
        }
        #endregion

        #region Override methods
        /// <summary>
        ///  initiate the control properties
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            //integrate the free mode grammatical explanation specific values. 
            lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_EXPLANATIONS_ON_LANGUAGE"); 
            this.ActivityTitle = lblActivityTitle.Text;

            //the word translation should be visible only for the muilti-translation
            this.tmmToolbar.TranslationMenuItems.Word.IsHide = true;

            //Set up sub activity virtual path 
            this.SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;

            //Set up subactivity
            this.MaxSubActivityControlNumberPerPage = 1;

            //we contain all sub activities in a container 
            this.SubActivityContainer = this.pnlSubActivity;

            //needed for reading server scroll values
            this.ActivityExtender = new ActivityExtender();
            // The client identifier is read after ActivityControl is assigned, so the information
            // control is already wired to this activity.
            this.activityInformation.ActivityControl = this;
            this.ActivityInformationClientId = this.activityInformation.ClientID;
        }

        /// <summary>
        /// loads controls
        /// </summary>
        public override void LoadControls()
        {
            // This override does not call base.LoadControls, unlike the key-vocabulary control.
            this.ActivityExtender.ActivityTitleClientId = this.lblActivityTitle.ClientID;
        }

        /// <summary>
        /// load the activity object
        /// </summary>
        /// <param name="activityControl">the activity control sending the load event</param>
        /// <param name="e">the loading event</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityGrammarExplanation> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            // Text translation is shown here, while InitControlProperties hides word translation.
            this.tmmToolbar.TranslationMenuItems.Text.Visible = true;
            this.ActivityGrammarExplanation = e.ActivityInstance;
            this.SetHelpInfoOnScreen(this.ActivityGrammarExplanation);

            //we have to display all sub activities
            this.MaxSubActivityDataNumberPerPage = -1; 

            //the activity language
            this.CurrentLanguageid = this.TranslationLanguage;
            this.CLanguage = e.ActivityInstance.CourseLanguage;

            //get the grammar points
            this.GrammarPoints = BpFreeModeGrammar.Instance.GetGrammarPoints(this.TrackingId, UserContext.TranslationCulture);

            // The sub-activity count equals the number of grammar points; if GetGrammarPoints
            // returns null, this line throws NullReferenceException.
            this.SubActivityCount = this.GrammarPoints.Count;
        }

        /// <summary>
        /// load the subactivity 
        /// </summary>
        /// <param name="sender">the sender of sub activity data loaded</param>
        /// <param name="e">event parameters</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGrammarExplanation> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            GrammarExplanationSubActivityControl subActivityControl = e.SubActivityControls[0] as GrammarExplanationSubActivityControl;
            // Clicking the toolbar's text-translation item calls _doTranslation on the client
            // behavior of this sub-activity, which is found by its ClientID through $find.
            string doTranslation = string.Format(CultureInfo.CurrentCulture, "javascript:$find('{0}')._doTranslation();", subActivityControl.ClientID);
            this.tmmToolbar.TranslationMenuItems.Text.ClientClickedJSFunction = doTranslation;

            // The sub-activity gets the toolbar client identifier so its client script can reach
            // the toolbar.
            subActivityControl.ToolbarClientId = this.tmmToolbar.ClientID;
        }
        #endregion
    }
}
