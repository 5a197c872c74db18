// Components/Javascript/ComponentsDeployment.js: the speech recognition component script that the master page adds
// to its head (DefaultMasterPage.RecoInitialization); not in the first commit, written from its callers. The
// component is on the client when the page runs in the TellMeMore desktop window, which opens the site with
// "recomode=DLL" (BasePage.InitRecoMode keeps it in the RecoDll cookie and the master page writes _isTmmBrowser):
// then the master page's setRecoModeDll() asks the server for the DLL recognition mode on the next postback.
// DetectSelvivikComponentVX(siteRoot), which the master page calls when an activity with recognition sets its discipline
// (DefineCurrentDiscipline), looks for the component again the same way and tells whether it is there.
(function() {
    var found = function() {
        return window._isTmmBrowser === true || /(^|;\s*)RecoDll=True(;|$)/.test(document.cookie);
    };
    var deploy = function() {
        if (found() && typeof(window.setRecoModeDll) === 'function') {
            window.setRecoModeDll();
        }
    };
    window.DetectSelvivikComponentVX = function(siteRoot) {
        deploy();
        return found();
    };
    if (window.addEventListener) {
        window.addEventListener('load', deploy, false);
    } else if (window.attachEvent) {
        window.attachEvent('onload', deploy);
    }
})();
