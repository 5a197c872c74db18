// Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl.js: the page functions that the recognition ActiveX
// (RecoActiveXCtrl's object and its event scripts) calls; not in the first commit, written from the control. The
// events go to the speech recognition behaviour (AjaxId): the frame energy is the sound level, an engine state of 1
// a started recording, another state a recording that ended without result, an error a recording error.
function ax_DefineSoundLevel(ajaxId, energy) {
    var reco = $find(ajaxId);
    if (reco) reco.defineSoundLevel(energy);
}
function ax_TreatMessage(ajaxId, componentId, state) {
    var reco = $find(ajaxId);
    if (!reco) return;
    if (state == 1) {
        reco.startRecording();
    } else {
        reco.manualStop();
    }
}
function ax_TreatError(ajaxId) {
    var reco = $find(ajaxId);
    if (reco) reco.recordingError();
}
function ax_PlaysoundFinished(ajaxId) {
    var reco = $find(ajaxId);
    if (reco) reco.manualStop();
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
