// Selvivik.TellMeMore.Controls.WebComponents.RecoServerCtrl.js: the page functions that the server-side recognition
// component (RecoServerCtrl's Flash object, FlashVars ajaxComponentID) calls; not in the first commit, written from the
// control. They hand its events to the speech recognition behaviour named by ajaxComponentID, as the desktop engine's.
function srv_StartRecording(ajaxId) {
    var reco = $find(ajaxId);
    if (reco) reco.startRecording();
}
function srv_DefineSoundLevel(ajaxId, level) {
    var reco = $find(ajaxId);
    if (reco) reco.defineSoundLevel(level);
}
function srv_RecordingSuccess(ajaxId, index, score, badWordIndex, curves) {
    var reco = $find(ajaxId);
    if (reco) reco.recordingSuccess(index, score, badWordIndex, curves);
}
function srv_RecordingError(ajaxId) {
    var reco = $find(ajaxId);
    if (reco) reco.recordingError();
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
