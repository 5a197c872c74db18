using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Page de déclaration du niveau utilisateur en vue de connaître le niveau du 1er exercice à réaliser.
    /// </summary>
    public class LevelDeclarationNeedActivationByListUserControl : Common.UserControl
    {
        private const string CssPopWindow = "windowValidation";

        //The style to set the button to Active mode.
        private const string CssButton = "activate";

        //The style to set the button to From Disactive to Active mode.
        private const string CssButton2 = "enable";

        //The style to set the button to Disactive mode.
        private const string CssDisabledButton = "disable";

        private string licenseKey = string.Empty;

        private string activationKey = string.Empty;

        private bool mustActivate = true;

        private string toActivateLevelNumber = string.Empty;

        private int userCurrentLevelIndex = -1;

        // --------------------------------------MODE X-----------------------
        //Scenario 6 Learner already has a level
        private bool isUI6CD;

        //Scenario 1 Learner login with his activation key=11 digit ;Learner activate a new product
        private bool isUI6IJ;

        //Scenario 2 New Learner without Level activation key=12 digit
        private bool isUI6EF;

        //Scenario 3 Learner  activate new level;Learner has already level
        private bool isUI6GH;
        // --------------------------------------------------------------------

        //Expansion des niveaux.
        private Collection<Level> levels;

        //Niveaux déjà activés.
        private Collection<Level> activatedLevels;

        //Niveaux à activer.
        private Collection<Level> levelToActivated;

        private int userSelectInactivatedLevelIndex;

        private bool hasException;

        protected Label lblPageTitle;

        protected Label lblIntroduction;

        protected LevelListControl levelList;

        protected HtmlGenericControl pnlLevelTitleArea;

        protected Label lblLevelTitle;

        protected Label lblLevelDescription;

        protected SelvivikButton btnPrevious;

        protected SelvivikButton btnActiviteLevel;

        protected SelvivikButton btnCancel;

        protected DialogueWindowInformationControl errorMessageDialogue;

        protected DialogueWindowInformationControl informationMessageBox;

        /// <summary>
        /// La liste déroulante des niveaux va être remplie.
        /// </summary>
        private void LoadData()
        {
            //Get the current culture
            string productCulture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            licenseKey = Request.QueryString["lic"];

            int selectedIndex = 0;

            //Get Whether or not just after login
            mustActivate = TMMEntryCatalogue.GetProductSettings(productCulture).MustActivate;

            //Check if activation key has to be requested
            if (licenseKey == null || licenseKey.Length == 0)
            {
                // When the query string has no licence key, a licence number that is not yet
                // activated is fetched. This can still leave licenseKey empty, and later steps
                // check for that.
                licenseKey = TMMEntryCatalogue.RetrieveNotActivatedLicenseNumber();
            }

            try
            {
                //Get all the levels
                levels = TMMEntryCatalogue.GetLevelList();

                if (levelList.SelectedLevelIndex == "-1")
                {
                    // Runs when the error dialogue posted back after an unactivated pick: the pick
                    // was stored in userSelectInactivatedLevelIndex and the selection set to "-1",
                    // so it is replaced here by the nearest activated level. On a first load that
                    // field is still 0, so levels[0] is used.
                    SelvivikId oldLevelId = levels[userSelectInactivatedLevelIndex].Id;
                    SelvivikId activatedLevelId = TMMEntryCatalogue.GetNearestActivatedLevelFromUserLevel(oldLevelId, productCulture);
                    levelList.SelectedLevelIndex = GetLevelIndexByLevelId(activatedLevelId).ToString();
                }

                StartPersonalHomePageParameter par = ((StartPersonalHomePageParameter)this.ObjectParameter);

                //Get the activated levels
                if (!"10".Equals(par.PreviousPage))
                {
                    activatedLevels = TMMEntryCatalogue.GetActivatedLevels();
                }
                else
                {
                    this.isUI6IJ = true;
                }

                // An empty SelectedLevelIndex means nothing is selected yet. A proposed level is
                // filled in only when there is no licence key.
                if (levelList.SelectedLevelIndex.Length > 0)
                {
                    selectedIndex = int.Parse(levelList.SelectedLevelIndex);
                }
                else if (licenseKey == null || licenseKey.Length == 0)
                {
                    //Propose the user current level as initial selection if it is possible
                    selectedIndex = GetProposedActivatedLevelIndex();
                    levelList.SelectedLevelIndex = selectedIndex.ToString();
                }

                if (!string.IsNullOrEmpty(licenseKey))
                {
                    if (!TMMEntryCatalogue.CheckIfLicenseKeyHasAlreadyBeenActivated(licenseKey))
                    {
                        levelList.CountOfToActivateLevel = TMMEntryCatalogue.GetNumberOfLevelsToActivate(licenseKey);
                        if (levelList.SelectedLevelIndex.Length > 0)
                        {
                            if (!this.isUI6IJ)
                            {
                                // The last argument is true only in the activation-key scenario.
                                // Both branches start from the level whose Number is selectedIndex
                                // + 1.
                                levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(
                                    FindLevelByIndex(selectedIndex),
                                    productCulture,
                                    licenseKey,
                                    false);
                            }
                            else
                            {
                                levelToActivated = TMMEntryCatalogue.GetLevelsToActivateFromInitialLevel(
                                    FindLevelByIndex(selectedIndex),
                                    productCulture,
                                    licenseKey,
                                    true);
                            }
                        }
                    }
                    else
                    {
                        // A licence that is already activated is activated again with an empty
                        // level list and no e-mail. This runs on a first load, or on a postback
                        // with no "lic" in the query string, so a postback that carries "lic" does
                        // not activate it a second time.
                        if (!IsPostBack || Request.QueryString["lic"] == null)
                        {
                            //Canculate activated level from the current level position according to all the previous levels in the list
                            string actKey = TMMEntryCatalogue.ActivateLevels(
                                licenseKey,
                                new Collection<SelvivikId>(),
                                System.Globalization.CultureInfo.CurrentCulture.ToString(),
                                string.Empty);

                            //Sets the activation key in the licence file.
                            TMMEntryCatalogue.SetActivationKey(licenseKey, actKey);

                            //Get the activated levels
                            activatedLevels = TMMEntryCatalogue.GetActivatedLevels();

                            //Propose the user current level as initial selection if it is possible
                            selectedIndex = GetProposedActivatedLevelIndex();
                            levelList.SelectedLevelIndex = selectedIndex.ToString();

                            // This dialogue is still shown after the activation and the selection
                            // have succeeded. It tells the learner the licence number was already
                            // activated.
                            ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_LICENSE_NUMBER_ALLREADY_ACTIVATED"));
                            UserSession.SetSession(SessionType.LevelActivation, SelvivikId.Empty);
                        }                        
                    }
                }
            }
            catch (PresentationException ex)
            {
                if (!this.HandleSpecificException(ex))
                {
                    ExceptionHandler.HandleException(ex);
                }
            }

            //The list of levels is added
            if (levels != null)
            {
                levelList.ClearItem();
                foreach (Level level in levels)
                {
                    //Controls to be  added in listbox 
                    SelectableLevelItemControl item = new SelectableLevelItemControl();
                    item.Text = level.Name;
                    item.Number = level.Number;
                    item.IsActivated = this.IsLevelActivated(level);
                    item.IsToBeActivated = this.IsLevelToBeActivated(level);
                    // Only one item is checked, and only while the selection is not empty. The
                    // title and description labels take that level's text.
                    if (levels.IndexOf(level) == selectedIndex && levelList.SelectedLevelIndex.Length > 0)
                    {
                        item.IsChecked = true;
                        
                        //Add the titles of the levels.
                        lblLevelTitle.Text = level.Name;
                        lblLevelDescription.Text = level.Description;
                    }

                    levelList.AddItem(item);
                    //Add the titles of the levels.
                    levelList.AddLevelTitle(level.Name);
                    levelList.AddLevelDescription(level.Description);
                    // Set on every pass but always to the same value. With an empty level list it
                    // is never set.
                    levelList.MustActivate = mustActivate;
                }
            }

            // The mode is defined after the data load because it reads CountOfToActivateLevel and
            // activatedLevels, which LoadData fills in.
            this.PageDefinition();
            // Must run after PageDefinition, since it acts only when isUI6EF is set.
            this.UnactivatedLevelSelected();
        }

        /// <summary>
        /// Sets the LevelListControl's specific settings.
        /// </summary>
        private void SetLevelControl()
        {
            levelList.TitleElementId = lblLevelTitle.ClientID;
            levelList.DescriptionElementId = lblLevelDescription.ClientID;
            levelList.SelectIndexChanged += new EventHandler(this.SelectIndexChanged);
        }

        /// <summary>
        /// Sets the buttons.
        /// </summary>
        private void SetButton()
        {
            //The Activate button
            btnActiviteLevel.SetInactiveCssClass(CssButton);
            btnActiviteLevel.SetActive(false);
            btnActiviteLevel.Click += new EventHandler(ButtonActivate_Click);

            //The cancel button
            btnCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            btnCancel.SetInactiveCssClass(CssButton2);
            btnCancel.SetActive(false);
            btnCancel.Click += new EventHandler(this.ButtonCancel_Click);

            //the previous button
            btnPrevious.SetInactiveCssClass(CssButton);
            btnPrevious.SetText(LocalizationUtility.GetResourceString("STR_PREVIOUS_BUTTON"));
            btnPrevious.SetActive(false);
            btnPrevious.Visible = false;
            btnPrevious.Click += new EventHandler(this.ButtonPrevious_Click);
        }

        /// <summary>
        /// check the level is activated or not
        /// </summary>
        /// <param name="level">level</param>
        /// <returns>true if the level have been activated; otherwise false</returns>
        private bool IsLevelActivated(Level level)
        {
            if (activatedLevels == null)
            {
                return false;
            }

            foreach (Level acLevel in activatedLevels)
            {
                if (acLevel.Id.Equals(level.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// check the level whether is to be actived.
        /// </summary>
        /// <param name="level">level</param>
        /// <returns>true if the level have to be activated; otherwise false.</returns>
        private bool IsLevelToBeActivated(Level level)
        {
            if (levelToActivated == null || levelToActivated.Count == 0)
            {
                return false;
            }

            foreach (Level notActLevel in levelToActivated)
            {
                if (notActLevel.Id.Equals(level.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// return the level whose index is equal to the parameter.
        /// </summary>
        /// <param name="index">level index in levels</param>
        /// <returns>level id</returns>
        private SelvivikId FindLevelByIndex(int index)
        {
            // Level numbers start at 1 while list indexes start at 0, so index 0 matches the level
            // whose Number is 1. If no level carries that number, SelvivikId.Empty is returned.
            index++; // Indexs are shifted by one !!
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
        /// Initializes the context specific settings.
        /// </summary>
        private void ContextSetting()
        {
            if (this.isUI6CD)
            {
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVEL_SELECTION_SCREEN_TITLE");
                this.lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_LEVEL_SELECTION_SCREEN_DESCRIPTION_Notification");
                this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_START_FORMATION_BUTTON"));
            }
            else if (this.isUI6IJ)
            {
                //The titles for the KEY MATCHING window.
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE");

                //The introductory text for the KEY MATCHING window.
                this.lblIntroduction.Text = string.Format(
                    LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Notification"),
                    this.levelList.CountOfToActivateLevel);

                //Button text
                this.btnActiviteLevel.SetText(
                    string.Format(LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_AND_CATCH_KEY_BUTTON"), this.GetToActivateLevelNumber()));
                btnPrevious.Visible = true;
            }
            else if (this.isUI6EF)
            {
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SECOND_USER_SCREEN_TITLE");

                if (GetUserLevelIndex() == -1)
                {
                    lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SECOND_USER_SCREEN_DESCRIPTION_Notification");
                    this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_START_FORMATION_BUTTON"));
                }
                else
                {
                    lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_LEVEL_SELECTION_SCREEN_DESCRIPTION");
                    this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_CONTINUE_MY_TRAINING_BUTTON"));
                }
            }
            else if (this.isUI6GH)
            {
                //The titles for the Left block Navigation.
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_SCREENS_TITLE");

                //The introductory text for the Left block Navigation.
                this.lblIntroduction.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_CONFIRMATION_NOTIFICATION_DESCRIPTION");

                //Button text
                this.btnActiviteLevel.SetText(LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_BUTTON"));
                this.btnPrevious.Visible = true;
            }
            else
            {
                //The titles for the Left block Navigation.
                this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_TITLE");

                //The introductory text for the Left block Navigation.
                this.lblIntroduction.Text = string.Format(
                    LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Notification"),
                    this.levelList.CountOfToActivateLevel);

                //Button text
                this.btnActiviteLevel.SetText(
                    string.Format(LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_AND_WORK_BUTTON"), this.GetToActivateLevelNumber()));
                // Hides the title area when LoadData checked no level.
                if (lblLevelTitle.Text.Length == 0)
                {
                    pnlLevelTitleArea.Style.Add(HtmlTextWriterStyle.Display, "none");
                }
            }
        }

        /// <summary>
        /// Get the index of the level which is selected by the user on the last session.
        /// </summary>       
        private int GetUserLevelIndex()
        {
            if (userCurrentLevelIndex == -1)
            {
                SelvivikId userId = new SelvivikId(UserContext.UserId);
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                SelvivikId userLevelId = TMMEntryCatalogue.GetPupilCurrentLevel(userId, disciplineId);

                if (userLevelId != null && levels != null)
                {
                    foreach (Level level in levels)
                    {
                        if (level.Id.Equals(userLevelId))
                        {
                            // There is no break, so if the same Id appears twice the last match
                            // wins. The result is cached while it is not -1; a -1 result is
                            // fetched again on the next call.
                            userCurrentLevelIndex = levels.IndexOf(level);                            
                        }
                    }
                }
            }

            return userCurrentLevelIndex;
        }

        /// <summary>
        /// Propose a level index which is the user current level position
        /// if it is in the activated level collection
        /// </summary>
        /// <returns></returns>
        private int GetProposedActivatedLevelIndex()
        {         
            int index = this.GetUserLevelIndex();        

            // Falls back to the first activated level's position when the learner has no current
            // level. This throws if activatedLevels is null, because Count is read without a null
            // check.
            if (activatedLevels.Count > 0 && levels.Count > 0 && index == -1)
            {
                Level activatedLevel = activatedLevels[0];
                foreach (Level level in levels)
                {
                    if (level.Id.Equals(activatedLevel.Id))
                    {
                        index = levels.IndexOf(level);
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Direct to the proper page after click on Cancel button. 
        /// </summary>
        private void DirectAfterCancelAction()
        {
            if (this.isUI6IJ)
            {
                TMMEntryCatalogue.DirectToLoginPage();
            }
            else if (this.isUI6GH)
            {
                TMMEntryCatalogue.DirectToLoginPage();
            }
            else
            {
                Response.Redirect("~/TellMeMore/Learning/Default.aspx");
            }
        }

        /// <summary>
        /// Direct to the proper page after click on Previous button. 
        /// </summary>
        private void DirectToPrevious()
        {
            if (this.isUI6IJ)
            {
                Response.Redirect("~/RetrievalOfActivationKey.aspx");
            }
            else if (this.isUI6GH)
            {
                Response.Redirect("~/TellMeMore/SystemManagement/TMMEntry/LicenceKeyForNewLevels.aspx");
            }
        }

        /// <summary>
        /// define the current visited page mode.
        /// </summary>
        private void PageDefinition()
        {
            // The flags are checked in a fixed order: CD (no activation needed), then IJ, then EF
            // (nothing to activate), then GH. GH needs levels to activate plus at least one
            // already activated level. If none applies, every flag stays false and the default
            // activation texts are used.
            if (!mustActivate)
            {
                this.isUI6CD = true;
            }
            else
            {
                StartPersonalHomePageParameter par = ((StartPersonalHomePageParameter)this.ObjectParameter);
                if ("10".Equals(par.PreviousPage))
                {
                    this.isUI6IJ = true;
                }
                else
                {
                    if (this.levelList.CountOfToActivateLevel == 0)
                    {
                        this.isUI6EF = true;
                    }
                    else
                    {
                        // Levels to activate with no activated levels leave every flag false.
                        // ContextSetting then uses its default branch.
                        if (this.levelList.CountOfToActivateLevel > 0 && activatedLevels != null && activatedLevels.Count > 0)
                        {
                            this.isUI6GH = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// control user actions according to the current situation.
        /// </summary>
        private void UserActionControl()
        {
            // An error disables the button. The block below can enable it again when levels are
            // waiting to be activated.
            if (this.hasException)
            {
                //Disabled activation button.
                btnActiviteLevel.SetInactiveCssClass(CssDisabledButton);
                btnActiviteLevel.SetActive(false);
                btnActiviteLevel.Disabled = true;
            }

            // When nothing is left to activate, the button keeps the state that SetButton or the
            // error block gave it.
            if (this.levelList.CountOfToActivateLevel > 0)
            {
                //If there is no level to activating,disable the button ACTIVE.
                if (levelToActivated == null || levelToActivated.Count == 0)
                {
                    //Disabled activation button.
                    btnActiviteLevel.SetInactiveCssClass(CssDisabledButton);
                    btnActiviteLevel.SetActive(false);
                    btnActiviteLevel.Disabled = true;
                }
                else
                {
                    btnActiviteLevel.SetInactiveCssClass(CssButton);
                    btnActiviteLevel.SetActive(false);
                    btnActiviteLevel.Disabled = false;
                }
            }
        }

        /// <summary>
        /// Returns number of level to activate.
        /// </summary>
        /// <returns></returns>
        private string GetToActivateLevelNumber()
        {
            // Return the value already computed
            if (toActivateLevelNumber.Length > 0)
            {
                return toActivateLevelNumber;
            }

            if (levelToActivated != null && levelToActivated.Count > 0)
            {
                foreach (Level level in levelToActivated)
                {
                    // Builds a comma list such as "2,3,4" and then drops the trailing comma. The
                    // result is cached in a field so it is built only once per request.
                    toActivateLevelNumber = toActivateLevelNumber + level.Number;
                    toActivateLevelNumber += ",";
                }
            }

            if (toActivateLevelNumber.Length > 0)
            {
                toActivateLevelNumber = toActivateLevelNumber.Remove(toActivateLevelNumber.Length - 1);
            }

            return toActivateLevelNumber;
        }

        /// <summary>
        /// Display dialog box when the user selects a not activated level
        /// </summary>
        private void UnactivatedLevelSelected()
        {
            if (this.isUI6EF)
            {
                string id = levelList.SelectedLevelIndex;
                if (id.Length == 0)
                {
                    return;
                }

                int index = int.Parse(id);
                // Guards against "-1" or a stale index, because "-1" is the marker value set after
                // the error dialogue.
                if (index < 0 || index >= levels.Count)
                {
                    return;
                }

                Level level = levels[index];
                if (!this.IsLevelActivated(level))
                {
                    ShowErrorMessage(
                        LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TITLE"),
                        string.Format(LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Notification"), LocalizationUtility.GetResourceString("STR_SELVIVIK_WEB_SITE"))); 
                    // Closing the dialogue posts back, and SelectIndexChanged picks that up by
                    // matching the dialogue's ClientID.
                    errorMessageDialogue.IsPostBackMode = true;
                }
            }
        }

        /// <summary>
        /// This function get the index of the level by the Id in Levels collection.
        /// if the level not exists,return -1
        /// </summary>
        /// <param name="levelId">level Id</param>
        /// <returns>the index of the level</returns>
        private int GetLevelIndexByLevelId(SelvivikId levelId)
        {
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

        private void SetSiteMapView()
        {
            // Set the site map node in function of the mode.
            if (SiteMap.CurrentNode == null
                || (SiteMap.CurrentNode != null && SiteMap.CurrentNode.Key != SiteMapNodeKey.ActivationKeyDisplaying.ToString()))
            {
                // Get the sitemap provider and force to select the proper page.
                SelvivikSiteMapProvider prov = SiteMap.Provider as SelvivikSiteMapProvider;
                if (prov != null)
                {
                    if (this.isUI6CD)
                    {
                        prov.SetCurrentNode(SiteMapNodeKey.SelectLevel.ToString());
                    }
                    else if (this.isUI6GH)
                    {
                        prov.SetCurrentNode(SiteMapNodeKey.NewLevelActivationConfirmation.ToString());
                    }
                    else
                    {
                        prov.SetCurrentNode(SiteMapNodeKey.LevelDeclarationNeedActivation.ToString());
                    }
                }
            }
        }
        
        /// <summary>
        /// Method to handle specific exceptions to inform users.
        /// </summary>
        /// <param name="ex">exception</param>
        /// <returns>true if the specific exception is found and handled;otherwise false.</returns>
        private bool HandleSpecificException(Exception ex)
        {
            this.hasException = true;

            // Assumes both ex.InnerException and its InnerException are set. If either is null,
            // this line throws instead of returning false.
            TellMeMoreEntryException tmme = ex.InnerException.InnerException as TellMeMoreEntryException;
            if (tmme != null)
            {
                if (tmme.ErrorCode == TellMeMoreEntryErrorType.ServerConnectivity)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_CANNOT_CONNECT_SERVER"));
                    return true;
                }

                if (tmme.ErrorCode == TellMeMoreEntryErrorType.LATAPIISNOTAVAILABLE)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_LICENSE_IMPOSSIBLE"));
                    return true;
                }

                if (tmme.ErrorCode == TellMeMoreEntryErrorType.ServerIsBusy)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_SERVER_BUSY"));
                    return true;
                }

                if (tmme.ErrorCode == TellMeMoreEntryErrorType.Timeout)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_URL_NOT_FOUND"));
                    return true;
                }

                if (tmme.ErrorCode == TellMeMoreEntryErrorType.ImpossibleToActivate || tmme.ErrorCode == TellMeMoreEntryErrorType.ActivationKeyDoesNotContainLevel)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_ACTIVATION_KEY_IMPOSSIBLE"));

                    return true;
                }

                if (tmme.ErrorCode == TellMeMoreEntryErrorType.ImpossibleToActivateLicenceKey)
                {
                    ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_CANNOT_ACTIVATE_LICENSE"));
                    return true;
                }
            }

            if (ex.InnerException is ActivationKeyDoesNotContainDisciplineException)
            {
                ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_ANOTHER_PRODUCT_LICENSE"));
                return true;
            }

            return false;
        }

        private void ShowErrorMessage(string title, string text)
        {
            this.errorMessageDialogue.CssClass = CssPopWindow;
            this.errorMessageDialogue.Title = title;
            this.errorMessageDialogue.Text = text;
            this.errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            this.errorMessageDialogue.Show();
        }

        /// <summary>
        /// Activate a new level and proceed to the next page (TrainingPage.aspx or ActivationKeyDisplaying.aspx).
        /// </summary>
        private void ActivateLevel()
        {
            string id = levelList.SelectedLevelIndex;
            SelvivikId disciplineID = null;
            SelvivikId levelID = null;

            if (mustActivate)
            {
                //If there are levels left to activate
                if (levelList.CountOfToActivateLevel > 0)
                {
                    Collection<SelvivikId> levelsIds = new Collection<SelvivikId>();
                    StartPersonalHomePageParameter par = ((StartPersonalHomePageParameter)this.ObjectParameter);
                    // Throws if levelToActivated is null, which happens when no level was selected
                    // or the licence was already activated.
                    foreach (Level level in levelToActivated)
                    {
                        levelsIds.Add(level.Id);
                    }

                    //Canculate activated level from the current level position according to all the previous levels in the list
                    activationKey = TMMEntryCatalogue.ActivateLevels(
                        licenseKey,
                        levelsIds,
                        System.Globalization.CultureInfo.CurrentCulture.ToString(),
                        par.EmailAddress);
                    UserSession.SetSession(SessionType.LevelActivation, SelvivikId.Empty);
                }
                else if (!IsLevelActivated(levels[int.Parse(id)]))
                {
                    //if the level not activated,it is not operational.we must select an activated level
                    ShowErrorMessage(
                        LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TITLE"),
                        string.Format(LocalizationUtility.GetResourceString("STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Notification"), LocalizationUtility.GetResourceString("STR_SELVIVIK_WEB_SITE")));
                    return;

                }
            }

            //If no activation key has to be requested, then set user level
            if (!this.isUI6IJ)
            {
                disciplineID = CommonUtility.DefaultDisciplineId;
                levelID = levels[int.Parse(id)].Id;
                TMMEntryCatalogue.SetPupilCurrentLevel(new SelvivikId(UserContext.UserId), disciplineID, levelID);
            }

            PageRedirect();
        }

        /// <summary>
        /// Redirect in function of the conditions.
        /// </summary>
        private void PageRedirect()
        {
            if (this.isUI6IJ)
            {
                // The activation key goes in the query string as "actkey" for the display page.
                Response.Redirect(
                    "~/ActivationKeyDisplaying.aspx"
                    + string.Format("?{0}={1}", "actkey", activationKey));
            }
            else
            {
                Response.Redirect("~/TellMeMore/Learning/TrainingPage.aspx");
            }
        }

        /// <summary>
        /// Handles the Click event of the ButtonPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ButtonPrevious_Click(object sender, EventArgs e)
        {
            DirectToPrevious();
        }

        /// <summary>
        /// Raises the <see cref="System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs at PreRender so the texts and button states reflect the flags and lists set by
            // LoadData and any click handler.
            this.ContextSetting();
            this.UserActionControl();
            base.OnPreRender(e);
        }

        #region eventhandler

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler has to be attached before LoadData so the list's selection-change event
            // is wired on every request.
            this.SetLevelControl();        
            this.LoadData();
            // Runs after LoadData, so the click handlers are wired after the list has been
            // rebuilt.
            this.SetButton();
            this.SetSiteMapView();
        }

        /// <summary>
        /// Handles the Click event of the btnActiviteLevel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ButtonActivate_Click(object sender, EventArgs e)
        {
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
        ///  Handles the Click event of the Cancel Button
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DirectAfterCancelAction();
        }

        /// <summary>
        /// Handles the SelectIndexChanged event of the level list and reloads the data.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">e The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void SelectIndexChanged(object sender, EventArgs e)
        {            
            string eventargument = HttpContext.Current.Request.Form["__EVENTARGUMENT"];
            if (errorMessageDialogue.ClientID.Equals(eventargument))
            {
                // Only a postback raised by the error dialogue's OK button sends that dialogue's
                // ClientID as the event argument. The rejected index is stored so LoadData can
                // look up the nearest activated level from it.
                userSelectInactivatedLevelIndex = int.Parse(levelList.SelectedLevelIndex);
                // "-1" is the marker that LoadData checks to swap in an activated level.
                levelList.SelectedLevelIndex = "-1";
            }

            this.LoadData();
        }

        #endregion eventhandler
    }
}
