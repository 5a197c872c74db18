// Selvivik.TellMeMore.WebControls.Learning.Writing.VideoHolder.VideoHolder.js: client control of VideoHolder, the film
// a writing activity describes; not in the first commit, written from the control. The film (mediumReference) plays
// in an HTML video element of the given size (videoControlWidth, videoControlHeight) in place of the control's video
// component; the play/pause button (playPauseButtonId, classes playCss/pauseCss) and the stop button drive it, and the
// previous and next buttons, when enabled, move it five seconds back or on.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.VideoHolder = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.VideoHolder.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.VideoHolder.prototype = {
    set_id: function(id) {
    },

    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.VideoHolder.callBaseMethod(this, 'initialize');
        var video = this._video = document.createElement('video');
        if (this._videoControlWidth) video.width = parseInt(this._videoControlWidth, 10);
        if (this._videoControlHeight) video.height = parseInt(this._videoControlHeight, 10);
        if (this._mediumReference) video.src = this._mediumReference;
        this.get_element().insertBefore(video, this.get_element().firstChild);
        $addHandler(video, 'ended', Function.createDelegate(this, this._update));
        this._click(this._playPauseButtonId, this.playOrPause);
        this._click(this._stopButtonId, this.stop);
        this._click(this._previousButtonId, function() { if (this._enablePrevious) this._video.currentTime = Math.max(0, this._video.currentTime - 5); });
        this._click(this._nextButtonId, function() { if (this._enableNext) this._video.currentTime += 5; });
        this._update();
    },

    playOrPause: function() {
        if (this._video.paused) {
            var played = this._video.play();
            if (played && played['catch']) played['catch'](function() { });
        } else {
            this._video.pause();
        }
        this._update();
    },

    stop: function() {
        this._video.pause();
        this._video.currentTime = 0;
        this._update();
    },

    _update: function() {
        var button = $get(this._playPauseButtonId);
        if (button) button.className = this._video.paused || this._video.ended ? this._playCss : this._pauseCss;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.VideoHolder, ['playPauseButtonId', 'stopButtonId',
    'nextButtonId', 'previousButtonId', 'playCss', 'pauseCss', 'videoControlWidth', 'videoControlHeight', 'mediumReference',
    'videoComponent', 'enablePrevious', 'enableNext']);
Selvivik.TellMeMore.WebControls.Learning.VideoHolder.registerClass('Selvivik.TellMeMore.WebControls.Learning.VideoHolder', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
