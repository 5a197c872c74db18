/*
 * ASP.NET user control for the cultural cards activity. InitControlProperties runs through the
 * base and sets the title, the toolbar tools and a single-slot sub-activity panel; LoadControls
 * then hands the title's client id to the ActivityExtender created there. When activity data
 * arrives, OnActivityDataLoaded sets the translation button's visibility and stores the themes and
 * course language. OnPreRender finally points the translation button at the first sub-activity
 * control's client component. Themes, the current card and its text are kept in ObjectState under
 * the key constants below.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Types;
using Infragistics.WebUI.UltraWebChart;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class CulturalCardsActivityControl
        : ActivityControl<BpCulturalCards, ActivityCulturalCards, SubActivityCulturalCards>
    {
        #region Private Members

        /// <summary>
        /// Virtual path of the sub-activity user control that the base loads into pnlSubActivity.
        /// </summary>
        private const string CONTROL_VPATH_SUB_GRAMMAREXPLANATION = "~/Objects/UserControls/Learning/Training/CulturalCards/CulturalCardsSubActivityControl.ascx";

        const string TooltipOnButtonClass = "tooltipOnButton";

        /// <summary>
        /// Keys into ObjectState; each property getter checks ContainsKey first, so a key that was
        /// never set reads as a default instead of throwing.
        /// </summary>
        private const string CULTURALCARD_THEME_KEY = "culturalCardThemeKey";

        private const string CURRENT_LANGUAGE_TYPE_KEY = "CurrentLanguageTypeKey";

        private const string CURRENT_CULTURALCARD_TYPE_KEY = "CurrentCulturalCardKey";

        private const string CURRENT_CULTURALCARD_TEXT_TYPE_KEY = "CurrentCulturalCardTextKey";

        #endregion


        #region Public Properties

        /// <summary>
        /// Exposes the client id of the INFO screen helper so client script can locate that button.
        /// </summary>
        public string MoreInfoButtonID { get { return screenHelper.ClientID; } }

        public string CourseLanguageId { get; set; }

        /// <summary>
        /// Null until OnActivityDataLoaded stores the activity's themes.
        /// </summary>
        public Collection<Theme> Themes
        {
            get
            {
                if (ObjectState.ContainsKey(CULTURALCARD_THEME_KEY))
                {
                    return (Collection<Theme>)ObjectState[CULTURALCARD_THEME_KEY];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                ObjectState[CULTURALCARD_THEME_KEY] = value;
            }
        }

        /// <summary>
        /// Null when no card has been stored yet.
        /// </summary>
        public SelvivikId CurrentCulturalCard
        {
            get
            {
                if (ObjectState.ContainsKey(CURRENT_CULTURALCARD_TYPE_KEY))
                {
                    return (SelvivikId)ObjectState[CURRENT_CULTURALCARD_TYPE_KEY];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                ObjectState[CURRENT_CULTURALCARD_TYPE_KEY] = value;
            }
        }

        /// <summary>
        /// Reads as an empty string, not null, when nothing has been stored.
        /// </summary>
        public string CurrentCulturalCardText
        {
            get
            {
                if (ObjectState.ContainsKey(CURRENT_CULTURALCARD_TEXT_TYPE_KEY))
                {
                    return (string)ObjectState[CURRENT_CULTURALCARD_TEXT_TYPE_KEY];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ObjectState[CURRENT_CULTURALCARD_TEXT_TYPE_KEY] = value;
            }
        }

        public string ActivityInformationClientId { get; set; }

        public string ClientToolbarId
        {
            get
            {
                return this.tmmToolbar.ClientID;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only the tip title and tip text come from the instruction, so it must not be null; every
        /// other text is a localized resource string.
        /// </summary>
        public void SetHelpInfoOnScreen(Instruction instruction, bool hasSound)
        {
            // Etichetta cattura attenzione
            lblInstruction.Text = LocalizationUtility.GetResourceString("STR_CULTURAL_CARDS_CATCHPHRASE");

            // Help Screen (bottone metacomunicativo INFO, in basso a destra)
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = LocalizationUtility.GetResourceString("STR_CULTURAL_CARDS_INSTRUCTION");

        }
        #endregion

        #region Library ActivityControl implementation

        protected override void InitControlProperties()
        {
            // The base runs first, so the values set below override whatever it assigns.
            base.InitControlProperties();

            // Elementi in alto
            this.lblActivityTitle.Text = LocalizationUtility.GetResourceString("STR_CULTURAL_CARDS");
            // The activity title reuses the already localized label text, so the two always match.
            this.ActivityTitle = this.lblActivityTitle.Text;

            // toolbar
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // subctivity container
            this.SubActivityVirtualPath = CONTROL_VPATH_SUB_GRAMMAREXPLANATION;
            // With one sub-activity per page, SubActivityControls[0] in OnPreRender is the only
            // sub-activity on the page.
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = this.pnlSubActivity;

            // salvataggio informazioni utente per repository
            this.ActivityExtender = new ActivityExtender();

            // Gives the information panel a reference back to this control and records its client
            // id for client-side use.
            this.activityInformation.ActivityControl = this;
            this.ActivityInformationClientId = this.activityInformation.ClientID;
        }

        public override void LoadControls()
        {
            // Depends on the ActivityExtender created in InitControlProperties; if LoadControls
            // ran before it, ActivityExtender would not yet exist.
            this.ActivityExtender.ActivityTitleClientId = this.lblActivityTitle.ClientID;
        }

        /// <summary>
        /// Update control data on screen
        /// </summary>
        /// <param name="activityControl"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityCulturalCards> e)
        {
            base.OnActivityDataLoaded(activityControl, e);

            // Both branches set the toolbar's Text translation item to match TranslationEnabled.
            // Either value is assigned explicitly, so no earlier visibility setting carries over.
            if (e.ActivityInstance.TranslationEnabled == false)
            {
                this.tmmToolbar.TranslationMenuItems.Text.Visible = false;
            }
            else
            {
                this.tmmToolbar.TranslationMenuItems.Text.Visible = true;
            }

            this.Themes = e.ActivityInstance.Themes;

            // Stored in a plain auto-property, not in ObjectState like Themes.
            CourseLanguageId = e.ActivityInstance.CourseLanguage;
        }

        public override void OnSubActivityDataLoaded( object sender,
                                                      SubActivityDataLoadedEventArgs<SubActivityCulturalCards> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // setto la lingua English...
            CulturalCardsSubActivityControl subControl = this.SubActivityControls[0] as CulturalCardsSubActivityControl;
            if (subControl != null)
            {
                subControl.CurrentLanguage = LanguageType.InterfaceLanguage;
                // With a sub-control ClientID of "sub1" the command becomes
                // "javascript:$find('sub1')._doTranslation();". This finds the client component by
                // id and calls its translation method.
                string translationCmd = string.Format(CultureInfo.CurrentCulture,
                    "javascript:$find('{0}')._doTranslation();", subControl.ClientID);

                this.tmmToolbar.TranslationMenuItems.Text.ClientClickedJSFunction = translationCmd;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        #endregion
    }
}
