/*
 * Sets up the key grammar explanations activity screen with at most one sub activity control per
 * page, placed in pnlSubActivity. When the activity data loads, it shows the instruction and help
 * texts, keeps the activity's content references in ObjectState and sets the sub activity count
 * from them. When the sub activity data loads, it wires the toolbar's text translation item to the
 * client-side translation function of the sub activity control and gives that control the
 * toolbar's client id.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Entry;

using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Linq.Common;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Ajax;

using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.Configuration;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class representing the grammar explanation activity control
    /// </summary>
    [ScreenInformation(ScreenId = "SID_UC_GRAMMAR_EXPLANATIONS")]
    public partial class KeyGrammarExplanationActivityControl :
        ActivityControl<BpKeyGrammarExplanations, ActivityKeyGrammarExplanations, SubActivityGrammarExplanation>
    {

        /// <summary>
        /// This user control is loaded into pnlSubActivity. InitControlProperties limits it to one
        /// control per page.
        /// </summary>
        private const String CONTROL_VPATH_SUB_GRAMMAREXPLANATION =
            "~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationSubActivityControl.ascx";

        #region Constants

        /// <summary>
        /// Const style class for translation button
        /// </summary>
        const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// This ObjectState key holds the content references, so they survive as long as
        /// ObjectState keeps them.
        /// </summary>
        private const string CONTENT_REFERENCES_KEY = "ContentReferenceKey";

        private const string CURRENT_LANGUAGE_TYPE_KEY = "CurrentLanguageTypeKey";

        #endregion

        private ActivityKeyGrammarExplanations ActivityKeyGrammarExplanation
        {
            get;
            set;
        }

        /// <summary>
        /// The references id list
        /// </summary>
        public Collection<SelvivikId> ContentReferences
        {
            // Returns null when no references have been stored yet.
            get
            {
                if (!ObjectState.ContainsKey(CONTENT_REFERENCES_KEY))
                {
                    return null;
                }
                return (Collection<SelvivikId>)ObjectState[CONTENT_REFERENCES_KEY];
            }
            set
            {
                ObjectState[CONTENT_REFERENCES_KEY] = value;
            }
        }

        /// <summary>
        /// the current language type (english or usre)
        /// </summary>
        public LanguageType CurrentLanguage
        {
            // Defaults to InterfaceLanguage until a value is stored.
            get
            {
                if (!ObjectState.ContainsKey(CURRENT_LANGUAGE_TYPE_KEY))
                {
                    return LanguageType.InterfaceLanguage;
                }
                return (LanguageType)ObjectState[CURRENT_LANGUAGE_TYPE_KEY];
            }
            set
            {
                ObjectState[CURRENT_LANGUAGE_TYPE_KEY] = value;
            }
        }

        /// <summary>
        /// Client id of the activity information control
        /// </summary>
        public string ActivityInformationClientId
        {
            get;
            set;
        }


        /// <summary>
        /// A null activity leaves the instruction label and help button unchanged.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityKeyGrammarExplanations activity)
        {
            if(activity == null)
            {
                return;
            }

            Instruction instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;
            // Help button
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        /// <remarks>Workaround for regression problems.</remarks>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // The localized title fills the label and is also copied to ActivityTitle, so both
            // show the same text.
            lblActivityTitle.Text = LocalizationUtility.GetResourceString(
                "STR_EXPLANATIONS_TO_KNOW");
            this.ActivityTitle = lblActivityTitle.Text;

            this.SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = pnlSubActivity;
            this.ActivityExtender = new ActivityExtender();

            // The information control gets this activity control, and its client id is kept for
            // later use.
            this.activityInformation.ActivityControl = this;
            ActivityInformationClientId = this.activityInformation.ClientID;
        }


        protected override void OnPreRender(EventArgs e)
        {
            // Hides the word translation item on every render, before the base pre-render runs.
            tmmToolbar.TranslationMenuItems.Word.Visible = false;
            base.OnPreRender(e);
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            // Gives the extender the client id of the title label.
            this.ActivityExtender.ActivityTitleClientId = lblActivityTitle.ClientID;
        }

        /// <summary>
        /// Called when the activity data loaded.
        /// </summary>
        /// <param name="activityControl">The activity control of the activity.</param>
        /// <param name="e">The event arguments containing the oresentation data of 
        /// the activity control.</param>
        public override void OnActivityDataLoaded(object activityControl,
             LoadActivityDataEventArgs<ActivityKeyGrammarExplanations> e)
        {
            base.OnActivityDataLoaded(activityControl, e);


            tmmToolbar.TranslationMenuItems.Text.Visible = true;

            ActivityKeyGrammarExplanation = e.ActivityInstance;
            // OnActivityDataLoaded expects the references to be non-null, because the count below
            // reads them.
            this.ContentReferences = e.ActivityInstance.ContentReferences;

            SetHelpInfoOnScreen(ActivityKeyGrammarExplanation);

            this.MaxSubActivityDataNumberPerPage = -1;

            // One sub activity is counted per content reference, for example four references give
            // a count of four.
            this.SubActivityCount = this.ContentReferences.Count;
        }


        /// <summary>
        /// Called when the sub activity data loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The subactivity data information of the sub activity control.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGrammarExplanation> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // If the first control is not a GrammarExplanationSubActivityControl, the cast gives
            // null and reading ClientID below throws.
            GrammarExplanationSubActivityControl subActControl = e.SubActivityControls[0] as GrammarExplanationSubActivityControl;


            // For a control whose client id is ctl01, this builds
            // javascript:$find('ctl01')._doTranslation(); as the toolbar's click handler.
            string translationMethod = String.Format(CultureInfo.CurrentCulture,
            "javascript:$find('{0}')._doTranslation();", subActControl.ClientID);

            tmmToolbar.TranslationMenuItems.Text.ClientClickedJSFunction = translationMethod;

            //Set the control id of Toolbar
            subActControl.ToolbarClientId = tmmToolbar.ClientID;
        }


    }
}
