// Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js: the page's video player (VideoPlayerCtrl, registered by
// ScriptUtility.RegisterVideoPlayerScriptResource before the startup scripts that call it); not in the first commit,
// written from its callers. Like the sound player it loads before the AJAX library and uses plain functions.
// vp_insert(playerUrl, controlId, width, height) puts an HTML video element of that size before the element controlId
// (the player file the callers name, a Flash movie, is not used) and gives it back; vp_setData(videoUrl, mode,
// soundUrl, play) gives the last player inserted its video (or, without a video, its sound) and starts it when play is
// true; vp_play(controlId, url) plays a video in a player, vp_stop(controlId) stops it.
var vp_current = null;

function vp_get(controlId) {
    return controlId ? document.getElementById(controlId + '_video') : vp_current;
}

function vp_insert(playerUrl, controlId, width, height) {
    var video = vp_get(controlId);
    if (video) return vp_current = video;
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
    return vp_current = video;
}

function vp_setData(videoUrl, mode, soundUrl, play) {
    var video = vp_current || vp_insert(null, 'videoPlayer');
    var url = videoUrl || soundUrl;
    if (url) video.setAttribute('src', url);
    if (play && url) {
        var played = video.play();
        if (played && played['catch']) played['catch'](function() { });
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
