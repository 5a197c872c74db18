/*
 * Drives a text-transformation exercise page, hosting its sub-activities one per page in
 * subActivityPanel under a header toolbar, a title, an instruction and a primary grammar-links
 * box. When activity data arrives, the activity's links are stored in ObjectState through
 * PrimaryLinks and the primary-level ones are bound to primaryGrammarLinks; InitControlProperties
 * binds from the same stored collection. When sub-activity data arrives, each created sub-activity
 * control is loaded with the data item at its index. That sub-activity then calls
 * SetHelpInfoOnScreen, replacing the default instruction text. The button handlers and
 * NavigateNextSubActivity move on through NextInstance or NextDifferentActivity.
 */
using System;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class TextTransformationActivityControl : ActivityControl<BpTextTransformation, ActivityTextTransformation, SubActivityTextTransformation>
    {
        #region Constants

        // Path to the sub-activity user control file

        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/TextTransformation/TextTransformationSubActivityControl.ascx";
        /// <summary>
        /// CSS class given to screenHelper in SetHelpInfoOnScreen.
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";      
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        #endregion

        #region Controls declarations

        protected TooltipControl tooltipOnButton;
        protected PrimaryGrammarLinks primaryGrammarLinks;
        protected Label titleLabel;
        protected SelvivikLabel messageLabel;
        protected Label instructionLabel;
        protected ScreenHelperControl screenHelper;
        protected Panel subActivityPanel;
        protected Toolbar tmmHeaderToolBar;
        protected ActivityInformation activityInformation;

        #endregion

        #region Properties

        /// <summary>
        /// Reference to tmmHeaderToolBar
        /// </summary>
        /// <remarks>We need to expose it so the activity page knows it when it's binding pedaological tools css Id</remarks>
        public Toolbar Toolbar { get { return tmmHeaderToolBar; } }

        /// <summary>
        /// Activity title
        /// </summary>
        public override string ActivityTitle
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Activity description
        /// </summary>
        public override string ActivityDescription
        {
            get
            {
                return instructionLabel.Text;
            }
            set
            {
                instructionLabel.Text = value;
            }
        }

        /// <summary>
        /// Holds the title of the first primary link whose title is not empty; once set,
        /// BindPrimaryLinks keeps it on later binds.
        /// </summary>
        private string PrimaryLinkTitle { get; set; }

        private string _linksKey = "Links";
        /// <summary>
        /// Backed by ObjectState under "Links". Returns null when the key is absent or when the
        /// stored value is not a Collection&lt;Link&gt;.
        /// </summary>
        public Collection<Link> PrimaryLinks
        {
            get
            {
                if (!ObjectState.ContainsKey(_linksKey))
                {
                    return null; 
                }
                else 
                {
                    return ObjectState[_linksKey] as Collection<Link>;
                }
            }
            set
            {
                ObjectState[_linksKey] = value;
            }
        }


        #endregion

        /// <summary>
        /// Called when activity is loaded
        /// </summary>
        /// <param name="control"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityTextTransformation> e)
        {
            try
            {
                // call base class method
                base.OnActivityDataLoaded(control, e);

                // set virtual path
                this.SubActivityVirtualPath = SUBACTIVITY_PATH;

                // Stored before binding so that InitControlProperties can bind the same links from
                // ObjectState.
                PrimaryLinks = e.ActivityInstance.Links;

                // bind button
                BindPrimaryLinks(PrimaryLinks);
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Called when sub activities are loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityTextTransformation> e)
        {
            try
            {
                base.OnSubActivityDataLoaded(sender, e);
                TextTransformationSubActivityControl subActivityControl = null;

                // The loop index pairs each control with the data item at the same position. A
                // control that is not a TextTransformationSubActivityControl is skipped, and its
                // data item is not loaded.
                for (int i = 0; i < e.SubActivityControls.Count; i++)
                {
                    // process sub activity
                    subActivityControl = e.SubActivityControls[i] as TextTransformationSubActivityControl;

                    if (subActivityControl != null)
                    {
                        subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                    }
                }
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Navigate to next sub activity
        /// </summary>
        public void NavigateNextSubActivity()
        {
            this.NextInstance();
        }

        /// <summary>
        /// Set ActivityControl presentation mode for Link mode
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // In link mode the title, instruction and toolbar are hidden, and help on words in the
            // toolbar is turned off.
            titleLabel.Visible = instructionLabel.Visible = tmmHeaderToolBar.Visible = false;
            tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }

        /// <summary>
        /// Load controls
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // Runs after base.LoadControls, so the title label's ClientID is known when it is
            // handed to the extender created in InitControlProperties.
            this.ActivityExtender.ActivityTitleClientId = titleLabel.ClientID;
        }

        /// <summary>
        /// Called from the sub-activity's LoadData. It replaces the default description set in
        /// InitControlProperties with the instruction's SyntheticText and fills the screen helper's
        /// tip and detail texts.
        /// </summary>
        public void SetHelpInfoOnScreen(Instruction instruction)
        {
            instructionLabel.Text = instruction.SyntheticText;
            
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Init control properties
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // Defaults from the resources; a loaded sub-activity later overwrites the description
            // through SetHelpInfoOnScreen.
            ActivityTitle = LocalizationUtility.GetResourceString("STR_TEXT_TRANSFORMATION");
            ActivityDescription = LocalizationUtility.GetResourceString("STR_TEXT_TRANSFORMATION_INSTRUCTION");

            this.SubActivityVirtualPath = SUBACTIVITY_PATH;
            this.SubActivityContainer = subActivityPanel;

            // Chained assignment that makes four pedagogical tool menu items visible.
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible =
                this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Exactly one sub-activity control is shown per page. The sub-activity's LoadControls
            // therefore reads only GetSubActivityData(0).
            this.MaxSubActivityControlNumberPerPage = 1;
            // The extender is created here, before its BehaviorID is handed to primaryGrammarLinks
            // and before LoadControls sets its title client ID.
            this.ActivityExtender = new ActivityExtender();
            this.ActivityExtender.ID = this.UniqueID;
            // ajouter un lien principal dans les exos qui sont implemente de TT
            primaryGrammarLinks.SetInstruction(LocalizationUtility.GetResourceString("STR_MAIN_GRAMMAR_POINT_OF_THE_EXERCICE"));
            primaryGrammarLinks.ActivityExtenderId = this.ActivityExtender.BehaviorID;

            // Given as the literal control ID of the panel, not its ClientID.
            tmmHeaderToolBar.ModeBottomElementId = "subActivityPanel";

            // ajouter un lien principal dans les exos qui sont implemente de TT
            BindPrimaryLinks(PrimaryLinks);

            // Initialize the html control with the class reference
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Handles btnNext.Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Only PresentationException is passed to ExceptionHandler; other exceptions
                // propagate.
                NextInstance();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Handles btnNextActivity.Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNextActivity_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves to another activity rather than to the next sub-activity;
                // PresentationException is handled as in BtnNext_Click.
                NextDifferentActivity();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Keeps only links whose level is Primary, in their original order. For example,
        /// [Secondary A, Primary B titled "X", Primary C titled "Y"] binds [B, C] with title "X".
        /// With a null collection nothing is bound. With no primary links, an empty collection is
        /// bound with whatever title is already stored, possibly null.
        /// </summary>
        private void BindPrimaryLinks(Collection<BusinessData.Content.Global.Link> links)
        {
            if (links == null)
            {
                return;
            }

            Collection<Link> linkItems = new Collection<Link>();
            foreach (Link link in links)
            {
                if (link.LevelOfLink == LinkLevel.Primary)
                {
                    linkItems.Add(link);
                    if (String.IsNullOrEmpty(PrimaryLinkTitle))
                    {
                        PrimaryLinkTitle = link.Title;
                    }
                }
            }
            primaryGrammarLinks.PrimaryLinkItems = linkItems;
            primaryGrammarLinks.SetPrimaryLinkTitle(PrimaryLinkTitle);
        }
    }
}
