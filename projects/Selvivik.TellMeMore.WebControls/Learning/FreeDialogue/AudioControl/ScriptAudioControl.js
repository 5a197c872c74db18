// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.ScriptAudioControl.js: client control of
// ScriptAudioControl (the player of the free dialogue's script), registered as Selvivik.TellMeMore.WebControls.Learning
// .ScriptAudioControl; not in the first commit, written from the control and its template. Its buttons raise "play",
// "pause", "stop", "previous" and "next" (startButtonId shows playCss or pauseCss as setPlaying says); the page moves
// through the script items and shows where it is with setProgress(position, count) on its progress bar
// (progressBarId, a ScriptProgressBar).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl.initializeBase(this, [element]);
    this._playing = false;
};

Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl.callBaseMethod(this, 'initialize');
        this._click(this._startButtonId, function() { this._raise(this._playing ? 'pause' : 'play'); });
        this._click(this._stopButtonId, function() { this._raise('stop'); });
        this._click(this._previousButtonId, function() { this._raise('previous'); });
        this._click(this._nextButtonId, function() { this._raise('next'); });
    },

    setPlaying: function(playing) {
        this._playing = playing;
        var button = $get(this._startButtonId);
        if (button) button.className = playing ? this._pauseCss : this._playCss;
    },

    setProgress: function(position, count) {
        var bar = $find(this._progressBarId);
        if (bar) bar.setProgress(position, count);
    },

    add_play: function(handler) { this.get_events().addHandler('play', handler); },
    add_pause: function(handler) { this.get_events().addHandler('pause', handler); },
    add_stop: function(handler) { this.get_events().addHandler('stop', handler); },
    add_previous: function(handler) { this.get_events().addHandler('previous', handler); },
    add_next: function(handler) { this.get_events().addHandler('next', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl, ['startButtonId', 'previousButtonId',
    'nextButtonId', 'stopButtonId', 'activeCss', 'inactiveCss', 'playCss', 'pauseCss', 'stopCss', 'disableNextCss',
    'disablePreviousCss', 'nextCss', 'previousCss', 'disablePauseCss', 'disableStopCss', 'visible', 'enablePrevious',
    'enableNext', 'progressBarId']);
Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
