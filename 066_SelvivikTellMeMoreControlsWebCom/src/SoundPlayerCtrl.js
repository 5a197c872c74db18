// Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl.js: the page's sound player (SoundPlayerCtrl, registered by
// ScriptUtility.RegisterSoundPlayerScriptResource); not in the first commit, written from the control, which renders
// only its element. One HTML audio element plays a sound at a time:
// Selvivik.TellMeMore.Controls.WebComponents.SoundPlayer.play(url[, onEnded]) and .stop().
Type.registerNamespace('Selvivik.TellMeMore.Controls.WebComponents');

Selvivik.TellMeMore.Controls.WebComponents.SoundPlayer = {
    _audio: null,

    play: function(url, onEnded) {
        this.stop();
        var audio = this._audio || (this._audio = new Audio());
        audio.onended = onEnded || null;
        audio.src = url;
        var played = audio.play();
        if (played && played['catch']) played['catch'](function() { });
        return audio;
    },

    stop: function() {
        if (this._audio) {
            this._audio.pause();
            this._audio.onended = null;
        }
    }
};

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
