// Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBar.Script.VideoPlayerControlBarBehavior.js:
// client control of VideoPlayerControlBar; not in the first commit, written from the control. Its play button
// (playButtonId) plays or pauses the video element of its player, its stop button (stopButtonId) stops it; the
// buttons take the normal, disabled and pause classes the control gives; with auto the video plays at once.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RolePlaying');

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior.callBaseMethod(this, 'initialize');
        var play = $get(this._playButtonId), stop = $get(this._stopButtonId);
        if (play) $addHandler(play, 'click', Function.createDelegate(this, function(e) { e.preventDefault(); this.playOrPause(); }));
        if (stop) $addHandler(stop, 'click', Function.createDelegate(this, function(e) { e.preventDefault(); this.stop(); }));
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var video = this.getVideo();
            if (video) {
                $addHandler(video, 'ended', Function.createDelegate(this, this._update));
                if (this._auto) this.playOrPause();
            }
            this._update();
        }));
    },

    getVideo: function() {
        return this.get_element().getElementsByTagName('video')[0] || null;
    },

    playOrPause: function() {
        var video = this.getVideo();
        if (!video) return;
        if (video.paused) {
            var played = video.play();
            if (played && played['catch']) played['catch'](function() { });
        } else {
            video.pause();
        }
        this._update();
    },

    stop: function() {
        var video = this.getVideo();
        if (!video) return;
        video.pause();
        video.currentTime = 0;
        this._update();
    },

    _update: function() {
        var video = this.getVideo(), play = $get(this._playButtonId), stop = $get(this._stopButtonId);
        var playing = video && !video.paused && !video.ended;
        if (play) play.className = !video ? this._disablePlayCss : playing ? this._normalPauseCss : this._normalPlayCss;
        if (stop) stop.className = playing ? this._normalStopCss : this._disableStopCss;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior, ['auto',
    'playButtonId', 'stopButtonId', 'normalPlayCss', 'disablePlayCss', 'normalStopCss', 'disableStopCss', 'normalPauseCss']);
Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.RolePlaying.VideoPlayerControlBarBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
