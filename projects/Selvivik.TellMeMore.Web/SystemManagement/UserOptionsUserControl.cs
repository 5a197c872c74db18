/*
 * Builds the user-options screen for the signed-in pupil. It has sections for the user name,
 * personal details with licence numbers, speech recognition difficulty, written-expression rules,
 * interface language and discovery mode. On Init it names the callback processor for the extender
 * and hides the master page's language switch bar. On Load it sets texts, then loads the stored
 * options into properties, then fills the radio containers, and finally labels the discovery-mode
 * button. That order matters because the containers and the button read the properties the option
 * loading fills. The ClientPropertyName properties give the client script the ClientIDs of panels,
 * buttons and containers so it can find them in the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.WebControls.SystemManagement;
using AjaxControlToolkit;
using BpHosts = Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts.BpPupils;
using HostParams = Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using BpUsers = Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles.BpUsers;
using CommonUtility = Selvivik.TellMeMore.Web.Common.CommonUtility;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Web.SystemManagement;
using static Selvivik.TellMeMore.Paths;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using Types = Selvivik.Types;

    /// <summary>
    /// Server side of a script user control; the attribute names the client type and the embedded
    /// script file it is paired with, and the control renders its root as a div through the base
    /// constructor.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions",
    "Selvivik.TellMeMore.Web.Objects.UserControls.SystemManagement.UserOptions.UserOptions.js")]
    public class UserOptionsUserControl : ScriptUserControl
    {
        // css properties
        private const string CssClassSelected = "selected";
        /// <summary>
        /// CSS class names: "selected" is the default item class, "case" marks each
        /// interface-language item, "letter" is the default description class and the licence list
        /// item class, and "content" styles value labels and text spans.
        /// </summary>
        private const string CssClassCase = "case";
        private const string CssClassLetter = "letter";
        private const string CssClassContent = "content";

        /// <summary>
        /// Prefix for radio item server IDs; AddRadioButtonItem appends the item index, so the item
        /// with index 2 gets the ID "rbt2".
        /// </summary>
        private const string RadioButtonIdPrefix = "rbt";

        /// <summary>
        /// Href given to most save buttons, so following the link itself navigates nowhere.
        /// </summary>
        private const string EMPTY_JS_FUNCTION = "javascript:void(0)";

        /// <summary>
        /// Callback extender for this control; OnInit names its processor type and
        /// InitControlProperties sets its target to this control's ID.
        /// </summary>
        protected global::Selvivik.TellMeMore.Web.Common.BasePageExtender tmmCallbackExtender;

        #region User controls

        /// <summary>
        /// Controls bound from the markup; each of the four collapsible sections has an extender, a
        /// header panel with a Modify label, a content panel holding the choices, and a save
        /// button.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.Label lblInfoTitle;

        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeUserName;
        protected global::System.Web.UI.WebControls.Label lblIdTitle;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.Panel pnlUserNameHeader;
        protected global::System.Web.UI.WebControls.Label lblModifyUserName;
        protected global::System.Web.UI.WebControls.Panel pnlUserNameContent;
        protected global::System.Web.UI.WebControls.Label lblNewUserNameTitle;
        protected global::Selvivik.Web.WebControls.SelvivikButton tmmSaveUserName;

        protected global::System.Web.UI.WebControls.Label lblPersonalInfoTitle;
        protected global::System.Web.UI.WebControls.Label lblPersonalInfoDesc;
        protected global::System.Web.UI.WebControls.Label lblLicenceNoTitle;
        protected global::System.Web.UI.WebControls.PlaceHolder phLicenceNo;

        protected global::System.Web.UI.WebControls.Label lblConfigurationTitle;

        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeSpeechReco;
        protected global::System.Web.UI.WebControls.Label lblSpeechReco;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoDifficultyLevelTitle;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoDifficultyLevel;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoStatusTitle;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoStatus;
        protected global::System.Web.UI.WebControls.Panel pnlSpeechRecoHeader;
        protected global::System.Web.UI.WebControls.Label lblModifySpeechReco;
        protected global::System.Web.UI.WebControls.Panel pnlSpeechRecoContent;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoDifficultyLevelDesc;
        /// <summary>
        /// Radio-item containers are filled in code by InitRadioButtonItemContainer, and their
        /// SelectedIndex carries the current choice.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer tmmSpeechRecoLevelContainer;
        protected global::System.Web.UI.WebControls.Label lblSpeechRecoStatusModifyTitle;
        protected global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer tmmSpeechRecoStatusContainer;
        protected global::Selvivik.Web.WebControls.SelvivikButton tmmSaveSpeechReco;

        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeRules;
        protected global::System.Web.UI.WebControls.Label lblRulesTitle;
        protected global::System.Web.UI.WebControls.Label lblRules;
        protected global::System.Web.UI.WebControls.Panel pnlRulesHeader;
        protected global::System.Web.UI.WebControls.Label lblModifyRules;
        protected global::System.Web.UI.WebControls.Panel pnlRulesContent;
        protected global::System.Web.UI.WebControls.Label lblModifyRulesDesc;
        protected global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer tmmRulesRadioButtonItemContainer;
        protected global::Selvivik.Web.WebControls.SelvivikButton tmmSaveRules;

        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeInterfaceLanguage;
        protected global::System.Web.UI.WebControls.Label lblInterfaceLanguageTitle;
        protected global::System.Web.UI.WebControls.Label lblInterfaceLanguage;
        protected global::System.Web.UI.WebControls.Panel pnlInterfaceLanguageHeader;
        protected global::System.Web.UI.WebControls.Label lblModifyInterfaceLanguage;
        protected global::System.Web.UI.WebControls.Panel pnlInterfaceLanguageContent;
        protected global::Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainer tmmInterfaceLanguageContainer;
        protected global::Selvivik.Web.WebControls.SelvivikButton tmmSaveInterfaceLanguage;

        protected global::System.Web.UI.WebControls.Label lblTunnelModeTitle;
        protected SelvivikButton tmmActivateTunnelMode;
        protected global::System.Web.UI.WebControls.Label lblTunnelModeDesc;

        #endregion

        #region properties

        /// <summary>
        /// ClientID of the callback extender, passed to the client script as callbackExtenderId so
        /// the script can locate it.
        /// </summary>
        [ClientPropertyName("callbackExtenderId"), ExtenderControlProperty]
        public string CallbackExtenderId
        {
            get { return tmmCallbackExtender.ClientID; }
        }

        /// <summary>
        /// Online registration address for its service type, turned into a client-usable URL by
        /// ResolveUrl.
        /// </summary>
        public string OnlineRegistration
        {
            get { return base.ResolveUrl(CommonUtility.GetUrlByServiceType(ServiceType.OnlineRegistration)); }
        }

        public string Modify
        {
            get { return LocalizationUtility.GetResourceString("STR_IT_MODIFY"); }
        }

        /// <summary>
        /// The properties that follow expose each section's collapsible extender, header and
        /// content panels, save button, choice container and summary label by ClientID, under the
        /// camel-case names given in ClientPropertyName.
        /// </summary>
        [ClientPropertyName("cpeUserNameId"), ExtenderControlProperty]
        public string CpeUserNameId { get { return cpeUserName.ClientID; } }

        [ClientPropertyName("userNameHeaderId"), ExtenderControlProperty]
        public string UserNameHeaderId { get { return pnlUserNameHeader.ClientID; } }
        [ClientPropertyName("userNameContentId"), ExtenderControlProperty]
        public string UserNameContentId { get { return pnlUserNameContent.ClientID; } }
        [ClientPropertyName("userNameSaveButtonId"), ExtenderControlProperty]
        public string UserNameSaveButtonId { get { return tmmSaveUserName.ClientID; } }
        [ClientPropertyName("userNameLabelId"), ExtenderControlProperty]
        public string UserNameLabelId { get { return lblUserName.ClientID; } }

        [ClientPropertyName("cpeSpeechRecoId"), ExtenderControlProperty]
        public string CpeSpeechRecoId { get { return cpeSpeechReco.ClientID; } }
        [ClientPropertyName("speechRecoHeaderId"), ExtenderControlProperty]
        public string SpeechRecoHeaderId { get { return pnlSpeechRecoHeader.ClientID; } }
        [ClientPropertyName("speechRecoContentId"), ExtenderControlProperty]
        public string SpeechRecoContentId { get { return pnlSpeechRecoContent.ClientID; } }
        [ClientPropertyName("speechRecoSaveButtonId"), ExtenderControlProperty]
        public string SpeechRecoSaveButtonId { get { return tmmSaveSpeechReco.ClientID; } }
        [ClientPropertyName("speechRecoLevelContainerId"), ExtenderControlProperty]
        public string SpeechRecoLevelContainerId { get { return tmmSpeechRecoLevelContainer.ClientID; } }
        [ClientPropertyName("speechRecoLevelLabelId"), ExtenderControlProperty]
        public string SpeechRecoLevelLabelId { get { return lblSpeechRecoDifficultyLevel.ClientID; } }

        [ClientPropertyName("speechRecoStatusContainerId"), ExtenderControlProperty]
        public string SpeechRecoStatusContainerId { get { return tmmSpeechRecoStatusContainer.ClientID; } }

        [ClientPropertyName("cpeRulesId"), ExtenderControlProperty]
        public string CpeRulesId { get { return cpeRules.ClientID; } }
        [ClientPropertyName("rulesHeaderId"), ExtenderControlProperty]
        public string RulesHeaderId { get { return pnlRulesHeader.ClientID; } }
        [ClientPropertyName("rulesContentId"), ExtenderControlProperty]
        public string RulesContentId { get { return pnlRulesContent.ClientID; } }
        [ClientPropertyName("rulesSaveButtonId"), ExtenderControlProperty]
        public string RulesSaveButtonId { get { return tmmSaveRules.ClientID; } }
        [ClientPropertyName("rulesContainerId"), ExtenderControlProperty]
        public string RulesContainerId { get { return tmmRulesRadioButtonItemContainer.ClientID; } }
        [ClientPropertyName("rulesLabelId"), ExtenderControlProperty]
        public string RulesLabelId { get { return lblRules.ClientID; } }

        [ClientPropertyName("cpeInterfaceLanguageId"), ExtenderControlProperty]
        public string CpeInterfaceLanguageId { get { return cpeInterfaceLanguage.ClientID; } }
        [ClientPropertyName("interfaceLanguageHeaderId"), ExtenderControlProperty]
        public string InterfaceLanguageHeaderId { get { return pnlInterfaceLanguageHeader.ClientID; } }
        [ClientPropertyName("interfaceLanguageContentId"), ExtenderControlProperty]
        public string InterfaceLanguageContentId { get { return pnlInterfaceLanguageContent.ClientID; } }
        [ClientPropertyName("interfaceLanguageSaveButtonId"), ExtenderControlProperty]
        public string InterfaceLanguageSaveButtonId { get { return tmmSaveInterfaceLanguage.ClientID; } }
        [ClientPropertyName("interfaceLanguageContainerId"), ExtenderControlProperty]
        public string InterfaceLanguageContainerId { get { return tmmInterfaceLanguageContainer.ClientID; } }
        /// <summary>
        /// Returns UniqueID rather than ClientID, so the client receives the server naming path of
        /// the language container, which uses a different separator than the ClientID does.
        /// </summary>
        [ClientPropertyName("interfaceLanguageSwitchId"), ExtenderControlProperty]
        public string InterfaceLanguageSwitchId { get { return tmmInterfaceLanguageContainer.UniqueID; } }

        [ClientPropertyName("tunnelModeSaveButtonId"), ExtenderControlProperty]
        public string TunnelModeSaveButtonId { get { return tmmActivateTunnelMode.ClientID; } }

        /// <summary>
        /// Activate text; the deactivate text below is the alternative. OnLoad picks one of the two
        /// from DiscoveryMode, and both are passed to the client so the script has either label
        /// available.
        /// </summary>
        [ClientPropertyName("tunnelModeSaveButtonText"), ExtenderControlProperty]
        public string TunnelModeSaveButtonText { get { return LocalizationUtility.GetResourceString("STR_ACTIVATE_BUTTON"); } }
        [ClientPropertyName("tunnelModeSaveButtonAltText"), ExtenderControlProperty]
        public string TunnelModeSaveButtonAltText { get { return LocalizationUtility.GetResourceString("STR_DEACTIVATE_BUTTON"); } }


        /// <summary>
        /// Option values are copied in by InitUserOptions from the pupil's stored options; the
        /// radio containers read SpeechRecognitionThreshold and WrittenExpressionTolerance to set
        /// their selection.
        /// </summary>
        public int ChronometerDuration { get; set; }

        /// <summary>
        /// Read in OnLoad to choose the discovery button text, and also passed to the client as
        /// discoveryMode.
        /// </summary>
        [ClientPropertyName("discoveryMode"), ExtenderControlProperty]
        public bool DiscoveryMode { get; set; }

        public bool PlayBackgroundSounds { get; set; }
        public int  SpeechRecognitionThreshold { get; set; }
        public bool UseChronometer { get; set; }
        public int  WrittenExpressionTolerance { get; set; }
        #endregion

        #region Methods


        /// <summary>
        /// Sets localized texts and CSS classes and leaves every save button inactive. Apart from
        /// the course taken from the session, it reads no pupil options, so it can run before
        /// InitUserOptions.
        /// </summary>
        private void InitControlProperties()
        {
            // css
            lblUserName.CssClass = CssClassContent;

            // texts
            lblTitle.Text = LocalizationUtility.GetResourceString("STR_USER_OPTION_SCREEN_TITLE");
            lblInfoTitle.Text = LocalizationUtility.GetResourceString("STR_USER_OPTION_YOU_SECTION_TITLE");

            // modify user name
            lblIdTitle.Text = LocalizationUtility.GetResourceString("STR_YOUR_ID");
            lblModifyUserName.Text = LocalizationUtility.GetResourceString("STR_IT_MODIFY");
            lblNewUserNameTitle.Text = LocalizationUtility.GetResourceString("STR_FILL_YOUR_NEW_ID");
            tmmSaveUserName.SetText(LocalizationUtility.GetResourceString("STR_DLG_VALIDER"));
            // This button's inactive class is "disabledbuttonIcon", while the other save buttons
            // use "buttonIcon".
            tmmSaveUserName.SetInactiveCssClass("disabledbuttonIcon");
            tmmSaveUserName.SetNavigateHref(EMPTY_JS_FUNCTION);
            tmmSaveUserName.SetActive(false);

            // personal informations
            lblPersonalInfoTitle.Text = LocalizationUtility.GetResourceString("STR_PERSONAL_INFOS");
            string courseName = string.Empty;
            // The course id comes from the session. When it equals SelvivikId.Empty, no product
            // lookup is made and the description is formatted with an empty course name.
            Types.SelvivikId courseId = new Types.SelvivikId(UserSession.GetSession(SessionType.ProductId));
            if (!courseId.Equals(Types.SelvivikId.Empty))
            {
                // Course settings are fetched in the interface culture, so the course name shown
                // follows the UI language.
                ProductSettings settings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, courseId);
                courseName = settings.CourseName;
            }
            // The resource string serves as a format pattern, with the course name, possibly
            // empty, as argument 0.
            lblPersonalInfoDesc.Text = string.Format(LocalizationUtility.GetResourceString("STR_PERSONAL_INFOS_DESCRIPTION"), courseName);
            lblPersonalInfoDesc.CssClass = CssClassContent;

            lblLicenceNoTitle.Text = LocalizationUtility.GetResourceString("STR_LICENCE_NUMBER_LIST");


            lblConfigurationTitle.Text = LocalizationUtility.GetResourceString("STR_USER_OPTION_CONFIGURATION_SECTION_TITLE");

            // speech recognition options
            lblSpeechRecoDifficultyLevel.CssClass = CssClassContent;
            // ---
            lblSpeechReco.Text = LocalizationUtility.GetResourceString("STR_CONFIGURATION_RECO_TITLE");
            lblSpeechRecoDifficultyLevelTitle.Text = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL");
            lblSpeechRecoStatusTitle.Text = LocalizationUtility.GetResourceString("STR_BIP_RECO");
            lblModifySpeechReco.Text = LocalizationUtility.GetResourceString("STR_IT_MODIFY");
            lblSpeechRecoDifficultyLevelDesc.Text = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL_DESCRIPTION");
            lblSpeechRecoDifficultyLevelDesc.CssClass = CssClassContent;
            lblSpeechRecoStatusModifyTitle.Text = LocalizationUtility.GetResourceString("STR_IT_MODIFY");
            tmmSaveSpeechReco.SetText(LocalizationUtility.GetResourceString("STR_APPLY_BUTTON"));
            tmmSaveSpeechReco.SetInactiveCssClass("buttonIcon");
            tmmSaveSpeechReco.SetActive(false);
            tmmSaveSpeechReco.SetNavigateHref(EMPTY_JS_FUNCTION);

            // fill rules
            lblRules.CssClass = CssClassContent;
            // ---
            lblRulesTitle.Text = LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_TITLE");
            lblModifyRules.Text = LocalizationUtility.GetResourceString("STR_IT_MODIFY");
            lblModifyRulesDesc.Text = LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_DESCRIPTION");
            tmmSaveRules.SetText(LocalizationUtility.GetResourceString("STR_APPLY_BUTTON"));
            tmmSaveRules.SetInactiveCssClass("buttonIcon");
            tmmSaveRules.SetActive(false);
            tmmSaveRules.SetNavigateHref(EMPTY_JS_FUNCTION);


            // interface language
            lblInterfaceLanguage.CssClass = CssClassContent;
            // ---
            lblInterfaceLanguageTitle.Text = LocalizationUtility.GetResourceString("STR_INTERFACE_LANGUAGE_DESCRIPTION");
            lblModifyInterfaceLanguage.Text = LocalizationUtility.GetResourceString("STR_IT_MODIFY");
            tmmSaveInterfaceLanguage.SetText(LocalizationUtility.GetResourceString("STR_APPLY_BUTTON"));
            tmmSaveInterfaceLanguage.SetInactiveCssClass("buttonIcon");
            tmmSaveInterfaceLanguage.SetActive(false);
            // Unlike the other save buttons, this one carries its own script: it finds the client
            // component registered under the language container's ClientID with $find and calls
            // its changeLanguage function.
            tmmSaveInterfaceLanguage.SetNavigateHref("javascript:$find('"+InterfaceLanguageContainerId+"').changeLanguage();");


            // discovery mode
            lblTunnelModeTitle.Text = LocalizationUtility.GetResourceString("STR_DISCOVER_MODE");
            lblTunnelModeDesc.Text = LocalizationUtility.GetResourceString("STR_DISCOVER_MODE_DESCRIPTION");
            lblTunnelModeDesc.CssClass = CssClassContent;
            tmmActivateTunnelMode.SetInactiveCssClass("buttonIcon");
            tmmActivateTunnelMode.SetActive(false);
            tmmActivateTunnelMode.SetNavigateHref(EMPTY_JS_FUNCTION);


            // Attaches the callback extender to this control through its server ID.
            tmmCallbackExtender.TargetControlID = this.ID;
        }


        /// <summary>
        /// Radio group names; items in a container that share one of these names form a single
        /// choice group.
        /// </summary>
        private struct ItemGroupName
        {
            public const string SpeechRecoLevel = "speechRecoLevel";
            public const string SpeechRecoStatus = "speechRecoStatus";
            public const string Rules = "rules";
            public const string ChronometerStatus = "chronometerStatus";
            public const string ChronometerTime = "chronometerTime";
            public const string InterfaceLanguage = "language";
        }


        /// <summary>
        /// Shared source of difficulty texts, used both for the radio items and for the summary
        /// label in SetSpeechRecoLevel, so the two always show the same wording.
        /// </summary>
        private SpeechRecoLevelText speechRecoLevel = new SpeechRecoLevelText();

        /// <summary>
        /// Fills the speech, rules and language containers and sets their selection. It depends on
        /// InitUserOptions having already loaded SpeechRecognitionThreshold and
        /// WrittenExpressionTolerance; if called earlier, both int properties are still 0 and index
        /// 0 would be selected.
        /// </summary>
        private void InitRadioButtonItemContainer()
        {
            // SpeechRecognition container
            AddRadioButtonItem(
                itemIndex: (int)RecoThreshold.Easy,
                itemText: speechRecoLevel.Easy,
                itemGroupName: ItemGroupName.SpeechRecoLevel,
                container: this.tmmSpeechRecoLevelContainer);

            AddRadioButtonItem(
                itemIndex: (int)RecoThreshold.Normal,
                itemText: speechRecoLevel.Normal,
                itemGroupName: ItemGroupName.SpeechRecoLevel,
                container: this.tmmSpeechRecoLevelContainer);

            AddRadioButtonItem(
                itemIndex: (int)RecoThreshold.Hard,
                itemText: speechRecoLevel.Hard,
                itemGroupName: ItemGroupName.SpeechRecoLevel,
                container: this.tmmSpeechRecoLevelContainer);

            AddRadioButtonItem(
               itemIndex: (int)RecoThreshold.VeryHard,
               itemText: speechRecoLevel.VeryHard,
               itemGroupName: ItemGroupName.SpeechRecoLevel,
               container: this.tmmSpeechRecoLevelContainer);

            // Each item's Index is its RecoThreshold value cast to int, so the stored threshold
            // number selects the item carrying that same Index.
            this.tmmSpeechRecoLevelContainer.SelectedIndex = this.SpeechRecognitionThreshold;

            // Rules container
            AddRadioButtonItem(
                itemIndex: (int)WrittenExpressionToleranceMode.Beginner,
                itemText: LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_BEGINNER_MODE"),
                itemDesc: LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_BEGINNER_MODE_DESCRIPTION"),
                value: string.Empty,
                itemClass: CssClassSelected,
                itemGroupName: ItemGroupName.Rules,
                container: this.tmmRulesRadioButtonItemContainer);

            AddRadioButtonItem(
                itemIndex: (int)WrittenExpressionToleranceMode.Expert,
                itemText: LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_EXPERT_MODE"),
                itemDesc: LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_EXPERT_MODE_DESCRIPTION"),
                value: string.Empty,
                itemClass: CssClassSelected,
                itemGroupName: ItemGroupName.Rules,
                container: this.tmmRulesRadioButtonItemContainer);

            // Same mapping as the speech container: the stored tolerance number selects the item
            // whose Index is that WrittenExpressionToleranceMode value.
            this.tmmRulesRadioButtonItemContainer.SelectedIndex = this.WrittenExpressionTolerance;

            InitInterfaceLanguageContainer();
        }


        /// <summary>
        /// Adds one item per available language in list order, using the list position as index and
        /// the language Id as value. GetInterfaceLanguage throws instead of returning an empty
        /// list, so at least one item is added.
        /// </summary>
        private void InitInterfaceLanguageContainer()
        {
            Collection<Types.InterfaceLanguage> interfaceLanguages = GetInterfaceLanguage();

            Types.InterfaceLanguage item = null;
            for (int i = 0, size = interfaceLanguages.Count; i < size; i++)
            {
                item = interfaceLanguages[i];

                string itemClass = string.Empty;
                string itemDescClass = string.Empty;

                // Closes each row of four: the 4th, 8th and later items, plus the last item of a
                // partial row, match here. With 6 languages, i = 3 and i = 5 match; with 8, i = 3
                // and i = 7 match.
                if ((i + 1) % 4 == 0 || (i == (size - 1) && size % 4 != 0))
                {
                    itemClass = "clear";
                    itemDescClass = "&nbsp";
                }

                // The itemDescClass variable is passed as the description text and itemClass as
                // the description class. Matching items therefore get description "&nbsp" and
                // class "clear", while the others get an empty description and the default
                // "letter" class.
                AddRadioButtonItem(
                    itemIndex: i,
                    itemText: item.Name,
                    itemDesc: itemDescClass,
                    itemDescClass: itemClass,
                    value: item.Id.ToString(CultureInfo.CurrentCulture),
                    itemClass: CssClassCase,
                    itemGroupName: ItemGroupName.InterfaceLanguage,
                    container: this.tmmInterfaceLanguageContainer);

                // Compares the current UI culture name with the language Id as text. A match
                // selects that item and puts its name in the summary label. With no match, nothing
                // is selected and the label keeps its markup text; with several matches, the last
                // one wins.
                if (CultureInfo.CurrentUICulture.ToString().Equals(item.Id.ToString()))
                {
                    this.tmmInterfaceLanguageContainer.SelectedIndex = i;
                    this.lblInterfaceLanguage.Text = item.Name;
                }
            }
        }


        /// <summary>
        /// Initialize the user's settings
        /// </summary>
        private void InitUserOptions()
        {
            // Loads the options stored for the current user, using the user ID as the pupil ID. It
            // copies them into the properties that SetSpeechRecoLevel, the radio containers and
            // OnLoad read later.
            Types.SelvivikId pupilId = new Types.SelvivikId(UserContext.UserId);
            HostParams.PupilTellMeMoreOptions options = BpHosts.Instance.GetPupilTellMeMoreOptions(pupilId);
            this.SpeechRecognitionThreshold = (int)options.SpeechRecognitionThreshold;
            this.WrittenExpressionTolerance = options.WrittenExpressionTolerance;
            this.ChronometerDuration = options.ChronometerDuration;
            this.UseChronometer = options.UseChronometer;
            this.PlayBackgroundSounds = options.PlayBackgroundSounds;
            this.DiscoveryMode = options.DiscoveryMode;

            PupilTellMeMoreOptions_ tmmOptions = new PupilTellMeMoreOptions_();
            tmmOptions.SpeechRecognitionThreshold = this.SpeechRecognitionThreshold;
            tmmOptions.WrittenExpressionTolerance = this.WrittenExpressionTolerance;
            tmmOptions.ChronometerDuration = this.ChronometerDuration;
            tmmOptions.UseChronometer = this.UseChronometer;
            tmmOptions.PlayBackgroundSounds = this.PlayBackgroundSounds;
            tmmOptions.DiscoveryMode = this.DiscoveryMode;

            // The summary labels show the user name and the current tolerance text; a tolerance
            // value other than Beginner or Expert leaves the rules label empty.
            this.lblUserName.Text = BpUsers.Instance.GetUserName(pupilId);
            this.lblRules.Text = GetWrittenExpressionToleranceText(this.WrittenExpressionTolerance);

            // Must follow the assignment of SpeechRecognitionThreshold above, because the label
            // text is chosen from it.
            SetSpeechRecoLevel();

            // Adds one list item per non-empty licence number. For example, N becomes <li
            // class="letter"><span class=content>N</span></li>; null or empty entries are skipped.
            Collection<string> licenceNumbers = BpProductActivation.Instance.GetLicenseNumbers();
            HtmlGenericControl licenceElement;
            foreach (string licenceNo in licenceNumbers)
            {
                if (!string.IsNullOrEmpty(licenceNo))
                {
                    licenceElement = new HtmlGenericControl();
                    licenceElement.TagName = "li";
                    licenceElement.Attributes.Add("class", CssClassLetter);
                    licenceElement.InnerHtml = string.Format(
                        CultureInfo.CurrentUICulture,
                        "<span class={1}>{0}</span>",
                        licenceNo,
                        UserOptionsUserControl.CssClassContent);
                    phLicenceNo.Controls.Add(licenceElement);
                }
            }
        }


        /// <summary>
        /// Add a radio button to the container.
        /// </summary>
        /// <param name="itemIndex">radio button index.</param>
        /// <param name="itemText">radio button text.</param>
        /// <param name="itemGroupName">the radio button group name.</param>
        private void AddRadioButtonItem(int itemIndex, string itemText, string itemGroupName, RadioButtonItemContainer container)
        {
            // Short form: no description, an empty value and the "selected" item class.
            AddRadioButtonItem(itemIndex, itemText, string.Empty, string.Empty, CssClassSelected, itemGroupName, container);
        }


        private void AddRadioButtonItem(int itemIndex, string itemText, string itemDesc, string value, string itemClass, string itemGroupName, RadioButtonItemContainer container)
        {
            // Passes an empty description class, which the full overload replaces with "letter".
            AddRadioButtonItem(itemIndex, itemText, itemDesc, string.Empty, value, itemClass, itemGroupName, container);
        }


        /// <summary>
        /// Add a radio button to the container.
        /// </summary>
        /// <param name="itemIndex">radio button index.</param>
        /// <param name="itemText">radio button text.</param>
        /// <param name="itemGroupName">the radio button group name.</param>
        private void AddRadioButtonItem(int itemIndex, string itemText, string itemDesc, string itemDescClass, string value, string itemClass, string itemGroupName, RadioButtonItemContainer container)
        {
            // The item joins the container before its properties are set. Its ID is "rbt" plus the
            // index, so indexes must differ within a container for the IDs to differ.
            RadioButtonItem item = new RadioButtonItem();
            container.AddRadioButtonItem(item);

            // set properties of item
            item.Index = itemIndex;
            item.GroupName = itemGroupName;
            item.Text = itemText;
            item.Description = itemDesc;
            item.Value = value;
            item.CssClass = itemClass;
            item.DescriptionCssClass = string.IsNullOrEmpty(itemDescClass) ? UserOptionsUserControl.CssClassLetter : itemDescClass;
            // The client ID of the owning container is stored on each item, linking the item to
            // its container in the rendered page.
            item.ContainerId = container.ClientID;

            item.ID = string.Format(
                CultureInfo.InstalledUICulture,
                "{0}{1}",
                RadioButtonIdPrefix,
                itemIndex);
        }


        private void RegisterNow()
        {
        }


        /// <summary>
        /// Gets the interface language.
        /// </summary>
        /// <returns></returns>
        private Collection<Types.InterfaceLanguage> GetInterfaceLanguage()
        {
            // Returns the available interface languages or throws PresentationException. Every
            // failure first reports a localized message through MessageUtility.Error, and a null
            // or empty result counts as a failure too, so callers never receive an empty
            // collection.
            Collection<Types.InterfaceLanguage> interfaceLanguage = null;
            try
            {
                interfaceLanguage = BpSolution.Instance.GetAvailableInterfaceLanguages();
            }
            catch (FeatureAccessDeniedException accdExcpt)
            {
                // no access to function
                string message = LocalizationUtility.GetResourceString("TMP_MSG_NO_ACCESS_GET_INTERFACE_LANGUAGE");
                // Access-denied and data-source errors each get their own message, and the
                // original exception is kept as the inner exception of the rethrown one.
                MessageUtility.Error(this, message);
                throw new PresentationException(message, accdExcpt);
            }
            catch (DataSourceAccessException dataExcpt)
            {
                // server error
                string message = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, message);
                throw new PresentationException(message, dataExcpt);
            }
            catch (BusinessException excpt)
            {
                // Any other business exception reuses the general error message.
                string message = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, message);
                throw new PresentationException(message, excpt);
            }

            if ((interfaceLanguage == null) || interfaceLanguage.Count == 0)
            {
                string message = LocalizationUtility.GetResourceString("TMP_MSG_NO_AVAILABLE_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, message);
                throw new PresentationException(message);
            }

            return interfaceLanguage;
        }


        private void SetSpeechRecoLevel()
        {
            // Casts the stored number to RecoThreshold; a value that matches none of the four
            // cases leaves the difficulty label empty.
            RecoThreshold thresholdValue = (RecoThreshold)this.SpeechRecognitionThreshold;
            string resValue = string.Empty;
            switch (thresholdValue)
            {
                case RecoThreshold.Easy:
                    resValue = speechRecoLevel.Easy;
                    break;
                case RecoThreshold.Hard:
                    resValue = speechRecoLevel.Hard;
                    break;
                case RecoThreshold.Normal:
                    resValue = speechRecoLevel.Normal;
                    break;
                case RecoThreshold.VeryHard:
                    resValue = speechRecoLevel.VeryHard;
                    break;
                default:
                    break;
            }
            this.lblSpeechRecoDifficultyLevel.Text = resValue;
        }

        /// <summary>
        /// Maps a tolerance number to its localized label; any value other than Beginner or Expert
        /// gives an empty string.
        /// </summary>
        private string GetWrittenExpressionToleranceText(int mode)
        {
            string result = string.Empty;
            WrittenExpressionToleranceText expressionToleranceText = new WrittenExpressionToleranceText();

            switch ((WrittenExpressionToleranceMode)mode)
            {
                case WrittenExpressionToleranceMode.Beginner:
                    result = expressionToleranceText.BeginnerMode;
                    break;

                case WrittenExpressionToleranceMode.Expert:
                    result = expressionToleranceText.ExpertMode;
                    break;
            }

            return result;
        }


        #endregion

        #region events


        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UserOptionsUserControl()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// Raises the callbackevent from Web Ajax
        /// </summary>
        /// <param name="eventArgument"></param>
        protected override void RaiseCallbackEvent(string eventArgument)
        {
            base.RaiseCallbackEvent(eventArgument);
        }


        /// <summary>
        /// Raises the <seealso cref="WebControl.Init"/> event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The processor type and its assembly are named only as strings, so the compiler will
            // not catch a rename of either.
            tmmCallbackExtender.CallbackProcessorTypeName = "Selvivik.TellMeMore.Web.SystemManagement.UserOptionsProcessor";
            tmmCallbackExtender.CallbackProcessorAssemblyName = "Selvivik.TellMeMore.WebApplication";

            // hides the language switch panel
            Common.IMasterPage master = this.Page.Master as Selvivik.TellMeMore.Web.Common.IMasterPage;
            if (master != null)
            {
                master.LanguageSwitchBarVisible = false;
            }
        }


        /// <summary>
        /// Raises the <see cref="Control.Load"/> event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Order matters: texts first, then the stored options into properties, then the radio
            // containers, which read those properties for their selection.
            InitControlProperties();
            InitUserOptions();
            this.InitRadioButtonItemContainer();

            // When discovery mode is already on, the button shows the deactivate text; otherwise
            // it shows the activate text.
            string saveButtonText = this.DiscoveryMode ? TunnelModeSaveButtonAltText : TunnelModeSaveButtonText;
            this.tmmActivateTunnelMode.SetText(saveButtonText);
        }
    }
}
