// Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl.js: the recording beep (RecoBeepCtrl); not in the first
// commit, written from the control, whose Flash object (acSpeechRecognitionRecoBeep) no current browser plays. The
// beep that marks the start of a recording is a short tone of the page's audio:
// Selvivik.TellMeMore.Controls.WebComponents.RecoBeep.play().
// The speech recognition control adds it before the AJAX library (as its sibling scripts), so its namespace is made
// without Type.registerNamespace.
(function(root, names) {
    for (var i = 0; i < names.length; i++) root = root[names[i]] = root[names[i]] || {};
})(window, ['Selvivik', 'TellMeMore', 'Controls', 'WebComponents']);

Selvivik.TellMeMore.Controls.WebComponents.RecoBeep = {
    play: function() {
        var AudioContext = window.AudioContext || window.webkitAudioContext;
        if (!AudioContext) return;
        var context = Selvivik.TellMeMore.Controls.WebComponents.RecoBeep._context || (Selvivik.TellMeMore.Controls.WebComponents.RecoBeep._context = new AudioContext());
        var oscillator = context.createOscillator();
        oscillator.frequency.value = 880;
        oscillator.connect(context.destination);
        oscillator.start();
        oscillator.stop(context.currentTime + 0.15);
    }
};

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
