// Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js: the page's video player (VideoPlayerCtrl, registered by
// ScriptUtility.RegisterVideoPlayerScriptResource before the startup scripts that call it); not in the first commit,
// written from its callers. Like the sound player it loads before the AJAX library and uses plain functions.
// vp_insert(playerUrl, controlId, width, height) puts an HTML video element of that size before the element controlId
// (the player file the callers name, a Flash movie, is not used) and gives it back; vp_play(controlId, url) plays a
// video in it, vp_stop(controlId) stops it.
function vp_get(controlId) {
    return document.getElementById(controlId + '_video');
}

function vp_insert(playerUrl, controlId, width, height) {
    var video = vp_get(controlId);
    if (video) return video;
    var control = document.getElementById(controlId);
    video = document.createElement('video');
    video.id = controlId + '_video';
    video.controls = true;
    if (width) video.width = width;
    if (height) video.height = height;
    if (control && control.parentNode) {
        control.parentNode.insertBefore(video, control);
    } else {
        (document.body || document.documentElement).appendChild(video);
    }
    return video;
}

function vp_play(controlId, url) {
    var video = vp_insert(null, controlId);
    if (url) video.setAttribute('src', url);
    var played = video.play();
    if (played && played['catch']) played['catch'](function() { });
    return video;
}

function vp_stop(controlId) {
    var video = vp_get(controlId);
    if (video) video.pause();
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
