using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// TMMEntry\LanguageChoice control.
    /// </summary>
    public class LanguageChoice : Common.UserControl
    {
        #region Private attributes

        /// <summary>
        /// Click event key.
        /// </summary>
        private const string ClickEventName = "courseDiscipline";

        /// <summary>
        /// Normal action button css.
        /// </summary>
        private const string CssButton = "validerButton";

        /// <summary>
        /// Disabled action button css.
        /// </summary>
        private const string CssDisabledButton = "validerDisable";

        /// <summary>
        /// Discipline Bubble css.
        /// </summary>
        private const string CssBubble = "bubble";

        /// <summary>
        /// Product description name.
        /// </summary>
        private const string ProNameDescription = "description";

        /// <summary>
        /// True if initialization was disabled.
        /// </summary>
        private bool initialDisabled = true;

        /// <summary>
        /// DisciplineId of selected discipline.
        /// </summary>
        private SelvivikId disciplineId;

        /// <summary>
        /// List of disciplines.
        /// </summary>
        private Collection<Discipline> lanList;
        #endregion

        #region Controls
        /// <summary>
        /// Selected language hidden field.
        /// </summary>
        protected HiddenField hfSelectedLanguage;

        /// <summary>
        /// Title label.
        /// </summary>
        protected Label lblTitle;

        /// <summary>
        /// Course language list place holder.
        /// </summary>
        protected PlaceHolder phCourseLanguageList;

        /// <summary>
        /// Validate button.
        /// </summary>
        protected SelvivikButton btnValidate;

        /// <summary>
        /// Discipline bubble.
        /// </summary>
        protected DisciplineBubbleControl displineBubble;
        #endregion

        #region user event
        /// <summary>
        /// Event of discipline choice.
        /// </summary>
        /// <param name="index">discipline index in list</param>
        private void SetUserCourseLanguage(int index)
        {
            // The index comes from IndexOf on the same lanList, so it is always in range when
            // called from the click handler.
            Discipline discipline = lanList[index];
            this.disciplineId = discipline.Id;

            // Read before overwriting so the change check below compares against the previous
            // choice.
            string preDisChoice = UserSession.GetSession(SessionType.CURRENT_DISCIPLINE_ID);

            UserSession.SetSession(SessionType.CURRENT_DISCIPLINE_ID, discipline.Id);
            // Only the first language of the discipline becomes the learning language; an empty
            // Languages list throws here.
            UserSession.SetSession(SessionType.CURRENT_LEARNING_LANGUAGE, new SelvivikId(discipline.Languages[0]));

            ActivityCatalogue.StartGlossaryCaching(discipline.Id);

            // The connection session is updated only when the discipline actually changes, so
            // re-confirming the same choice does not write again.
            if (preDisChoice != discipline.Id.Value)
            {
                SelvivikId connectionSessionId = new SelvivikId(UserContext.ConnectionSessionId);
                // Skipped when there is no connection session, as the update needs one to attach
                // the discipline to.
                if (!string.IsNullOrEmpty(connectionSessionId.ToString()))
                {
                    TMMEntryCatalogue.UpdateConnectionSessionWithDiscipline(
                        new SelvivikId(UserContext.UserId),
                        connectionSessionId,
                        this.disciplineId);
                }
            }
        }

        /// <summary>
        /// Load disciplines and some control property setting.
        /// </summary>
        private void LoadCourseLanguage()
        {
            // Rebuilt on every load, including postbacks, because the radio buttons are dynamic
            // controls and btnValidate_Click iterates lanList.
            lanList = TMMEntryCatalogue.GetDisciplineList();
            SelvivikId currentDisciplineId = new SelvivikId(UserSession.GetSession(SessionType.CURRENT_DISCIPLINE_ID));

            if (lanList != null)
            {
                foreach (Discipline discipline in lanList)
                {
                    RadioButton rb = new RadioButton();
                    // Mono's RadioButton writes its ID as its value before the "value" attribute below (.NET
                    // writes that attribute instead): the ID is the same value, so the first one is right.
                    rb.ID = discipline.Id.Value;
                    // Added to the placeholder before properties are set so it joins the control
                    // tree and gets its ClientID.
                    phCourseLanguageList.Controls.Add(rb);

                    // A shared group name makes the buttons mutually exclusive in the browser.
                    rb.GroupName = "language";

                    // text
                    rb.Text = LocalizationUtility.GetResourceString(discipline.Name);
                    rb.Style.Add(HtmlTextWriterStyle.Display, "block");

                    // Description
                    if (!string.IsNullOrEmpty(discipline.Description))
                    {
                        // The client script reads this custom attribute to fill the discipline
                        // bubble.
                        rb.Attributes.Add(ProNameDescription, LocalizationUtility.
                            GetResourceString(discipline.Description));
                    }

                    // Value
                    rb.Attributes.Add("value", discipline.Id.Value);

                    // javascript
                    rb.Attributes.Add("onclick", String.Format(
                                            "OnLanguageSelect(event,'{0}','{1}','{2}','{3}')",
                                            hfSelectedLanguage.ClientID,
                                            btnValidate.ClientID,
                                            btnValidate.UniqueID,
                                            displineBubble.ClientID));

                    // radionbutton selected
                    if (!IsPostBack && discipline.Id.Equals(currentDisciplineId))
                    {
                        rb.Checked = true;
                        hfSelectedLanguage.Value = discipline.Id.Value;
                        // Any preselected discipline enables the OK button in SetButton.
                        initialDisabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Page redirect.
        /// </summary>
        private void PageRedirect()
        {
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId currentLevel = null;

            currentLevel = TMMEntryCatalogue.GetPupilCurrentLevel(userId, disciplineId);

            string redirectUrl = "~/TellMeMore/Learning/Default.aspx?{0}={1}";
            // No current level (null or empty) sends type 01; an existing level sends type 02.
            if (null == currentLevel || SelvivikId.Empty.Equals(currentLevel))
            {
                Response.Redirect(
                    string.Format(redirectUrl, "type", "01"));
            }
            else
            {
                Response.Redirect(
                    string.Format(redirectUrl, "type", "02"));
            }
        }

        /// <summary>
        /// Initial context setting.
        /// </summary>
        private void ContextSetting()
        {
            string culture = System.Globalization.CultureInfo.CurrentCulture.ToString();

            // The result is discarded here; only the call is made.
            TMMEntryCatalogue.GetProductSettings(culture);

            // Wired on every load so the postback click event is raised.
            btnValidate.Click += new EventHandler(btnValidate_Click);

            lblTitle.Text = LocalizationUtility.GetResourceString(
                "STR_LEARNING_LANGUAGE_SELECTION");
        }

        /// <summary>
        /// Initial button setting.
        /// </summary>
        private void SetButton()
        {
            btnValidate.SetText(LocalizationUtility.GetResourceString("STR_OK"));
            btnValidate.SetInactiveCssClass(CssDisabledButton);
            btnValidate.SetActiveCssClass(CssButton);

            // Don't show button when display this page first time and don't select a course language
            if (this.initialDisabled)
            {
                btnValidate.SetActive(false);
                btnValidate.Disabled = true;
            }
            else
            {
                btnValidate.SetActive(true);
                btnValidate.Disabled = false;
            }
        }

        /// <summary>
        /// Discipline Bubble setting.
        /// </summary>
        private void DisciplineBubbleSetting()
        {
            displineBubble.CssClass = CssBubble;
        }
        #endregion

        #region page event
        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string disciplineID = UserSession.GetSession(SessionType.CURRENT_DISCIPLINE_ID);

            // A direct visit with no referrer and a discipline already in session skips the choice
            // and goes straight to learning.
            if (null == Request.UrlReferrer && !string.IsNullOrEmpty(disciplineID))
            {
                this.disciplineId = new SelvivikId(disciplineID);
                PageRedirect();
            }
            else
            {
                try
                {
                    // A presentation error while loading leaves the list empty but the page still
                    // renders.
                    LoadCourseLanguage();
                }
                catch (PresentationException ex)
                {
                    ExceptionHandler.HandleException(ex);
                }

                ContextSetting();
                DisciplineBubbleSetting();
            }
        }

        /// <summary>
        /// Button click event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        protected void btnValidate_Click(object sender, EventArgs e)
        {
            // Only the discipline whose id matches the hidden field, filled by client script, is
            // applied; no match means no redirect.
            foreach (Discipline discipline in this.lanList)
            {
                if (hfSelectedLanguage.Value.Equals(discipline.Id.Value))
                {
                    SetUserCourseLanguage(lanList.IndexOf(discipline));
                    try
                    {
                        PageRedirect();
                    }
                    catch (PresentationException ex)
                    {
                        ExceptionHandler.HandleException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Pre render.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Button state is set here so it reflects choices made during load.
            SetButton();

            base.OnPreRender(e);
        }
        #endregion
    }
}
