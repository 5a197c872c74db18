using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Web.WebControls;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Localization;
using System.Globalization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
  /// <summary>
  /// Launch TellMeMore proprietary tests.
  /// Allows the level, progression and certification tests to be launched directly from a page,
  /// either by a click on a registered button or by setting the parameters.
  /// </summary>
  public class TestLauncher : AjaxScriptControlBase
  {
    /// <summary>
    /// The test to launch, set by a button click or by SetParameters.
    /// </summary>
    private TestToLaunch _testToLaunch = TestToLaunch.None;

    /// <summary>
    /// Initializes a new instance of the <see cref="TestLauncher"/> class.
    /// </summary>
    public TestLauncher() : base(HtmlTextWriterTag.Span)
    {
    }


    /// <summary>
    /// Registers the button launching the progression test.
    /// </summary>
    /// <param name="button">the test button</param>
    /// <param name="disciplineId">The discipline id on which the test is based</param>
    /// <param name="interfaceLanguage">the language to display the test window</param>
    public void RegisterProgressionTestButton(SelvivikButton button, SelvivikId disciplineId, string interfaceLanguage)
    {
      // Every Register method writes the same discipline and language fields, so when several
      // buttons are registered the last call sets the values used for any of them.
      _buttonProgressionTest = button;
      _buttonProgressionTest.Click += new EventHandler(ButtonProgressionTest_Click);
      _disciplineId = disciplineId;
      _interfaceLanguage = interfaceLanguage;
    }

    /// <summary>
    /// Registers the button launching the certification test.
    /// </summary>
    /// <param name="button">the test button</param>
    /// <param name="disciplineId">The discipline id on which the test is based</param>
    /// <param name="interfaceLanguage">the language to display the test window</param>
    public void RegisterCertificationTestButton(SelvivikButton button, SelvivikId disciplineId, string interfaceLanguage)
    {
      // Overwrites the discipline and language stored by any earlier Register call or
      // SetParameters.
      _buttonCertificationTest = button;
      _buttonCertificationTest.Click += new EventHandler(ButtonCertificationTest_Click);
      _disciplineId = disciplineId;
      _interfaceLanguage = interfaceLanguage;
    }

    /// <summary>
    /// Registers the button launching the level test.
    /// </summary>
    /// <param name="button">the test button</param>
    /// <param name="disciplineId">The discipline id on which the test is based</param>
    /// <param name="interfaceLanguage">the language to display the test window</param>
    public void RegisterLevelTestButton(SelvivikButton button, SelvivikId disciplineId, string interfaceLanguage)
    {
      // Overwrites the discipline and language stored by any earlier Register call or
      // SetParameters.
      _buttonLevelTest = button;
      _buttonLevelTest.Click += new EventHandler(ButtonLevelTest_Click);
      _disciplineId = disciplineId;
      _interfaceLanguage = interfaceLanguage;
    }

    /// <summary>
    /// this function allow to do a call by the button click on the page, 
    /// but if we go the other way(and the button not exist), we must define the type of test 
    /// </summary>
    /// <param name="disciplineId">the id of discipline</param>
    /// <param name="interfaceLanguage">the language for windows</param>
    /// <param name="testToLaunch">enumeration to identify the test launched</param>
    public void SetParameters(SelvivikId disciplineId, string interfaceLanguage, TestToLaunch testToLaunch)
    {
      // Use this when no button is registered; the test is chosen here instead of by a click, and
      // OnPreRender then resolves its address on this request.
      _disciplineId = disciplineId;
      _interfaceLanguage = interfaceLanguage;
      _testToLaunch = testToLaunch;
    }

    /// <summary>
    /// function button progression test click
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event parameter</param>
    protected void ButtonProgressionTest_Click(object sender, EventArgs e)
    {
      // Click events are raised before PreRender, so this value is already set when OnPreRender
      // looks up the address.
      _testToLaunch = TestToLaunch.ProgressionTest;
    }

    /// <summary>
    /// certification test button click function
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event parameter</param>
    protected void ButtonCertificationTest_Click(object sender, EventArgs e)
    {
      _testToLaunch = TestToLaunch.CertificationTest;
    }

    /// <summary>
    /// level test button click function
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event parameter</param>
    protected void ButtonLevelTest_Click(object sender, EventArgs e)
    {
      _testToLaunch = TestToLaunch.LevelTest;
    }

    /// <summary>
    /// if any test is required just check the validity of the link and send it
    /// </summary>
    /// <param name="e">event parameter</param>
    protected override void OnPreRender(System.EventArgs e)
    {
      base.OnPreRender(e);

      // Nothing to launch: the url stays unset and Render writes only the message box.
      if (_testToLaunch == TestToLaunch.None)
      {
        return;
      }

      // Any lookup failure is turned into the error dialog instead of breaking the page.
      try
      {
        if (_testToLaunch == TestToLaunch.ProgressionTest)
        {
          _url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProgressionTest, _disciplineId, _interfaceLanguage);
        }
        else if (_testToLaunch == TestToLaunch.CertificationTest)
        {
          _url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProficiencyTest, _disciplineId, _interfaceLanguage);
        }
        else if (_testToLaunch == TestToLaunch.LevelTest)
        {
          _url = BpProduct.Instance.GetUrlOfTest(ServiceType.LevelTest, _disciplineId, _interfaceLanguage);
        }
        else
        {
          // An enum value outside the three tests leaves _url unset, so Render writes no launch
          // inputs.
          return;
        }
      }
      catch (Exception)
      {
        CannotFindUrl();
        return;
      }

      // Render reads AbsoluteUri on both addresses, so a partly filled result is handled as not
      // found; CannotFindUrl clears _url so Render skips them.
      if (_url == null || _url.TestUrl == null || _url.ResultUrl == null)
      {
        CannotFindUrl();
      }
    }

    /// <summary>
    /// define the rendering of the control
    /// if a test is to be launched (progression test, certification test, level test),
    /// write the test and result urls and register the launch script.
    /// </summary>
    /// <param name="writer">HtmlTextWriter writer object</param>
    protected override void Render(HtmlTextWriter writer)
    {
      RenderBeginTag(writer);

      // The message box is always written so that the error script registered by CannotFindUrl can
      // find it on the client.
      _tmmMessageBox.RenderControl(writer);
      if(_testToLaunch == TestToLaunch.None || _url == null)
      {
        RenderEndTag(writer);
        return;
      }

      // The two hidden inputs are read on the client by these fixed ids, so only one launcher can
      // render them per page.
      writer.Write(string.Format(CultureInfo.InvariantCulture, HIDDEN_INPUT_LAUNCH_TEST, _url.TestUrl.AbsoluteUri));
      writer.Write(string.Format(CultureInfo.InvariantCulture, HIDDEN_INPUT_GET_SCORE, _url.ResultUrl.AbsoluteUri));

      // The fixed key "LaunchTestClick" registers the script once per page; the 500 ms delay runs
      // the click after the page has loaded. The script clicks the element with id
      // 'LaunchTestOnClick', which this method does not write.
      ScriptManager.RegisterStartupScript(this, GetType(), "LaunchTestClick", "" + "function launchTest() { $get('LaunchTestOnClick').click(); } addPageLoadOnce(function() { setTimeout(launchTest, 500); });", true);

      RenderEndTag(writer);
    }

    /// <summary>
    /// Overrides IControl.OnInit
    /// </summary>
    /// <param name="e">EventArgs.</param>
    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      // Created in OnInit so that CannotFindUrl in OnPreRender and Render can always use it.
      _tmmMessageBox = new DialogueWindowInformationControl();
      _tmmMessageBox.ID = "tmmMessageBox";
      _tmmMessageBox.SkinID = "UrlError";
      Controls.Add(_tmmMessageBox);
    }

    private void CannotFindUrl()
    {
      // Clearing _url is what stops Render from writing the launch inputs and script.
      this._url = null;

      _tmmMessageBox.Text = LocalizationUtility.GetResourceString("STR_ERROR_URL_NOT_FOUND");
      _tmmMessageBox.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");

      System.Text.StringBuilder script = new System.Text.StringBuilder();
      script.Append("addPageLoadOnce(function(){$find('");
      script.Append(_tmmMessageBox.ClientID);
      script.Append("').show();});");

      // Keyed by ClientID so that each launcher on a page registers its own dialog script once.
      ScriptManager.RegisterStartupScript(this, GetType(), ClientID, script.ToString(), true);
    }

    private const string HIDDEN_INPUT_LAUNCH_TEST = "<input type=\"hidden\" id=\"LaunchTestUrlForTmmBrowser\" value=\"{0}\" />";
    private const string HIDDEN_INPUT_GET_SCORE = "<input type=\"hidden\" id=\"GetScoreUrlForTmmBrowser\" value=\"{0}\" />";
    private SelvivikButton _buttonProgressionTest;
    private SelvivikButton _buttonCertificationTest;
    private SelvivikButton _buttonLevelTest;
    private SelvivikId _disciplineId;
    private string _interfaceLanguage;
    private DialogueWindowInformationControl _tmmMessageBox;

    private const string LAUNCH_BUTTON = "<a id=\"LaunchTestOnClick\"></a>";
    private const string CLICK_JS = "<script language=\"javascript\" type=\"text/javascript\" defer>addPageLoadOnce(function(){ $get('LaunchTestOnClick').click();});</script>";

    private UrlOfTest _url;
  }

}
