using System.Collections.ObjectModel;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    ///    This class represents the glossary activity control.
    /// </summary>
    public partial class GlossaryActivityControl : ActivityControl<BpGlossary, ActivityGlossary, SubActivityGlossary>
    {
        #region Constants

        /// <summary>
        ///    This is the path of sub-activity control.
        /// </summary>
        private const string SubActivityControlPath = "~/Objects/UserControls/Learning/Training/Glossary/GlossarySubActivityControl.ascx";

        /// <summary>
        ///    This is the key name of levels.
        /// </summary>
        private const string GlossaryLevelsKeyName = "GlossaryLevelsKey";

        /// <summary>
        ///    This is the key name of lexical families.
        /// </summary>
        private const string GlossaryLexicalFamiliesKeyName = "GlossaryLexicalFamiliesKey";

        /// <summary>
        ///    This is the key name of alphabet.
        /// </summary>
        private const string GlossaryAlphabetKeyName = "GlossaryAlphabetKey";

        #endregion

        #region Properties

        /// <summary>
        ///    This property gets or sets alphabet.
        /// </summary>
        public Collection<string> Alphabet
        {
            get
            {
                // Returns null until OnActivityDataLoaded has stored the alphabet.
                if (!ObjectState.ContainsKey(GlossaryAlphabetKeyName))
                    return null;
                return (Collection<string>)ObjectState[GlossaryAlphabetKeyName];
            }
            set
            {
                ObjectState[GlossaryAlphabetKeyName] = value;
            }
        }

        /// <summary>
        ///    This property gets or sets levels.
        /// </summary>
        public Collection<LibraryLevelName> Levels
        {
            get
            {
                if (!ObjectState.ContainsKey(GlossaryLevelsKeyName))
                    return null;
                // The cast assumes only the Levels setter writes this key.
                return (Collection<LibraryLevelName>)ObjectState[GlossaryLevelsKeyName];
            }
            set
            {
                // Storing null keeps the key, so the getter returns null through the cast rather
                // than the missing-key branch.
                ObjectState[GlossaryLevelsKeyName] = value;
            }
        }

        /// <summary>
        ///    This property gets or sets lexical families.
        /// </summary>
        public LexicalFamily LexicalFamilies
        {
            get
            {
                if (!ObjectState.ContainsKey(GlossaryLexicalFamiliesKeyName))
                    return null;
                return (LexicalFamily)ObjectState[GlossaryLexicalFamiliesKeyName];
            }
            set
            {
                ObjectState[GlossaryLexicalFamiliesKeyName] = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///    This method sets help information on screen.
        /// </summary>
        /// <param name="activity">This is the activity which provide the help information.</param>
        private void SetHelpInfoOnScreen(ActivityGlossary activity)
        {
            // Assumes the activity always carries an instruction; a null instruction throws on the
            // next line.
            var instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;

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
        /// Unlike the free mode control, the per-page data count is fixed here from
        /// SubActivityCount, not in OnActivityDataLoaded.
        /// </summary>
        protected override void InitControlProperties()
        {
            //call base InitControlProperties method.
            base.InitControlProperties();

            // The title is read once and given to both the label and ActivityTitle so the two
            // match.
            string title = LocalizationUtility.GetResourceString("STR_GLOSSARY");

            //set activity title.
            lblActivityTitle.Text = title;
            ActivityTitle = title;

            //initialize activity info
            activityInformation.ActivityControl = this;

            //Pedagogical Tools menu items
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            //init sub activity
            SubActivityVirtualPath = SubActivityControlPath;
            // One entry panel per page.
            MaxSubActivityControlNumberPerPage = 1;
            // Takes SubActivityCount as it stands while InitControlProperties runs, so a count
            // that changes afterwards does not update this limit.
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            SubActivityContainer = pnlSubActivity;


            //init ActivityExtender
            ActivityExtender = new ActivityExtender();
            // Reusing UniqueID ties the extender's ID to this control, keeping it distinct when
            // several controls are on one page.
            ActivityExtender.ID = UniqueID;
        }

        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityGlossary> e)
        {
            //call base OnActivityDataLoaded method.
            base.OnActivityDataLoaded(activityControl, e);

            // Levels, families and alphabet are stored after the base handler has run and before
            // the help text is set.
            Levels = e.ActivityInstance.Levels;
            LexicalFamilies = e.ActivityInstance.Families;
            Alphabet = e.ActivityInstance.Alphabet;

            //display activity data.
            SetHelpInfoOnScreen(e.ActivityInstance);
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
