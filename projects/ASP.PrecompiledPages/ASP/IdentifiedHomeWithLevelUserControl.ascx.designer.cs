namespace ASP {

public class objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithlevelusercontrol_ascx : Selvivik.TellMeMore.Web.SystemManagement.IdentifiedHomeWithLevelUserControl {
    
    private static bool __initialized;
    

    [System.Diagnostics.DebuggerNonUserCode()]
    public objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithlevelusercontrol_ascx() {
        this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/IdentifiedHomeWithLevelUserControl.ascx";
        if ((objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithlevelusercontrol_ascx.__initialized == false)) {
            objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithlevelusercontrol_ascx.__initialized = true;
        }
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblUserName() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblUserName = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblUserName";
        __ctrl.Text = "";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.LinkButton __BuildControllbnDisconnect() {
        global::System.Web.UI.WebControls.LinkButton __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.LinkButton();
        this.lbnDisconnect = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lbnDisconnect";
        __ctrl.CausesValidation = false;
        __ctrl.Click -= new System.EventHandler(this.LinkButtonDisconnect_Click);
        __ctrl.Click += new System.EventHandler(this.LinkButtonDisconnect_Click);
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblIntroduction() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblIntroduction = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblIntroduction";
        __ctrl.Text = "";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblQuickAccessTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblQuickAccessTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblQuickAccessTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblLesson() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblLesson = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblLesson";
        __ctrl.Text = "";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.LinkButton __BuildControllbtnChangeLesson() {
        global::System.Web.UI.WebControls.LinkButton __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.LinkButton();
        this.lbtnChangeLesson = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lbtnChangeLesson";
        __ctrl.CausesValidation = false;
        __ctrl.Click -= new System.EventHandler(this.LinkButtonChangeLesson_Click);
        __ctrl.Click += new System.EventHandler(this.LinkButtonChangeLesson_Click);
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblDonePercent() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblDonePercent = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblDonePercent";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::Selvivik.Web.WebControls.ProgressBarControl __BuildControlpbDonePercent() {
        global::Selvivik.Web.WebControls.ProgressBarControl __ctrl;
        __ctrl = new global::Selvivik.Web.WebControls.ProgressBarControl();
        this.pbDonePercent = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "pbDonePercent";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblTimeTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblTimeTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblTimeTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlliTimeLeftArea() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
        __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("li");
        this.liTimeLeftArea = __ctrl;
        __ctrl.ID = "liTimeLeftArea";
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
        System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblTimeTitle();
        __parser.AddParsedSubObject(__ctrl1);
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblUserLevel() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblUserLevel = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblUserLevel";
        __ctrl.Text = "";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.HyperLink __BuildControllinkChangeLevel() {
        global::System.Web.UI.WebControls.HyperLink __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.HyperLink();
        this.linkChangeLevel = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "linkChangeLevel";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnResume() {
        global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
        __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
        this.btnResume = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "btnResume";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblPieChartTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblPieChartTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblPieChartTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx __BuildControlPieChartUserControl1() {
        objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx __ctrl;
        __ctrl = new objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
        this.PieChartUserControl1 = __ctrl;
        __ctrl.InitializeAsUserControl(this.Page);
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Id", "PieChartUserControl1");
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblHistogramTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblHistogramTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblHistogramTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblFormationTime_RptMon_Summary() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblFormationTime_RptMon_Summary = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblFormationTime_RptMon_Summary";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblFormationTime_RptMon_Recommand() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblFormationTime_RptMon_Recommand = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblFormationTime_RptMon_Recommand";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx __BuildControlHistogramUserControl1() {
        objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx __ctrl;
        __ctrl = new objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx();
        this.HistogramUserControl1 = __ctrl;
        __ctrl.InitializeAsUserControl(this.Page);
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Id", "HistogramUserControl1");
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlulChartArea() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
        __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("ul");
        this.ulChartArea = __ctrl;
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "diagram");
        __ctrl.ID = "ulChartArea";
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <li class=\"competence\">\r\n                        <h2>\r\n  " +
                        "                          <span>\r\n                                "));
        System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblPieChartTitle();
        __parser.AddParsedSubObject(__ctrl1);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h2>\r\n                        <div class=\"images\">\r\n                            " +
                        ""));
        objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx __ctrl2;
        __ctrl2 = this.__BuildControlPieChartUserControl1();
        __parser.AddParsedSubObject(__ctrl2);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </li>\r\n                    <li cl" +
                        "ass=\"travel\">\r\n                        <h2>\r\n                            <span>\r\n" +
                        "                                "));
        System.Web.UI.WebControls.Label __ctrl3;
        __ctrl3 = this.__BuildControllblHistogramTitle();
        __parser.AddParsedSubObject(__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h2>\r\n                        <div class=\"ico\">\r\n                            " +
                        ""));
        System.Web.UI.WebControls.Label __ctrl4;
        __ctrl4 = this.__BuildControllblFormationTime_RptMon_Summary();
        __parser.AddParsedSubObject(__ctrl4);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<br />\r\n                            "));
        System.Web.UI.WebControls.Label __ctrl5;
        __ctrl5 = this.__BuildControllblFormationTime_RptMon_Recommand();
        __parser.AddParsedSubObject(__ctrl5);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                        <div class=\"images\">\r\n  " +
                        "                          "));
        objects_usercontrols_statistics_synthesis_charts_histogramusercontrol_ascx __ctrl6;
        __ctrl6 = this.__BuildControlHistogramUserControl1();
        __parser.AddParsedSubObject(__ctrl6);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </li>\r\n                " +
                        ""));
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblOnLineServiceTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblOnLineServiceTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblOnLineServiceTitle";
        __ctrl.Text = "Label";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblEuroNewsTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblEuroNewsTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblEuroNewsTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblEuroNewsText() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblEuroNewsText = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblEuroNewsText";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.HyperLink __BuildControllnkWeekLesson() {
        global::System.Web.UI.WebControls.HyperLink __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.HyperLink();
        this.lnkWeekLesson = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lnkWeekLesson";
        __ctrl.Target = "_blank";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpnlEuroNews() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
        __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("dd");
        this.pnlEuroNews = __ctrl;
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "lite");
        __ctrl.ID = "pnlEuroNews";
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <ul class=\"pic1\">\r\n                              " +
                        "  <li></li>\r\n                            </ul>\r\n                        " +
                        "    <ul>\r\n                                <li class=\"title\">\r\n             " +
                        "                       "));
        System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblEuroNewsTitle();
        __parser.AddParsedSubObject(__ctrl1);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                <li>\r\n                                " +
                        "    "));
        System.Web.UI.WebControls.Label __ctrl2;
        __ctrl2 = this.__BuildControllblEuroNewsText();
        __parser.AddParsedSubObject(__ctrl2);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                <li>\r\n                                " +
                        "    "));
        System.Web.UI.WebControls.HyperLink __ctrl3;
        __ctrl3 = this.__BuildControllnkWeekLesson();
        __parser.AddParsedSubObject(__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li></ul>\r\n                        "));
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblWorkTestTitle() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblWorkTestTitle = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblWorkTestTitle";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Label __BuildControllblWorkTestText() {
        global::System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new global::System.Web.UI.WebControls.Label();
        this.lblWorkTestText = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblWorkTestText";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnLaunchTest() {
        global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
        __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
        this.btnLaunchTest = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "btnLaunchTest";
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "assess");
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpnlPressionTest() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
        __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("dd");
        this.pnlPressionTest = __ctrl;
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "letText");
        __ctrl.ID = "pnlPressionTest";
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <ul class=\"pic2\">\r\n                              " +
                        "  <li></li>\r\n                            </ul>\r\n                        " +
                        "    <ul>\r\n                                <li class=\"title\">\r\n             " +
                        "                       "));
        System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblWorkTestTitle();
        __parser.AddParsedSubObject(__ctrl1);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                <li>\r\n                                " +
                        "    "));
        System.Web.UI.WebControls.Label __ctrl2;
        __ctrl2 = this.__BuildControllblWorkTestText();
        __parser.AddParsedSubObject(__ctrl2);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n                                <li>"));
        global::Selvivik.Web.WebControls.SelvivikButton __ctrl3;
        __ctrl3 = this.__BuildControlbtnLaunchTest();
        __parser.AddParsedSubObject(__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li></ul>\r\n                        "));
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpnlOnlineBlock() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
        __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.pnlOnlineBlock = __ctrl;
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "rightArea");
        __ctrl.ID = "pnlOnlineBlock";
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <div class=\"caption\">\r\n                        <h5 class=\"c" +
                        "omplement\">\r\n                            "));
        System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblOnLineServiceTitle();
        __parser.AddParsedSubObject(__ctrl1);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                    </div>\r\n                    <dl class=\"infoF" +
                        "rame\">\r\n                        "));
        System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
        __ctrl2 = this.__BuildControlpnlEuroNews();
        __parser.AddParsedSubObject(__ctrl2);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
        System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
        __ctrl3 = this.__BuildControlpnlPressionTest();
        __parser.AddParsedSubObject(__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </dl>\r\n                "));
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __BuildControlGuidedTourUserControl1() {
        objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __ctrl;
        __ctrl = new objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx();
        this.GuidedTourUserControl1 = __ctrl;
        __ctrl.InitializeAsUserControl(this.Page);
        __ctrl.ID = "GuidedTourUserControl1";
        __ctrl.IsToggleImageVisible = true;
        __ctrl.ControlWidth = "360";
        __ctrl.ControlHeight = "260";
        __ctrl.CssClass = "rightArea2";
        __ctrl.TitleCssClass = "guid";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __BuildControltestLauncher() {
        global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __ctrl;
        __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher();
        this.testLauncher = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "testLauncher";
        return __ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithlevelusercontrol_ascx __ctrl) {
        global::System.Web.UI.WebControls.Label __ctrl1;
        __ctrl1 = this.__BuildControllblUserName();
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        global::System.Web.UI.WebControls.LinkButton __ctrl2;
        __ctrl2 = this.__BuildControllbnDisconnect();
        __parser.AddParsedSubObject(__ctrl2);
        global::System.Web.UI.WebControls.Label __ctrl3;
        __ctrl3 = this.__BuildControllblIntroduction();
        __parser.AddParsedSubObject(__ctrl3);
        global::System.Web.UI.WebControls.Label __ctrl4;
        __ctrl4 = this.__BuildControllblQuickAccessTitle();
        __parser.AddParsedSubObject(__ctrl4);
        global::System.Web.UI.WebControls.Label __ctrl5;
        __ctrl5 = this.__BuildControllblLesson();
        __parser.AddParsedSubObject(__ctrl5);
        global::System.Web.UI.WebControls.LinkButton __ctrl6;
        __ctrl6 = this.__BuildControllbtnChangeLesson();
        __parser.AddParsedSubObject(__ctrl6);
        global::System.Web.UI.WebControls.Label __ctrl7;
        __ctrl7 = this.__BuildControllblDonePercent();
        __parser.AddParsedSubObject(__ctrl7);
        global::Selvivik.Web.WebControls.ProgressBarControl __ctrl8;
        __ctrl8 = this.__BuildControlpbDonePercent();
        __parser.AddParsedSubObject(__ctrl8);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9;
        __ctrl9 = this.__BuildControlliTimeLeftArea();
        __parser.AddParsedSubObject(__ctrl9);
        global::System.Web.UI.WebControls.Label __ctrl10;
        __ctrl10 = this.__BuildControllblUserLevel();
        __parser.AddParsedSubObject(__ctrl10);
        global::System.Web.UI.WebControls.HyperLink __ctrl11;
        __ctrl11 = this.__BuildControllinkChangeLevel();
        __parser.AddParsedSubObject(__ctrl11);
        global::Selvivik.Web.WebControls.SelvivikButton __ctrl12;
        __ctrl12 = this.__BuildControlbtnResume();
        __parser.AddParsedSubObject(__ctrl12);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl13;
        __ctrl13 = this.__BuildControlulChartArea();
        __parser.AddParsedSubObject(__ctrl13);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl14;
        __ctrl14 = this.__BuildControlpnlOnlineBlock();
        __parser.AddParsedSubObject(__ctrl14);
        objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __ctrl15;
        __ctrl15 = this.__BuildControlGuidedTourUserControl1();
        __parser.AddParsedSubObject(__ctrl15);
        global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __ctrl16;
        __ctrl16 = this.__BuildControltestLauncher();
        __parser.AddParsedSubObject(__ctrl16);
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
    }
    
    private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    \r\n    <script type=\"text/javascript\">    \r\n    function SetScoreFromTmmBrows" +
                "er(score)\r\n    {\r\n        __trace(score);\r\n        document.getElementById(\"hid" +
                "denUsertestResult\").setAttribute(\"value\", score);\r\n        setTimeout(\"__doPos" +
                "tBack(\'");
        __w.Write(this.UniqueID);
        __w.Write("\', \'\')\", 1);\r\n    }    \r\n</script>\r\n<div class=\"learning\">\r\n    <div cla" +
                "ss=\"TMMentry\">\r\n        <div class=\"homePage\">\r\n            <h2>\r\n                " +
                "");
        parameterContainer.Controls[0].RenderControl(__w);
        __w.Write("</h2>\r\n            <div class=\"leftArea\">\r\n                <div class=\"guideReg" +
                "\">\r\n                    ");
        parameterContainer.Controls[1].RenderControl(__w);
        __w.Write("\r\n                    <p>\r\n                        ");
        parameterContainer.Controls[2].RenderControl(__w);
        __w.Write("</p>\r\n                </div>\r\n                <div class=\"entrance\">\r\n                " +
                "<dl>\r\n                    <dt class=\"title\">\r\n                        ");
        parameterContainer.Controls[3].RenderControl(__w);
        __w.Write("</dt>\r\n                    <dd class=\"resumeWrap\">\r\n                        <ul>\r\n  " +
                "                          <li>\r\n                                ");
        parameterContainer.Controls[4].RenderControl(__w);
        __w.Write("&nbsp;[");
        parameterContainer.Controls[5].RenderControl(__w);
        __w.Write("]\r\n                            </li>\r\n                            <li>\r\n         " +
                "                       ");
        parameterContainer.Controls[6].RenderControl(__w);
        parameterContainer.Controls[7].RenderControl(__w);
        __w.Write("\r\n                            </li>\r\n                            ");
        parameterContainer.Controls[8].RenderControl(__w);
        __w.Write("\r\n                            <li>\r\n                                ");
        parameterContainer.Controls[9].RenderControl(__w);
        __w.Write("\r\n                                [");
        parameterContainer.Controls[10].RenderControl(__w);
        __w.Write("]</li>\r\n                            <li class=\"button\">\r\n                        " +
                "        ");
        parameterContainer.Controls[11].RenderControl(__w);
        __w.Write("\r\n                            </li>\r\n                        </ul>\r\n          " +
                "          </dd>\r\n                </dl>\r\n                </div>\r\n                " +
                "");
        parameterContainer.Controls[12].RenderControl(__w);
        __w.Write("\r\n            </div>\r\n            <div class=\"otherTranning\">\r\n               " +
                " ");
        parameterContainer.Controls[13].RenderControl(__w);
        __w.Write("\r\n                ");
        parameterContainer.Controls[14].RenderControl(__w);
        __w.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<input type=\"hid" +
                "den\" id=\"hiddenUsertestResult\" name=\"hiddenUsertestResult\" />\r\n");
        parameterContainer.Controls[15].RenderControl(__w);
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
}
}
