// Selvivik.Web.WebControls.VideoPlayer.Script.VideoPlayerBehavior.js: client behaviour of VideoPlayerExtender,
// registered as Selvivik.Web.WebControls.VideoPlayerBehavior; not in the first commit, written from the extender. It
// plays a video in its target with an HTML video element (the target itself when it is one, else one it adds) and
// raises "ended" when the video ends.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.VideoPlayerBehavior = function(element) {
    Selvivik.Web.WebControls.VideoPlayerBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.VideoPlayerBehavior.prototype = {
    getVideo: function() {
        var target = this.get_element();
        if (target.tagName && target.tagName.toLowerCase() == 'video') return target;
        var found = target.getElementsByTagName ? target.getElementsByTagName('video') : [];
        if (found.length) return found[0];
        var video = document.createElement('video');
        video.controls = true;
        var self = this;
        video.addEventListener('ended', function() {
            var handler = self.get_events().getHandler('ended');
            if (handler) handler(self, Sys.EventArgs.Empty);
        });
        if (target.appendChild && target.tagName) target.appendChild(video);
        return video;
    },

    play: function(url) {
        var video = this.getVideo();
        if (url) video.src = url;
        video.play();
    },

    pause: function() {
        this.getVideo().pause();
    },

    stop: function() {
        var video = this.getVideo();
        video.pause();
        video.currentTime = 0;
    },

    add_ended: function(handler) { this.get_events().addHandler('ended', handler); },
    remove_ended: function(handler) { this.get_events().removeHandler('ended', handler); }
};

Selvivik.Web.WebControls.VideoPlayerBehavior.registerClass('Selvivik.Web.WebControls.VideoPlayerBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
