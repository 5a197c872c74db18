/*
 * Runs a step in which the learner picks how the level is set: by placement test (rbtnByTest) or
 * from a list (rbtnByList). btnNext_OnClick either redirects to m_LicenceKeyPlacementForm or
 * builds a learning path through LearningUnderstandingPathManagement. The level and licence key it
 * uses depend on expert mode and the DefaultLevelChoiceValue app setting. A path result of 1 or 2
 * reloads path options, resets base progress and clears test marks before redirecting to the
 * overall test form; any other result reports an error. OnPreRender reacts to
 * detectTestPageTestResult: a failed check clears the four licence boxes and raises a validation
 * message. A passed check reloads the level list and enables the master page's Next button.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvivik.CachingSystem.Client;
using Selvivik.CommonTools.CultureTools;
using Selvivik.CommonTools.Exception;
using Selvivik.CommonTools.Xml;
using Selvivik.TellMeMore.LearningAccess.LearningUnderstandingPathManagement;
using Selvivik.TellMeMore.LearningAccess.XmlSkillsProgressParser;
using Selvivik.TellMeMore.LearningOtherObjects;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.CachingClient;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.WebControls.LearningSettingSpecific;
using Selvivik.TellMeMore.WebControls.LearningSystemConfiguration;
using Selvivik.TellMeMore.WebControls.Utils;
using Selvivik.TellMeMore.WebControls.WebPage;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.LearningAccess;
using System.Web;
using Selvivik.CommonTools;
using Selvivik.CommonTools.Data;
using Selvivik.TellMeMore.LearningTest;
using System.Collections;
using Selvivik.TellMeMore.WebControls.Utils.ControlGeneration;
using Selvivik.TellMeMore.WebControls.Media.LanguageSpecific;
using Selvivik.TellMeMore.Importer;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class LicenceKeyForNewLevelsUserControl : WebUserControlBase
    {
        #region parameters definintion

        /// <summary>
        /// Can only be written, through the ShouldMandatory setter; it defaults to true.
        /// </summary>
        private bool m_ShouldMandatory = true;
        private int m_CurrentLevel;
        private bool m_After = false;
        private bool m_Before = false;
        private bool m_Between = false;

        public bool ShouldMandatory
        {
            set
            {
                m_ShouldMandatory = value;
            }
        }
        
        #endregion

        #region Page loading

        /// <summary>
        /// The ASP.NET lifecycle runs Page_Load before click handlers, so on postbacks
        /// LoadSelectLevelControl has already run when btnNext_OnClick executes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            InitializeTestLauncher();
            if (IsPostBack)
            {
                LoadSelectLevelControl();
            }
        }

        override protected void OnPreRender(EventArgs e)
        {
            switch (detectTestPageTestResult.Val)
            {
                case "failed":
                        // All four licence key boxes are emptied, so the whole key must be typed
                        // again, and the cursor is placed in the first one.
                        txtLicence1.Text = txtLicence2.Text = txtLicence3.Text = txtLicence4.Text = "";
                        txtLicence1.Focus();
                        LayerValidator1.ErrorMessage = (string)GetGlobalResourceObject("SelvivikTMM", "LicenceKey_InvalidData");
                        

                        // The error text is assigned before validating, so the validator reports
                        // the invalid-data message.
                        Validate(LayerValidator1);                   
                    break;

                case "passed":
                    CallPopupUnloadBehavior();

                    LoadSelectLevelControl();

                    // Page.Master is cast directly, so a master page of any other type throws
                    // InvalidCastException here.
                    TellMeMoreMasterPage page = (TellMeMoreMasterPage)Page.Master;
                    page.ControlManager.SetNextButtonState(true);
                    page.ControlManager.SetNextButtonVisible(true);
                    page.ControlManager.SetNextButtonToBeProcessed(this.NextButton);

                    ButtonAction6.Visible = btnNext.Visible = btnPrevious.Visible = true;

                    break;

                default:
                    break;
            }
            base.OnPreRender(e);
        }

        protected void Page_Init(object sender, EventArgs e)
        {
            ControlGeneration.InitializeButton(btnPrevious);
            ControlGeneration.InitializeButton(btnCancel);
            // Adds a browser-side onclick that calls the page script function btnNext_onclick
            // before any postback.
            btnNext.Attributes.Add("onclick", @"btnNext_onclick()");
        }

        #endregion

        #region Event handlers
        protected void btnPrevious_OnClick(object sender, EventArgs e)
        {            
            OnBackward();
        }

        protected void btnNext_OnClick(object sender, EventArgs e)
        {
            // If neither radio button is checked, both branches are skipped and path building
            // below runs with iLevel still 0.
            bool bChoice1 = this.rbtnByTest.Checked;
            bool bChoice2 = this.rbtnByList.Checked;
            short iLevel = 0;

            if (bChoice1 == true)
            {
                this.RedirectTo(m_LicenceKeyPlacementForm);
            }
            else if (bChoice2 == true)
            {
                GlobalFunctionsWebLogic.SynchronizeMarks();
                GlobalFunctionsWebLogic.SetSpecificBaseProgress(1);

                LearningLevelCollection LevelCollection;
                // Index 3 is used for the licence-day and key-name check, while the key code is
                // taken from index 0.
                int iLevelIndex = 3;
                LevelCollection = LearningLevel.createAllEditable(Importer.getTargetLanguageLibId("eng"), true, 3, false);
                int Length = LevelCollection.Count;
                try
                {
                    // Empty, non-numeric or out-of-range text (for example "40000", above
                    // Int16.MaxValue) lands in the catch; the click then ends with the
                    // unknown-error message set and no path built.
                    iLevel = System.Convert.ToInt16(ddlLevel.SelectedValue);
                }
                catch
                {
                    LayerValidator1.ErrorMessage = (string)GetGlobalResourceObject("SelvivikTMM", "Unknown_Error");
                    return;
                }

                string sKeyCode = "";
                // With no levels the click ends silently, with no redirect and no path built.
                if (Length == 0)
                {
                    return;
                }
                else
                {
                    ArrayList __keycodeList = LevelCollection[iLevelIndex].LicenceKeyCollection.LicenceKeyNameCollection;

                    // If that level already counts licence days or holds any licence key name, the
                    // learner is sent to placement by test instead.
                    if (LevelCollection[iLevelIndex].StartDateCollection.CountLicenceDayNumber != 0 || __keycodeList.Count != 0)
                    {
                        this.RedirectTo(m_LicenceKeyPlacementForm);
                        return;
                    }
                    else
                    {
                        if (checkRestrictions() == true)
                        {
                            sKeyCode = LevelCollection[0].LicenceKeyCollection.AnyKeyCode;

                            // History and streak counters are zeroed only when checkRestrictions
                            // returns true, before a test result is built from the key code.
                            this.HistoricalExerciseNumber = 0;
                            this.HistoricalSuccessPercentage = 0;
                            this.RightAnswerStreak = 0;
                            this.WrongAnswerStreak = 0;

                            TestResult test = null;
                            test = BuildTestResult(0, 0, sKeyCode, "");

                            SessionObject<TestResult> sessionObject = new SessionObject<TestResult>();
                            sessionObject.Value = test;
                        }
                        else
                        {
                            this.RedirectTo(m_LicenceKeyPlacementForm);
                            return;
                        }
                    }
                }
            }


            int ret = 0;
            // The path object is the first node of the last path; the result of GetLastPath must
            // be a StaticPathCollection, or the cast throws.
            StaticPathCollection pathCol = (StaticPathCollection)PathManagement.GetLastPath();
            PathObject pathObject = (PathObject)pathCol.First.Value;
            uint lngCourse = Importer.getTargetLanguageLibId("eng");
            string lngCourseORC = Importer.getTargetLanguageLibOrc("eng");
            uint uintUserId = GlobalFunctionsWebLogic.getCurrentClientId();
            // ret comes from one of four routes: TMMEntry mode or not, combined with the
            // DefaultLevelChoiceValue setting.
            if (NavigationMap.expertMode == NavigationMap.ExpertMode.TMMEntry)
            {
                if (Convert.ToBoolean(ConfigurationManager.AppSettings.Get("DefaultLevelChoiceValue")))
                {
                      // Convert.ToByte(true) is 1, so level 1 is passed to
                      // BuildCustResultPathFromLevel.
                      byte DefaultLevel = Convert.ToByte(true);
                    ret = LearningUnderstandingPathManagement.BuildCustResultPathFromLevel(pathObject, lngCourse, lngCourseORC, pathObject.LearningPathType, (uint)DefaultLevel);
                }
                else
                {
                    LearningLevelCollection LevelCollection;
                    LevelCollection = LearningLevel.createAllEditable(Importer.getTargetLanguageLibId("eng"), true, 3, false);

                    string keyCode = "";
                    if (lngCourse == 1)
                    {
                        keyCode = LevelCollection[0].LicenceKeyCollection.AnyKeyCode;
                    }
                    // uint.Parse throws if TMM_Entry_LicenceKey or TMM_Entry_Level is missing, or
                    // is not a non-negative whole number within uint range.
                    uint licenceKey = uint.Parse(ConfigurationManager.AppSettings.Get("TMM_Entry_LicenceKey"));
                    uint level = uint.Parse(ConfigurationManager.AppSettings.Get("TMM_Entry_Level"));
                    this.LevelId = (int)level;
                    ret = LearningUnderstandingPathManagement.BuildLearningPathUpdate(uintUserId, lngCourse, new LicenceKey(Importer.getTargetLanguageLibId("eng"), licenceKey, level));
                    // The result path is built only when the update returns 1, and its return
                    // value then replaces ret.
                    if (ret == 1)
                    {
                        ret = LearningUnderstandingPathManagement.BuildCustResultPathFromLevel(pathObject, lngCourse, lngCourseORC, pathObject.LearningPathType, level);
                    }
                }

            }
            else
            {
                if (Convert.ToBoolean(ConfigurationManager.AppSettings.Get("DefaultLevelChoiceValue")))
                {
                    byte Level = Convert.ToByte(true);

                    ret = LearningUnderstandingPathManagement.BuildCustResultPathFromLevel(pathObject, lngCourse, lngCourseORC, pathObject.LearningPathType, (uint)Level);
                }
                else
                {
                    LearningLevelCollection LevelCollection;
                    LevelCollection = LearningLevel.createAllEditable(Importer.getTargetLanguageLibId("eng"), true, 3, false);

                    string keyCode = "";
                    if (lngCourse == 1)
                    {
                        keyCode = LevelCollection[0].LicenceKeyCollection.AnyKeyCode;
                    }

                    // The key pairs the course id with keyCode converted to an integer. The level
                    // is iLevel, which holds the list selection, or 0 when the list branch did not
                    // run.
                    LicenceKey licencekey = new LicenceKey(lngCourse,(uint)Convert.ToInt32(keyCode),(uint)iLevel);
                    ret = LearningUnderstandingPathManagement.BuildLearningPathUpdate(uintUserId, lngCourse, licencekey);
                }
            }
           // Both 1 and 2 count as success for whichever build call set ret.
           if (ret == 1 || ret == 2)
           {
                LearningLogicWrapper.loadAllPathOptions();
                GlobalFunctionsWebLogic.SetSpecificBaseProgress(0);
                TestMarkDataCollection.Clear();

                if (NavigationMap.expertMode == NavigationMap.ExpertMode.TMMEntry)
                {
                    RedirectTo("../OverallTestApplicationForm.aspx?PathKind=DefaultLearnerFlow");
                }
                else
                {
                    RedirectTo("../OverallTestApplicationForm.aspx?PathKind=DefaultLearnerFlow");
                }

            }
            else
            {
                // The error is reported in the lngInterface language rather than the profile
                // language used elsewhere.
                OnError(null, UserMessageKey.Label_Error_Label, lngInterface, SelviVikException.LOG_ERROR);
            }
            

        }

        #endregion

        #region Protected functions

        protected void btnCancel_OnClick(object sender, EventArgs e)
        {
            OnUseCancelled();
        }

        #endregion
    }
}
