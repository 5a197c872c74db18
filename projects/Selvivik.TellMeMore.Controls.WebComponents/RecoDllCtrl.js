// Selvivik.TellMeMore.Controls.WebComponents.RecoDllCtrl.js: the page functions through which the desktop window's
// recognition engine (TellMeMoreBrowser, Dll mode) answers the page; not in the first commit, written from the window's
// InvokeScript calls. Each hands the event to the speech recognition behaviour named by its first argument.
function dll_find(ajaxId) {
    return typeof($find) == 'function' ? $find(ajaxId) : null;
}
function dll_StartRecording(ajaxId) {
    var reco = dll_find(ajaxId);
    if (reco) reco.startRecording();
}
function dll_DefineSoundLevel(ajaxId, level) {
    var reco = dll_find(ajaxId);
    if (reco) reco.defineSoundLevel(level);
}
function dll_RecordingSuccess(ajaxId, index, score, badWordIndex, curves) {
    var reco = dll_find(ajaxId);
    if (reco) reco.recordingSuccess(index, score, badWordIndex, curves);
}
function dll_RecordingError(ajaxId) {
    var reco = dll_find(ajaxId);
    if (reco) reco.recordingError();
}
function dll_RecoManualStop(ajaxId) {
    var reco = dll_find(ajaxId);
    if (reco) reco.manualStop();
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
