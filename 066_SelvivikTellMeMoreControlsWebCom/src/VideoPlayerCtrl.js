// Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js: the page's video player (VideoPlayerCtrl, registered by
// ScriptUtility.RegisterVideoPlayerScriptResource); not in the first commit, written from the control, which renders
// only its element. Selvivik.TellMeMore.Controls.WebComponents.VideoPlayer.play(container, url[, onEnded]) plays a
// video in an HTML video element put into the container (an element or its id); stop(container) stops it.
Type.registerNamespace('Selvivik.TellMeMore.Controls.WebComponents');

Selvivik.TellMeMore.Controls.WebComponents.VideoPlayer = {
    getVideo: function(container) {
        var element = typeof(container) == 'string' ? document.getElementById(container) : container;
        if (!element) return null;
        if (element.tagName.toLowerCase() == 'video') return element;
        var found = element.getElementsByTagName('video');
        if (found.length) return found[0];
        var video = document.createElement('video');
        video.controls = true;
        element.appendChild(video);
        return video;
    },

    play: function(container, url, onEnded) {
        var video = this.getVideo(container);
        if (!video) return null;
        video.onended = onEnded || null;
        if (url) video.src = url;
        var played = video.play();
        if (played && played['catch']) played['catch'](function() { });
        return video;
    },

    stop: function(container) {
        var video = this.getVideo(container);
        if (video) video.pause();
    }
};

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
