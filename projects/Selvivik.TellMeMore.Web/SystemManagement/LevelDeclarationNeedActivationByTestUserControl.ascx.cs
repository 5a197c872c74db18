/*
 * Builds a screen where a learner picks a training level and, when a license requires it,
 * activates levels before training. LoadData reads a license key, gets a test result, maps it to a
 * suggested level and refills the level list. Each level in the list is marked as activated, to be
 * activated or selected. PageDefinition then sets one of the screen flags isUI6CD, isUI6IJ,
 * isUI6EF or isUI6GH, or none. ContextSetting, SetMenu, SetSiteMapView and the button handlers
 * read these flags to choose texts, menu entries and redirect targets. Page_Load loads data and
 * wires events, a list selection change reloads the data, and OnPreRender applies texts, the menu
 * and error state last.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Entry;
namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// UI8AB.Limited-trial test desktop setting screen of UI .It provide users to change level.
    /// </summary>
    public class LevelDeclarationNeedActivationByTestUserControl : Common.UserControl
    {
        /// <summary>
        /// CSS class names given to the two dialogs, the buttons, the level change menu and the
        /// test result tip.
        /// </summary>
        private const string CssPopWindow = "windowValidation";
        private const string CssActiveButton = "activate";
        private const string CssActiveButton2 = "enable";
        private const string CssLevelChangeButton = "levelChangeButton";
        private const string CssLevelChangeMenu = "grammarLinksPopUpMenu";
        private const string CssDisabledButton = "disable";
        private const string CssTestResultTip = "testResultat";
        /// <summary>
        /// Set in LoadData from the "lic" query value, or from RetrieveNotActivatedLicenseNumber
        /// when that value is null or empty. An empty key skips the activation branches in
        /// LoadData.
        /// </summary>
        private string licenseKey = string.Empty;
        /// <summary>
        /// Re-read from the product settings on every LoadData. When false, PageDefinition picks
        /// the isUI6CD screen and ActivateLevel skips every activation check.
        /// </summary>
        private bool mustActivate = true;

        /// <summary>
        /// If UI is UI6CD? 
        /// </summary>
        private bool isUI6CD;

        /// <summary>
        /// If UI is UI6IJ? 
        /// </summary>
        private bool isUI6IJ;

        /// <summary>
        /// If UI is UI6EF? 
        /// </summary>
        private bool isUI6EF;

        /// <summary>
        /// If UI is UI6GH? 
        /// </summary>
        private bool isUI6GH;
        /// <summary>
        /// Filled by ActivateLevels in ActivateLevel and handed to the key display page as the
        /// "actkey" query value in PageRedirect.
        /// </summary>
        private string activationKey = string.Empty;
        /// <summary>
        /// Cache for GetToActivateLevelNumber. Once it is non-empty it is returned as is, so it
        /// reflects levelToActivated as it was at the first call in a request.
        /// </summary>
        private string toActivateLevelNumber = string.Empty;
        /// <summary>
        /// Full level list from GetLevelList. Positions are the zero-based indexes used by the
        /// level list control, and the code expects a level's Number to be its index plus one (see
        /// FindLevelByIndex and RealTestResultLevelIndex).
        /// </summary>
        private Collection<Level> levels;
        /// <summary>
        /// Stays null in isUI6IJ mode unless the license was already activated; IsLevelActivated
        /// treats null as no level activated.
        /// </summary>
        private Collection<Level> activatedLevels;
        /// <summary>
        /// Levels the license key would activate. They drive the to-be-activated marks, the level
        /// number text and the ids sent to ActivateLevels.
        /// </summary>
        private Collection<Level> levelToActivated;
        /// <summary>
        /// Stays -1 until LoadData builds a level list, then holds the selected index that SetMenu
        /// and the acceptable-level checks read.
        /// </summary>
        private int currentLevelIndex = -1;
        /// <summary>
        /// Set by SelectIndexChanged from the level the user picked before confirming the
        /// information dialog. LoadData uses it when the selection is "-1".
        /// </summary>
        private int userSelectInactivatedLevelIndex;

        /// <summary>
        /// Set by HandleSpecificException. It stops the inactive-level popup and makes
        /// UserActionControl disable the activation button.
        /// </summary>
        private bool hasException = false;

        /// <summary>
        /// Controls declared in the markup; ASP.NET assigns these fields by matching their ids.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblPageTitle;
        protected global::System.Web.UI.WebControls.Label lblIntroduction;
        protected global::Selvivik.TellMeMore.WebControls.LevelListControl levelList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlLevelTitleArea;
        protected global::System.Web.UI.WebControls.Label lblLevelTitle;
        protected global::System.Web.UI.WebControls.Label lblLevelDescription;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnLevelSelect;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnPrevious;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnActiviteLevel;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnCancel;
        protected global::Selvivik.TellMeMore.WebControls.TestResultTipControl testResultTip;
        protected global::Selvivik.Web.WebControls.PopupMenu menuLevelSelect;
        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl informationMessageBox;

        #region Private Method

        /// <summary>
        /// Show Error Message.
        /// </summary>
        private void ShowErrorMessage(string title, string text)
        {
            // Every property of the error dialog is set before Show, so no title or text from an
            // earlier message carries over.
            this.errorMessageDialogue.CssClass = CssPopWindow;
            this.errorMessageDialogue.Title = title;
            this.errorMessageDialogue.Text = text;
            this.errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            this.errorMessageDialogue.Show();
        }

        /// <summary>
        /// Show Information.
        /// </summary>
        private void ShowInformation(string title, string text)
        {
            // A separate dialog from the error one, so UnactivatedLevelSelected can show or cancel
            // it on its own and SelectIndexChanged can recognise its postback by client id.
            this.informationMessageBox.CssClass = CssPopWindow;
            this.informationMessageBox.Title = title;
            this.informationMessageBox.Text = text;
            this.informationMessageBox.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            this.informationMessageBox.Show();
        }

        /// <summary>
        /// Page redirect.
        /// </summary>
        private void PageRedirect()
        {
            //UI6IJ
            if (isUI6IJ)
            {
                // In isUI6IJ mode the activation key goes in the query string, e.g.
                // "~/ActivationKeyDisplaying.aspx?actkey=" followed by the key. Response.Redirect
                // with one argument ends the request, so nothing after PageRedirect runs.
                Response.Redirect("~/ActivationKeyDisplaying.aspx" + string.Format(CultureInfo.CurrentCulture, "?{0}={1}", "actkey", activationKey));
            }
            else
            {
            Response.Redirect("~/TellMeMore/Learning/TrainingPage.aspx");
            }
        }

        /// <summary>
        /// Activate Level.
        /// </summary>
        private void ActivateLevel()
        {
            // The selected index as text; it must hold a whole number for the int.Parse calls
            // below.
            string index = this.levelList.SelectedLevelIndex;
            SelvivikId discipline = null;
            SelvivikId levelId = null;
            // Without the activation requirement the method goes straight to saving the level and
            // redirecting.
            if (this.mustActivate)
            {
                // With levels pending, all ids in levelToActivated go to one ActivateLevels call
                // with the license key, culture name and the parameter's email address.
                // levelToActivated must therefore be set when the count is above zero.
                if (this.levelList.CountOfToActivateLevel > 0)
                {
                    Collection<SelvivikId> levelIds = new Collection<SelvivikId>();

                    StartPersonalHomePageParameter param = (StartPersonalHomePageParameter)this.ObjectParameter;
                    foreach (Level level in levelToActivated)
                    {
                        levelIds.Add(level.Id);
                    }

                    activationKey = TMMEntryCatalogue.ActivateLevels(licenseKey, levelIds, CultureInfo.CurrentCulture.ToString(), param.EmailAddress);
                }
                else
                {
                    // With nothing to activate, choosing a level that is not yet activated stops
                    // here with an error, so no level is saved and no redirect happens.
                    if (!this.IsLevelActivated(levels[int.Parse(index, CultureInfo.CurrentCulture)]))
                    {
                        this.ShowErrorMessage(LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TITLE"), string.Format(
                        CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Test"), LocalizationUtility.GetResourceString("STR_SELVIVIK_WEB_SITE")));
                        return;
                    }
                }
            }

            StartPersonalHomePageParameter objParam = (StartPersonalHomePageParameter)this.ObjectParameter;
            //Save to database
            if (!isUI6IJ)
            {
                // Outside isUI6IJ mode, the chosen level is stored as the pupil's current level
                // for the default discipline. In isUI6IJ mode nothing is saved and only the
                // redirect with the key follows.
                discipline = CommonUtility.DefaultDisciplineId;
                levelId = levels[int.Parse(index, CultureInfo.CurrentCulture)].Id;
                TMMEntryCatalogue.SetPupilCurrentLevel(new SelvivikId(UserContext.UserId), discipline, levelId);
            }

            //To home page.
            PageRedirect();
        }

        /// <summary>
        /// LoadData.
        /// </summary>
        private void LoadData()
        {
            // Culture name such as "fr-FR", passed to every catalogue call below.
            string culture = CultureInfo.CurrentCulture.ToString();

            this.licenseKey = string.Empty;
            this.licenseKey = Request.QueryString["lic"];

            TestResult result = null;
            // Discipline id held in the session; it is used only to look up the last stored test
            // result.
            string discipline = UserSession.GetSession(SessionType.UserDisciplineSelect);
            int selectedIndex = 0;

            Level realTestResultLevel = null;
            Level initialLevel = null;

            this.mustActivate = TMMEntryCatalogue.GetProductSettings(culture).MustActivate;

            if (this.licenseKey == null || this.licenseKey.Length == 0)
            {
                this.licenseKey = TMMEntryCatalogue.RetrieveNotActivatedLicenseNumber();
            }

            // ----------<BusinessRuleValidationCode> Check 
            StartPersonalHomePageParameter param = (StartPersonalHomePageParameter)this.ObjectParameter;
            // Setting isUI6IJ this early makes the test result and activated-level lookups below
            // take the isUI6IJ path; PageDefinition sets it again later.
            if ("10".Equals(param.PreviousPage))
            {
                isUI6IJ = true;
            }

            try
            {
                //Check test result
                if (!isUI6IJ)
                {
                    // Latest SDL result for the user and the session discipline. A null result
                    // leaves no suggested level and no test result tip.
                    result = TMMEntryCatalogue.GetLastTestResult(new SelvivikId(UserContext.UserId), new SelvivikId(discipline), TestType.SDL);
                }
                else
                {
                    // In isUI6IJ mode a result is built only from the score in the page parameter,
                    // so the level mapping works without a stored result.
                    result = new TestResult();
                    result.TestType=TestType.SDL;
                    result.Score = param.TestResultScore;
                }


                if (result!=null)
                {
                    //Base test result to calculate the level that the user should go.
                    realTestResultLevel = TMMEntryCatalogue.GetPupilLevelFromTestResult(result, culture);
                }
                

                //Calculate the level to activate
                if (realTestResultLevel != null)
                {
                    // Level numbers are one-based and list indexes zero-based. A result level
                    // numbered 3 marks index 2 as the test result level and makes it the default
                    // selection.
                    this.levelList.RealTestResultLevelIndex = realTestResultLevel.Number - 1;

                    if (this.licenseKey.Length > 0)
                    {
                        // The initial level is looked up only when a license key exists; it is the
                        // starting point for levelToActivated below.
                        initialLevel = TMMEntryCatalogue.GetInitialLevelToActivateFromUserLevel(realTestResultLevel.Id, culture, this.licenseKey);
                    }

                    selectedIndex = realTestResultLevel.Number - 1;
                }

                //Get level list
                this.levels = TMMEntryCatalogue.GetLevelList();

                // "-1" is set by SelectIndexChanged after the user confirmed the inactive-level
                // dialog; the selection moves to the nearest activated level. For example, picking
                // index 4 with the nearest activated level at index 2 gives "2". No match gives
                // "-1", which leaves nothing selected.
                if (this.levelList.SelectedLevelIndex == "-1")
                {
                    SelvivikId id = levels[this.userSelectInactivatedLevelIndex].Id;
                    SelvivikId nearestActivatedLevelId = TMMEntryCatalogue.GetNearestActivatedLevelFromUserLevel(id, culture);
                    this.levelList.SelectedLevelIndex = this.GetLevelIndexByLevelId(nearestActivatedLevelId).ToString(CultureInfo.CurrentCulture);
                }

                // A selection already held by the list overrides the test result default.
                if (this.levelList.SelectedLevelIndex.Length > 0)
                {
                    selectedIndex = int.Parse(this.levelList.SelectedLevelIndex);
                }

                if (!isUI6IJ)
                {
                    //Get Activated levels
                    this.activatedLevels = TMMEntryCatalogue.GetActivatedLevels();
                }

                //Get Other User information
                if (this.licenseKey != null && this.licenseKey.Length != 0)
                {
                   
                    // For a key not yet activated, the list learns how many levels the key grants
                    // and levelToActivated is computed.
                    if (!TMMEntryCatalogue.CheckIfLicenseKeyHasAlreadyBeenActivated(this.licenseKey))
                    {
                        this.levelList.CountOfToActivateLevel = TMMEntryCatalogue.GetNumberOfLevelsToActivate(this.licenseKey);

                        // On first display, with no selection yet, the levels start from the
                        // test-based initial level and the first one becomes the selection. A
                        // first level numbered 4 gives selectedIndex 3. The last argument is true
                        // only in isUI6IJ mode; levelToActivated must hold at least one level.
                        if (initialLevel != null && this.levelList.SelectedLevelIndex.Length == 0)
                        {
                            //levels to activate
                            if (!isUI6IJ)
                            {
                                this.levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(initialLevel.Id, culture, this.licenseKey, false);
                            }
                            else
                            {
                                this.levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(initialLevel.Id, culture, this.licenseKey, true);
                            }
                            selectedIndex = this.levelToActivated[0].Number - 1;
                        }
                        else if (this.levelList.SelectedLevelIndex.Length > 0)
                        {
                            //levels to activate
                            if (!isUI6IJ)
                            {
                              this.levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(FindLevelByIndex(selectedIndex), culture, this.licenseKey, false);
                            }
                            else
                            {
                                this.levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(FindLevelByIndex(selectedIndex), culture, this.licenseKey, true);
                            }

                        }
                    }
                    else if (!IsPostBack || Request.QueryString["lic"] == null)
                    {
                        // For an already activated key, on first display or when "lic" is absent,
                        // ActivateLevels is called with no level ids and an empty email. The
                        // returned key is stored for the license, the activated levels are
                        // reloaded, an error is shown and the session value is reset to
                        // SelvivikId.Empty.
                        string key = TMMEntryCatalogue.ActivateLevels(
                            this.licenseKey, new Collection<SelvivikId>(), CultureInfo.CurrentCulture.ToString(), string.Empty);
                        TMMEntryCatalogue.SetActivationKey(this.licenseKey, key);
                        this.activatedLevels = TMMEntryCatalogue.GetActivatedLevels();
                        this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_LICENSE_NUMBER_ALLREADY_ACTIVATED"));
                        UserSession.SetSession(SessionType.RetrievalActivationKeyLicenseNumber, SelvivikId.Empty);
                    }
                }

                if (this.levelList.SelectedLevelIndex.Length > 0)
                {
                    // Reads the selection again so a value set at the "-1" step is also picked up.
                    selectedIndex = int.Parse(this.levelList.SelectedLevelIndex, CultureInfo.CurrentCulture);
                }
            }
            catch (PresentationException ex)
            {
                // Only PresentationException is caught. Handled cases show a dialog and the rest
                // go to ExceptionHandler, and execution then continues with whatever state was
                // loaded before the failure.
                if (!this.HandleSpecificException(ex))
                {
                    ExceptionHandler.HandleException(ex);
                }
            }
            //Set result
            if (this.levels != null)
            {
                // The list is cleared before refilling because LoadData can run twice in one
                // postback, once from Page_Load and once from SelectIndexChanged.
                this.levelList.ClearItem();
                this.levelList.SelectedLevelIndex = selectedIndex.ToString(CultureInfo.CurrentCulture);

                foreach (Level level in this.levels)
                {
                    UNSelectableLevelItemControl item = new UNSelectableLevelItemControl();
                    item.Text = level.Name;
                    item.Number = level.Number;
                    item.IsActivated = this.IsLevelActivated(level);
                    item.IsToBeActivated = this.IsLevelToBeActivated(level);

                    // If selectedIndex matches no position (e.g. -1), no item is selected and the
                    // labels are not set here. ContextSetting then hides the title area on the
                    // default screen.
                    if (this.levels.IndexOf(level) == selectedIndex)
                    {
                        item.IsSelected = true;
                        this.lblLevelTitle.Text = level.Name;
                        this.lblLevelDescription.Text = level.Description;
                    }

                    this.levelList.AddItem(item);
                    this.levelList.AddLevelTitle(level.Name);
                    this.levelList.AddLevelDescription(level.Description);
                    this.levelList.MustActivate = mustActivate;
                }

                // Kept for SetMenu and the acceptable-level checks that run in OnPreRender.
                this.currentLevelIndex = selectedIndex;
            }

            // PageDefinition needs CountOfToActivateLevel and activatedLevels set above, and
            // UnactivatedLevelSelected needs the isUI6EF flag that PageDefinition sets, so this
            // order matters.
            this.PageDefinition();
            this.TestResultTipSetting(result);
            this.UnactivatedLevelSelected();
        }

        /// <summary>
        /// Excetpion Handle.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>return</returns>
        private bool HandleSpecificException(Exception ex)
        {
            // The flag is set even when the method returns false, so any caught
            // PresentationException disables the activation button.
            this.hasException = true;

            // Entry error codes are read two levels down the inner exception chain, and each known
            // code maps to one localized message. The discipline check below looks only one level
            // down.
            TellMeMoreEntryException exception = ex.InnerException.InnerException as TellMeMoreEntryException;
            if (exception != null)
            {
                if (exception.ErrorCode == TellMeMoreEntryErrorType.NotConnectServer)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_CANNOT_CONNECT_SERVER"));
                    return true;
                }

                if (exception.ErrorCode == TellMeMoreEntryErrorType.LicenseDownLose)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_LICENSE_IMPOSSIBLE"));
                    return true;
                }


                if (exception.ErrorCode == TellMeMoreEntryErrorType.ServerBusy)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_SERVER_BUSY"));
                    return true;
                }

                if (exception.ErrorCode == TellMeMoreEntryErrorType.WcfURLNotFind)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_URL_NOT_FOUND"));
                    return true;
                }

                if (exception.ErrorCode == TellMeMoreEntryErrorType.ActivationKeyDownLose ||
                    exception.ErrorCode == TellMeMoreEntryErrorType.ActivationKeyInvalid)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_ACTIVATION_KEY_IMPOSSIBLE"));
                    return true;
                }

                if (exception.ErrorCode == TellMeMoreEntryErrorType.ActivateFailed)
                {
                    this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_CANNOT_ACTIVATE_LICENSE"));
                    return true;
                }
            }

            if (ex.InnerException is ActivationKeyDoesNotContainDisciplineException)
            {
                this.ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_ANOTHER_PRODUCT_LICENSE"));
                return true;
            }

            // False tells the caller to pass the exception on to ExceptionHandler.
            return false;
        }

        /// <summary>
        /// Get level by test result.
        /// </summary>
        /// <param name="result">TestResult</param>
        /// <returns>Level</returns>
        private int GetLevelByTestResult(TestResult result)
        {
            // A null result gives -1 to tell it apart from a score.
            if (result == null)
            {
                return -1;
            }

            int value = 0;

            // The score's current-culture text is split on '.' and the fractional digits are
            // compared as a whole number. "3.7" gives 3 and 7, and 7 > 5 rounds up to 4; "3.5"
            // stays 3; "3.25" gives 25 and becomes 4. Text with no '.', such as "4" or "3,7",
            // returns 0.
            string scoreValue = result.Score.ToString(CultureInfo.CurrentCulture);
            string[] temp = scoreValue.Split('.');

            if (temp.Length > 1)
            {
                int integerScore = int.Parse(temp[0], CultureInfo.CurrentCulture);
                int decimalScore = int.Parse(temp[1], CultureInfo.CurrentCulture);

                if (decimalScore > 5)
                {
                    integerScore += 1;
                }

                value = integerScore;
            }

            return value;
        }

        /// <summary>
        /// Level Select Control Setting.
        /// </summary>
        private void SetLevelControl()
        {
            // The label client ids let the list's client script update the title and description.
            // The event is attached in Page_Load so it exists before postback events are raised.
            this.levelList.TitleElementId = this.lblLevelTitle.ClientID;
            this.levelList.DescriptionElementId = this.lblLevelDescription.ClientID;

            this.levelList.SelectIndexChanged += new EventHandler(this.SelectIndexChanged);
        }

        /// <summary>
        /// Set Button.
        /// </summary>
        private void SetButton()
        {
            // Each button starts inactive and gets its click handler here, on every request.
            this.btnActiviteLevel.SetInactiveCssClass(CssActiveButton);
            this.btnActiviteLevel.SetActive(false);
            this.btnActiviteLevel.Click += new EventHandler(this.ButtonActivate_Click);

            this.btnCancel.SetInactiveCssClass(CssActiveButton2);
            this.btnCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            this.btnCancel.SetActive(false);
            this.btnCancel.Click += new EventHandler(this.ButtonCancel_Click);

            this.btnLevelSelect.SetText(LocalizationUtility.GetResourceString("STR_CHANGE_LEVELS_TO_ACTIVATE_BUTTON"));
            this.btnLevelSelect.SetInactiveCssClass(CssLevelChangeButton);
            this.btnLevelSelect.SetActive(false);
            // The level change button never posts back: its href does nothing and its onclick
            // opens the popup menu by client id and returns false.
            this.btnLevelSelect.SetNavigateHref("javascript:void(0)");
            this.btnLevelSelect.Attributes.Add(
                "onclick",
                string.Format(CultureInfo.CurrentCulture, "$popupMenuManagerInstance().showMenu('{0}');return false;", this.menuLevelSelect.ClientID));

            this.btnPrevious.SetInactiveCssClass(CssActiveButton);
            this.btnPrevious.SetText(LocalizationUtility.GetResourceString("STR_PREVIOUS_BUTTON"));
            this.btnPrevious.SetActive(false);
            // Hidden by default; ContextSetting shows it again in isUI6IJ and isUI6GH modes, and
            // it runs later in OnPreRender.
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new EventHandler(this.ButtonPrevious_Click);
        }

        /// <summary>
        /// Set menu for changing shows levels.
        /// </summary>
        private void SetMenu()
        {
            // Cleared first because SetMenu runs on every render.
            this.menuLevelSelect.Items.Clear();

            this.menuLevelSelect.RelativeBerthAimClientId =
                this.btnLevelSelect.ClientID;

            this.menuLevelSelect.BerthPosition =
                BerthPosition.Bottom;
            this.menuLevelSelect.CssClass = CssLevelChangeMenu;

            PopupMenuItem privousMenuItem = new PopupMenuItem();
            privousMenuItem.UsePostBack = false;
            privousMenuItem.Text = LocalizationUtility.GetResourceString("STR_CHANGE_LEVELS_TO_ACTIVATE_BUTTON_easier");
            // Both entries run client script on the level list without a postback, moving the
            // selection one level easier or harder.
            privousMenuItem.ClientClickedJSFunction = string.Format(
                CultureInfo.CurrentCulture,
                "$find('{0}').selectPrivousLevel();",
                this.levelList.ClientID);
            PopupMenuItem nextMenuItem = new PopupMenuItem();
            nextMenuItem.UsePostBack = false;
            nextMenuItem.Text = LocalizationUtility.GetResourceString("STR_CHANGE_LEVELS_TO_ACTIVATE_BUTTON_harder");
            nextMenuItem.ClientClickedJSFunction = string.Format(
                CultureInfo.CurrentCulture,
                "$find('{0}').selectNextLevel();",
                this.levelList.ClientID);

            // The easier entry is disabled at index 0, or in isUI6GH mode when every lower level
            // is already activated.
            if (currentLevelIndex == 0 || AtTheFirstAcceptableLevel())
            {
                privousMenuItem.Disable = true;
            }

            // OnPreRender calls this even when loading failed; with no levels the entry is disabled.
            if (this.levels == null || currentLevelIndex == this.levels.Count - 1 || AtTheLastAcceptableLevel())
            {
                nextMenuItem.Disable = true;
            }

            this.menuLevelSelect.Items.Add(privousMenuItem);
            this.menuLevelSelect.Items.Add(nextMenuItem);
        }

        /// <summary>
        /// Deteminate if the level passed in has been activated.
        /// </summary>
        /// <param name="level">Level</param>
        /// <returns>If level has been activated.</returns>
        private bool IsLevelActivated(Level level)
        {
            // Matches by Id with a linear scan.
            if (this.activatedLevels == null)
            {
                return false;
            }

            foreach (Level l in this.activatedLevels)
            {
                if (l.Id.Equals(level.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Deteminate if the level passed in need to be activated.
        /// </summary>
        /// <param name="level">Level</param>
        /// <returns>If level need be activated.</returns>
        private bool IsLevelToBeActivated(Level level)
        {
            // A null or empty list means no level is marked for activation.
            if (this.levelToActivated == null || this.levelToActivated.Count == 0)
            {
                return false;
            }

            foreach (Level l in this.levelToActivated)
            {
                if (l.Id.Equals(level.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Find Level By Index.
        /// </summary>
        private SelvivikId FindLevelByIndex(int index)
        {
            // Converts the zero-based index to a one-based level number before matching, e.g.
            // index 0 finds the level numbered 1; returns SelvivikId.Empty when no level has that
            // number.
            index++;
            foreach (Level level in levels)
            {
                if (level.Number.Equals(index))
                {
                    return level.Id;
                }
            }

            return SelvivikId.Empty;
        }

        /// <summary>
        /// Context Setting.
        /// </summary>
        private void ContextSetting()
        {
            // Several flags can be true at once (isUI6IJ is set in LoadData before PageDefinition
            // runs), so the order of these checks decides the screen, and isUI6CD wins.
            if (isUI6CD)
            {
                //UI6C
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVEL_SELECTION_SCREEN_TITLE");

                this.lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_LEVEL_SELECTION_SCREEN_DESCRIPTION_Test");

                //UI6D
                this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_CONTINUE_MY_TRAINING_BUTTON"));
            }
            else if (isUI6IJ)
            {
                //UI6I
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE");

                //UI6J
                this.lblIntroduction.Text = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Test"), GetToActivateLevelNumber());

                //UI6K
                this.btnActiviteLevel.SetText(string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_AND_CATCH_KEY_BUTTON"), GetToActivateLevelNumber()));

                this.btnPrevious.Visible = true;
            }
            else if (isUI6EF)
            {
                //UI6E
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SECOND_USER_SCREEN_TITLE");

                //UI6F
                this.lblIntroduction.Text = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SECOND_USER_SCREEN_DESCRIPTION_Test"), LocalizationUtility.GetResourceString("STR_SELVIVIK_WEB_SITE"));
                
                this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_START_FORMATION_BUTTON"));
            }
            else if (isUI6GH)
            {
                //UI6G
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_SCREENS_TITLE");

                //UI6H
                this.lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_CONFIRMATION_TEST_DESCRIPTION");

                //UI6I
                this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_BUTTON"));
                
                this.btnPrevious.Visible = true;
            }
            else
            {
                //UI6A
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_TITLE");

                //UI6B
                this.lblIntroduction.Text = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Test"), GetToActivateLevelNumber());

                this.btnActiviteLevel.SetText(string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_AND_WORK_BUTTON"), GetToActivateLevelNumber()));

                // Hide level information
                if (this.lblLevelTitle.Text.Length == 0)
                {
                    this.pnlLevelTitleArea.Style.Add(HtmlTextWriterStyle.Display, "none");
                }
            }
        }

        /// <summary>
        /// Forbid to select inactivated level when preptemory user.
        /// </summary>
        /// <param name="selectedIndex">Integer</param>
        private void ForbidToSelectedInactivatedLevel(int selectedIndex)
        {
            // Applies only without a license key; the level at selectedIndex must exist in levels.
            if (this.licenseKey == null || this.licenseKey.Length == 0)
            {
                //Only Activiate Level.
                if (!this.IsLevelActivated(this.levels[selectedIndex]))
                {
                    this.btnActiviteLevel.Disabled = true;
                }
            }
        }

        /// <summary>
        /// Direct after cancel action.
        /// </summary>
        private void DirectAfterCancelAction()
        {
            // isUI6IJ and isUI6GH leave through DirectToLoginPage; every other mode returns to the
            // learning default page.
            if (isUI6IJ)
            {
                TMMEntryCatalogue.DirectToLoginPage();
            }
            else if (isUI6GH)
            {
                TMMEntryCatalogue.DirectToLoginPage();
            }
            else
            {
                Response.Redirect("~/TellMeMore/Learning/Default.aspx");
            }
        }

        /// <summary>
        /// Direct To Previous.
        /// </summary>
        private void DirectToPrevious()
        {
            // Only isUI6IJ and isUI6GH have a target, which matches the modes where ContextSetting
            // shows the Previous button; otherwise the postback simply renders the page again.
            if (isUI6IJ)
            {
                Response.Redirect("~/RetrievalOfActivationKey.aspx");
            }
            else if (isUI6GH)
            {
                Response.Redirect("~/TellMeMore/SystemManagement/TMMEntry/LicenceKeyForNewLevels.aspx");
            }

        }
        /// <summary>
        /// Page Definition.
        /// </summary>
        private void PageDefinition()
        {
            // The first matching rule wins: no activation required gives isUI6CD; PreviousPage
            // "10" gives isUI6IJ; zero levels to activate gives isUI6EF; pending levels with at
            // least one activated gives isUI6GH. Pending levels with none activated set no flag,
            // so the default screen is used.
            if (!this.mustActivate)
            {
                this.isUI6CD = true;
                return;
            }

            StartPersonalHomePageParameter param = (StartPersonalHomePageParameter)this.ObjectParameter;
            if ("10".Equals(param.PreviousPage))
            {
                isUI6IJ = true;
                return;
            }

            if (levelList.CountOfToActivateLevel == 0)
            {
                //User without activation key first time UI8E
                this.isUI6EF = true;
                return;
            }
           
            if (levelList.CountOfToActivateLevel > 0 && (this.activatedLevels != null && this.activatedLevels.Count > 0))
            {
                this.isUI6GH = true;
                return;
            }
        }

        /// <summary>
        /// TestResultTip Setting.
        /// </summary>
        private void TestResultTipSetting(TestResult testResult)
        {
            // Without a result the tip keeps its markup state.
            if (testResult == null)
            {
                return;
            }

            this.testResultTip.CssClass = CssTestResultTip;
            // The tip is tied to the client element with id "liTestResultItem", and the score
            // fills the placeholder of STR_TEST_RESULT_NUMBER.
            this.testResultTip.TargetObjectId = "liTestResultItem";
            this.testResultTip.Text = LocalizationUtility.GetResourceString("STR_TEST_RESULT_REPORT_LABEL") + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
            this.testResultTip.ScoreValue = string.Format(LocalizationUtility.GetResourceString("STR_TEST_RESULT_NUMBER"), testResult.Score.ToString(CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// At the first acceptable level.
        /// </summary>
        /// <returns>Booer</returns>
        private bool AtTheFirstAcceptableLevel()
        {
            // Outside isUI6GH mode only index 0 counts as first. In that mode the result is true
            // when every level below the current one is activated, e.g. current index 3 with
            // indexes 0 to 2 activated disables the easier entry.
            if (currentLevelIndex == 0)
            {
                return true;
            }

            if (!isUI6GH)
            {
                return false;
            }

            for (int i = currentLevelIndex - 1; i > -1; i--)
            {
                if (!this.IsLevelActivated(this.levels[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// At the last acceptable level.
        /// </summary>
        /// <returns>Bool</returns>
        private bool AtTheLastAcceptableLevel()
        {
            // Mirror of AtTheFirstAcceptableLevel. It needs levels to be set, which SetMenu
            // ensures by checking null first.
            if (this.currentLevelIndex == this.levels.Count - 1)
            {
                return true;
            }

            if (!isUI6GH)
            {
                return false;
            }

            for (int i = this.currentLevelIndex + 1; i < this.levels.Count; i++)
            {
                if (!this.IsLevelActivated(this.levels[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// GetToActivateLevelNumber
        /// </summary>
        /// <returns>String</returns>
        private string GetToActivateLevelNumber()
        {
            // The list is built once per request, e.g. levels numbered 2, 3 and 4 give "2,3,4,"
            // and then the trailing comma is removed, giving "2,3,4". No levels give "".
            if (this.toActivateLevelNumber.Length > 0)
            {
                return this.toActivateLevelNumber;
            }

            if (this.levelToActivated != null && this.levelToActivated.Count > 0)
            {
                foreach (Level level in this.levelToActivated)
                {
                    this.toActivateLevelNumber = this.toActivateLevelNumber + level.Number;
                    this.toActivateLevelNumber += ",";
                }
            }

            if (this.toActivateLevelNumber.Length > 0)
            {
                this.toActivateLevelNumber = this.toActivateLevelNumber.Remove(this.toActivateLevelNumber.Length - 1);
            }

            return this.toActivateLevelNumber;
        }

        /// <summary>
        /// Acts only on the isUI6EF screen. It opens the information box for an inactive selection,
        /// or cancels one still pending once the selection is activated.
        /// </summary>
        private void UnactivatedLevelSelected()
        {
            //UI6E and UI6F
            if (isUI6EF)
            {
                string index = this.levelList.SelectedLevelIndex;
                if (index.Length == 0)
                {
                    return;
                }
                int i = int.Parse(index, CultureInfo.CurrentCulture);

                // Stops when no level list was loaded or the index lies outside it, so the lookup
                // below is not reached for those values.
                if (this.levels == null || i < 0 || i > this.levels.Count)
                {
                    return;
                }

                // IsPostBackMode lets the box's confirmation post back; SelectIndexChanged treats
                // a postback whose event argument is this box's client id as that confirmation.
                if (!IsLevelActivated(this.levels[i]) && !hasException)
                {
                    this.ShowInformation(LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TITLE"), string.Format(
                     CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Notification"), LocalizationUtility.GetResourceString("STR_SELVIVIK_WEB_SITE")));
                    this.informationMessageBox.IsPostBackMode = true;
                }
                else
                {
                    if (informationMessageBox.IsPostBackMode)
                    {
                        informationMessageBox.CancelPop();
                    }
                }
            }
        }

        /// <summary>
        /// GetLevelIndexByLevelId.
        /// </summary>
        private int GetLevelIndexByLevelId(SelvivikId levelId)
        {
            // Returns the zero-based position of the level with that id, or -1 when there is no
            // list or no match.
            if (levels == null)
            {
                return -1;
            }

            foreach (Level level in levels)
            {
                if (level.Id.Equals(levelId))
                {
                    return levels.IndexOf(level);
                }
            }

            return -1;
        }

        /// <summary>
        /// Set Site Map.
        /// </summary>
        private void SetSiteMapView()
        {
            // isUI6CD and isUI6GH have their own site map nodes, and every other mode, isUI6IJ
            // included, uses LevelDeclaration. It runs in Page_Load, so a reload from
            // SelectIndexChanged does not change the node.
            if (isUI6CD)
            {
                ((SelvivikSiteMapProvider)SiteMap.Provider).SetCurrentNode(SiteMapNodeKey.TestTheIntroduction.ToString());
            }
            else if (isUI6GH)
            {
                ((SelvivikSiteMapProvider)SiteMap.Provider).SetCurrentNode(SiteMapNodeKey.LicenceKeyForActivateNewLevels.ToString());
            }
            else
            {
                ((SelvivikSiteMapProvider)SiteMap.Provider).SetCurrentNode(SiteMapNodeKey.LevelDeclaration.ToString());
            }
        }

        private void UserActionControl()
        {
            // Runs after ContextSetting in OnPreRender, so the disabled state overrides any text
            // or state set earlier for the activation button.
            if (this.hasException)
            {
                this.btnActiviteLevel.SetInactiveCssClass(CssDisabledButton);
                this.btnActiviteLevel.SetActive(false);
                this.btnActiviteLevel.Disabled = true;
            }
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// Load data.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event act.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, so LoadData is always called here before
            // any control event.
            this.SetLevelControl();

            this.LoadData();

            this.SetButton();

            this.SetSiteMapView();
        }

        /// <summary>
        /// When activate this level.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event act.</param>
        protected void ButtonActivate_Click(object sender, EventArgs e)
        {
            // Uses the same exception handling as LoadData. A failing catalogue call shows a
            // dialog, skips the redirect and leaves the activation button disabled.
            try
            {
                this.ActivateLevel();
            }
            catch (PresentationException ex)
            {
                if (!this.HandleSpecificException(ex))
                {
                    ExceptionHandler.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// When direct to previous page.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event act.</param>
        protected void ButtonPrevious_Click(object sender, EventArgs e)
        {
            this.DirectToPrevious();
        }

        /// <summary>
        /// When cancel operation.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event act.</param>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DirectAfterCancelAction();
        }

        /// <summary>
        /// LevelList_SelectIndexChanged.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event act.</param>
        protected void SelectIndexChanged(object sender, EventArgs e)
        {
            // The event argument identifies which control raised the postback.
            string argument = System.Web.HttpContext.Current.Request.Form["__EVENTARGUMENT"];

            if (this.informationMessageBox.ClientID.Equals(argument))
            {
               // The user confirmed the inactive-level dialog. The picked index is kept and "-1"
               // makes LoadData move the selection to the nearest activated level.
               userSelectInactivatedLevelIndex =  int.Parse(this.levelList.SelectedLevelIndex);
               this.levelList.SelectedLevelIndex = "-1";
            }

            // Reloads so the list, flags and labels reflect the new selection.
            this.LoadData();
        }

        /// <summary>
        /// Called before this page is rendered.
        /// </summary>
        /// <param name="e">Event act.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs after Load and event handlers, so the flags and currentLevelIndex come from the
            // last LoadData. UserActionControl comes after ContextSetting so an error always
            // leaves the button disabled.
            this.ContextSetting();

            this.SetMenu();

            this.UserActionControl();

            base.OnPreRender(e);
        }
        #endregion
    }
}
