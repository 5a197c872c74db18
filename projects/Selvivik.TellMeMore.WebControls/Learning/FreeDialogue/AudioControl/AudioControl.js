// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.AudioControl.js: client control of AudioControl
// (the free dialogue's player of the current messages), registered as Selvivik.TellMeMore.WebControls.Learning
// .AudioControl; not in the first commit, written from the control and its template. setSound(urls) gives it the
// sounds to play in turn; its play button (startButtonId) plays them with the free dialogue's player
// (sp_play_free_dialog) or pauses them (playCss / pauseCss), stop (stopButtonId, when enableStop) stops them, previous
// and next (enablePrevious, enableNext) raise "previous" and "next"; "ended" is raised after the last sound.
// setVisible(visible) and setDisplay(display) show the player as the template's visibility and display do.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.AudioControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.AudioControl.initializeBase(this, [element]);
    this._sounds = [];
    this._index = 0;
    this._playing = false;
};

Selvivik.TellMeMore.WebControls.Learning.AudioControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.AudioControl.callBaseMethod(this, 'initialize');
        this._click(this._startButtonId, function() { if (this._playing) this.pause(); else this.play(); });
        this._click(this._stopButtonId, this.stop);
        this._click(this._previousButtonId, function() { this._raise('previous'); });
        this._click(this._nextButtonId, function() { this._raise('next'); });
        this._endedHandler = Function.createDelegate(this, this._onEnded);
    },

    _setPlaying: function(playing) {
        this._playing = playing;
        var button = $get(this._startButtonId);
        if (button) button.className = playing ? this._pauseCss : this._playCss;
    },

    setSound: function(urls) {
        this.stop();
        this._sounds = urls instanceof Array ? urls : (urls ? [urls] : []);
        this._index = 0;
    },

    play: function() {
        if (!this._sounds.length || typeof(sp_play_free_dialog) != 'function') return;
        var audio = sp_play_free_dialog(this._sounds[this._index]);
        if (!this._listening) {
            $addHandler(audio, 'ended', this._endedHandler);
            this._listening = true;
        }
        this._setPlaying(true);
    },

    _onEnded: function() {
        if (!this._playing) return;
        if (this._index + 1 < this._sounds.length) {
            this._index++;
            this.play();
            return;
        }
        this._index = 0;
        this._setPlaying(false);
        this._raise('ended');
    },

    pause: function() {
        if (typeof(sp_pause_free_dialog) == 'function') sp_pause_free_dialog();
        this._setPlaying(false);
    },

    stop: function() {
        if (this._playing && typeof(sp_stop_free_dialog) == 'function') sp_stop_free_dialog();
        this._index = 0;
        this._setPlaying(false);
    },

    setVisible: function(visible) {
        this._visible = visible;
        this.get_element().style.visibility = visible ? 'visible' : 'hidden';
    },

    setDisplay: function(display) {
        this.get_element().style.display = display ? 'block' : 'none';
    },

    add_previous: function(handler) { this.get_events().addHandler('previous', handler); },
    add_next: function(handler) { this.get_events().addHandler('next', handler); },
    add_ended: function(handler) { this.get_events().addHandler('ended', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.AudioControl, ['startButtonId', 'previousButtonId',
    'nextButtonId', 'stopButtonId', 'activeCss', 'inactiveCss', 'playCss', 'pauseCss', 'stopCss', 'disableNextCss',
    'disablePreviousCss', 'nextCss', 'previousCss', 'disablePauseCss', 'disableStopCss', 'visible', 'enablePrevious',
    'enableNext', 'enableStop']);
Selvivik.TellMeMore.WebControls.Learning.AudioControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.AudioControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
