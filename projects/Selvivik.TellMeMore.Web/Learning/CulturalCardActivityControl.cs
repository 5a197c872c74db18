/*
 * Drives a cultural card activity page. It sets the title, the toolbar tools and the instruction
 * help, and loads a single cultural card sub activity control into pnlSubActivity.
 * InitControlProperties configures the base activity before any data arrives: the sub control
 * path, one control per page, the container and the extender. OnActivityDataLoaded toggles the
 * text translation item. OnSubActivityDataLoaded feeds the first sub control its data and points
 * the toolbar translation item at that control's client script, except in Portfolio mode, where no
 * sub control is wired.
 */
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;

using SelvivikWebControls = Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
public class CulturalCardActivityControl : ActivityControl<BpCulturalCard, ActivityCulturalCard,SubActivityCulturalCards>
{
    #region Constants
    /// <summary>
    /// Virtual path of the user control created for each sub activity. With one control per page,
    /// only the first is ever used.
    /// </summary>
    private const string CONTROL_VPATH_SUB_GRAMMAREXPLANATION = "~/Objects/UserControls/Learning/Training/CulturalCards/CulturalCardsSubActivityControl.ascx";
    #endregion
    private const string TooltipOnButtonClass = "tooltipOnButton";

    protected Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
    protected SelvivikWebControls.SelvivikLabel lblActivityTitle;
    protected Toolbar tmmToolbar;
    protected SelvivikWebControls.SelvivikLabel lblInstruction;
    protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
    protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
    protected System.Web.UI.WebControls.Panel pnlSubActivity;
    protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

    public string ImageTitle { get; set; }
    /// <summary>
    /// Filled in InitControlProperties from the activity information control's ClientID.
    /// </summary>
    public string ActivityInformationClientId { get; set; }

    #region Properties
    public string ClientToolbarId
    {
        get
        {
            return this.tmmToolbar.ClientID;
        }
    }
    #endregion

    public string MoreInfoButtonID
    {
        get { return this.screenHelper.ClientID; }
    }

	#region Public methods 
    /// <summary>
    /// Fills the instruction label and the help control. The tip title and text come from the
    /// instruction, and the detailed text uses the video variant when hasSound is true.
    /// </summary>
    public void SetHelpInfoOnScreen(Instruction instruction, bool hasSound)
    {
        lblInstruction.Text = LocalizationUtility.GetResourceString("STR_CULTURAL_CARD_CATCHPHRASE");
        screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
        screenHelper.CssClass = "screenHelper";

        screenHelper.TipTitle = instruction.TipTitle;
        screenHelper.TipText = instruction.TipText;
        screenHelper.DetailedText = LocalizationUtility.GetResourceString(hasSound ? "STR_CULTURAL_CARD_INSTRUCTION_Video" : "STR_CULTURAL_CARD_INSTRUCTION");
    }
	#endregion
    #region My Activities overriden methods
    #region Initial activity data load
    /// <summary>
    /// Initializes the Toolbars and Buttons css, title, tooltips...  
    /// </summary>
    protected override void InitControlProperties()
    {
           
        // The base initialisation runs before the settings below, so these values are applied
        // after it.
        base.InitControlProperties();
        this.LoadsSubActivitiesOnEachLoad = true;
        lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_CULTURAL_CARD");
        this.ActivityTitle = lblActivityTitle.Text;

        // The conjugation, grammar, pronunciation and play-sound tools are all shown for this
        // activity.
        this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
        this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
        this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
        this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

        base.SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;
        // Only one sub control per page, which is why OnSubActivityDataLoaded reads index 0 alone.
        base.MaxSubActivityControlNumberPerPage = 1;
        base.SubActivityContainer = pnlSubActivity;
        // LoadControls sets the title client id on this extender, so this method must run before
        // LoadControls.
        base.ActivityExtender = new Selvivik.TellMeMore.Web.Common.ActivityExtender();

        // Gives the information control a back reference to this activity and keeps its client id
        // for the page.
        activityInformation.ActivityControl = this;
        this.ActivityInformationClientId = this.activityInformation.ClientID;
    }

    public override void LoadControls()
    {
        base.ActivityExtender.ActivityTitleClientId = this.lblActivityTitle.ClientID;    
    }
    /// <summary>
    /// Handles the Click event of the TmmHelp control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void TmmHelp_Click( object sender, EventArgs e )
    {
    }

    /// <summary>
    /// Handles the Click event of the TmmTutor control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void TmmTutor_Click( object sender, EventArgs e )
    {
    }

    /// <summary>
    /// Called when [activity data loaded].
    /// </summary>
    /// <param name="activityControl">The activity control.</param>
    /// <param name="e">The <see cref="Selvivik.TellMeMore.Web.ActivityControl`3.LoadActivityDataEventArgs`1"/> instance containing the event data.</param>
    public override void OnActivityDataLoaded(
        object activityControl,
        LoadActivityDataEventArgs<ActivityCulturalCard> e)
    {
        base.OnActivityDataLoaded(activityControl, e);

        // The text translation item is shown only when the loaded activity enables translation.
        this.tmmToolbar.TranslationMenuItems.Text.Visible = e.ActivityInstance.TranslationEnabled;
    }

    /// <summary>
    /// Raises the <see cref="E:SubActivityDataLoaded"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The instance containing the event data.</param>
    public override void OnSubActivityDataLoaded(
        object sender,
        SubActivityDataLoadedEventArgs<SubActivityCulturalCards> e)
    {
        // The base handler runs even in Portfolio mode; only the wiring below is skipped.
        base.OnSubActivityDataLoaded(sender, e);

        // In "Portfolio" mode the sub control is not loaded.
        if (this.StartActivityParameter.Mode == NavigationMode.Portfolio)
        {
            return;
        }

        // A sub control of another type is ignored, which leaves the translation item's click
        // handler unchanged.
        CulturalCardsSubActivityControl culturalcardCtrl
            = e.SubActivityControls[0] as CulturalCardsSubActivityControl;

        if (culturalcardCtrl != null)
        {
            // The card opens in the course language. The translation item's click calls
            // _doTranslation on the card's client component, which $find locates by its ClientID.
            culturalcardCtrl.CurrentLanguage = LanguageType.CourseLanguage;
            culturalcardCtrl.LoadData(e.SubActivityDataCollection[0]);

            string translationOnClientClickedJSFunction = string.Format(
                CultureInfo.CurrentCulture,
                "javascript:$find('{0}')._doTranslation();",
                culturalcardCtrl.ClientID);

            this.tmmToolbar.TranslationMenuItems.Text.ClientClickedJSFunction = translationOnClientClickedJSFunction;
        }
        #endregion
    }
    #endregion
}
}
