using System.Collections.ObjectModel;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    ///    This class represents the free mode glossary activity control.
    /// </summary>
    public partial class FreeModeGlossaryActivityControl : ActivityControl<BpFreeModeGlossary, ActivityGlossaryWithFamilies, SubActivityGlossary>
    {
        #region Constants

        /// <summary>
        ///    This is the path of sub-activity control.
        /// </summary>
        private const string SubActivityControlPath = "~/Objects/UserControls/Learning/Training/Glossary/GlossarySubActivityControl.ascx";

        /// <summary>
        ///    This is the key name of lexical families.
        /// </summary>
        private const string FreeModeGlossaryLexicalFamiliesKeyName = "FreeModeGlossaryLexicalFamiliesKey";

        /// <summary>
        ///    This is the key name of alphabet.
        /// </summary>
        private const string FreeModeGlossaryAlphabetKeyName = "FreeModeGlossaryAlphabetKey";

        #endregion

        #region Properties

        /// <summary>
        ///    This property gets or sets lexical families.
        /// </summary>
        public LexicalFamily LexicalFamilies
        {
            // Returns null when nothing has been stored under the key yet, as before the activity
            // data has loaded.
            get
            {
                if (!ObjectState.ContainsKey(FreeModeGlossaryLexicalFamiliesKeyName))
                    return null;
                // The cast assumes only the setter writes this key; a value of another type under
                // the same key would throw here.
                return (LexicalFamily)ObjectState[FreeModeGlossaryLexicalFamiliesKeyName];
            }
            set
            {
                // Storing null keeps the key present, so the getter then returns null through the
                // cast rather than the missing-key branch.
                ObjectState[FreeModeGlossaryLexicalFamiliesKeyName] = value;
            }
        }

        /// <summary>
        ///    This property gets or sets alphabet.
        /// </summary>
        public Collection<string> Alphabet
        {
            get
            {
                // Null until OnActivityDataLoaded has stored the alphabet from the activity.
                if (!ObjectState.ContainsKey(FreeModeGlossaryAlphabetKeyName))
                    return null;
                return (Collection<string>)ObjectState[FreeModeGlossaryAlphabetKeyName];
            }
            set
            {
                ObjectState[FreeModeGlossaryAlphabetKeyName] = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///    This method sets help information on screen.
        /// </summary>
        /// <param name="activity">This is the activity which provide the help information.</param>
        private void SetHelpInfoOnScreen(ActivityGlossaryWithFamilies activity)
        {
            // Assumes the activity always carries an instruction; a null instruction throws on the
            // next line.
            var instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;

            // The helper caption is a fixed resource string; only the tip title, tip text and
            // detailed text vary with the activity.
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        #endregion

        #region Start point and load methods

        public Toolbar Toolbar
        {
            get { return tmmToolbar; }
        }
        /// <summary>
        /// Sets the title, tools and paging before any activity data is known; the data-dependent
        /// setting comes later in OnActivityDataLoaded.
        /// </summary>
        protected override void InitControlProperties()
        {
            //call base InitControlProperties method.
            base.InitControlProperties();

            //set activity title.
            lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_VOCABULARY_TO_KNOW");
            // ActivityTitle copies the localized label text, so both show the same resource
            // string.
            ActivityTitle = lblActivityTitle.Text;

            //initialize activity info
            activityInformation.ActivityControl = this;

            //Pedagogical Tools menu items
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            //init sub activity
            SubActivityVirtualPath = SubActivityControlPath;
            // One entry panel per page; the amount of data it shows is set separately.
            MaxSubActivityControlNumberPerPage = 1;
            SubActivityContainer = pnlSubActivity;


            //init ActivityExtender
            ActivityExtender = new ActivityExtender();
            // Reusing UniqueID ties the extender's ID to this control, keeping it distinct when
            // several controls are on one page.
            ActivityExtender.ID = UniqueID;
        }

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityGlossaryWithFamilies> e)
        {
            //call base OnActivityDataLoaded method.
            base.OnActivityDataLoaded(activityControl, e);

            //display activity data.
            SetHelpInfoOnScreen(e.ActivityInstance);

            // Families and alphabet go into page state so they are still there on later requests.
            LexicalFamilies = e.ActivityInstance.Families;

            Alphabet = e.ActivityInstance.Alphabet;

            //set all sub activites count per page is -1 to show all sub activity data in page.
            MaxSubActivityDataNumberPerPage = -1;
        }

        /// <summary>
        /// This override only calls the base handler.
        /// </summary>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityGlossary> e)
        {
            //call base OnSubActivityDataLoaded method.
            base.OnSubActivityDataLoaded(sender, e);
        }

        public override void LoadControls()
        {
            //call base LoadControl method.
            base.LoadControls();
            // Set after base.LoadControls, where ClientID is read for the extender.
            ActivityExtender.ActivityTitleClientId = lblActivityTitle.ClientID;
        }

        #endregion
    }
}
