// Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl.js: the page's sound player (SoundPlayerCtrl, registered by
// ScriptUtility.RegisterSoundPlayerScriptResource before the startup scripts that call it); not in the first commit,
// written from its callers. It is added with the page's other client script resources, before the AJAX library, so
// it uses plain functions. sp_insert(playerUrl) readies the player: one HTML audio element (the player file the
// callers name, a Flash movie, is not used); sp_play(url, mode) plays a sound, or stops it when the same sound is
// playing (mode 0, SoundPlayerMode.SOUND_PLAYER_MODE_PLAY_AND_STOP); sp_stop() stops it.
var sp_audio = null;

function sp_insert(playerUrl) {
    if (!sp_audio) {
        sp_audio = document.createElement('audio');
        sp_audio.id = 'soundPlayer';
        (document.body || document.documentElement).appendChild(sp_audio);
    }
    return sp_audio;
}

function sp_play(url, mode) {
    var audio = sp_insert();
    if (!url) return audio;
    if (!audio.paused && audio.getAttribute('src') == url && String(mode || 0) == '0') {
        sp_stop();
        return audio;
    }
    audio.setAttribute('src', url);
    var played = audio.play();
    if (played && played['catch']) played['catch'](function() { });
    return audio;
}

function sp_stop() {
    if (sp_audio) {
        sp_audio.pause();
        try { sp_audio.currentTime = 0; } catch (e) { }
    }
}

// The free dialogue's player (sp_insert_free_dialog, PlayerJavaScript's free dialogue calls): an audio element of its
// own, so that its messages and the page's other sounds do not stop each other. sp_play_free_dialog(url, title) plays
// a sound (or goes on with the paused one) and gives the element, sp_pause_free_dialog() pauses, sp_stop_free_dialog()
// stops.
var sp_audio_free_dialog = null;

function sp_insert_free_dialog(playerUrl) {
    if (!sp_audio_free_dialog) {
        sp_audio_free_dialog = document.createElement('audio');
        sp_audio_free_dialog.id = 'soundPlayerFreeDialog';
        (document.body || document.documentElement).appendChild(sp_audio_free_dialog);
    }
    return sp_audio_free_dialog;
}

function sp_play_free_dialog(url, title) {
    var audio = sp_insert_free_dialog();
    if (url && audio.getAttribute('src') != url) audio.setAttribute('src', url);
    var played = audio.play();
    if (played && played['catch']) played['catch'](function() { });
    return audio;
}

function sp_pause_free_dialog() {
    if (sp_audio_free_dialog) sp_audio_free_dialog.pause();
}

function sp_stop_free_dialog() {
    if (sp_audio_free_dialog) {
        sp_audio_free_dialog.pause();
        try { sp_audio_free_dialog.currentTime = 0; } catch (e) { }
    }
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
