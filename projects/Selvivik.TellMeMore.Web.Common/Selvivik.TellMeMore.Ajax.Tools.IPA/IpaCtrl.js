// Selvivik.TellMeMore.Ajax.Tools.IPA.IpaCtrl.js: the IPA display of the pronunciation of a phoneme
// (PronunciationPhonemeSubActivityControl, ScriptUtility.RegisterIpaScriptResource); not in the first commit, written
// from the control's start-up scripts. step1ipa_insert(path) and step2ipa_insert(path) set up the phoneme area of
// each step (lbStepOnePhoneme, lbStepTwoPhoneme), where the control's ipa_setIpa/ipa_setIpa2 write the IPA character,
// in place of the player the path names: the area shows the character in the IPA font of the theme (class "ipa")
// and, clicked, plays the phoneme's sound that the page names in the area's data-sound attribute.
// It is registered with the page's client script resources, before the AJAX library, so its namespace is made
// without Type.registerNamespace.
(function(root, names) {
    for (var i = 0; i < names.length; i++) root = root[names[i]] = root[names[i]] || {};
})(window, ['Selvivik', 'TellMeMore', 'Ajax', 'Tools', 'IPA']);

Selvivik.TellMeMore.Ajax.Tools.IPA.insert = function(areaId, path) {
    var area = document.getElementById(areaId);
    if (!area || area.getAttribute('data-ipa')) return;
    area.setAttribute('data-ipa', path || '');
    Sys.UI.DomElement.addCssClass(area, 'ipa');
    $addHandler(area, 'click', function() {
        var sound = area.getAttribute('data-sound');
        var player = Selvivik.TellMeMore.Controls && Selvivik.TellMeMore.Controls.WebComponents && Selvivik.TellMeMore.Controls.WebComponents.SoundPlayer;
        if (sound && player) player.play(sound);
    });
};

function step1ipa_insert(path) {
    Selvivik.TellMeMore.Ajax.Tools.IPA.insert('lbStepOnePhoneme', path);
}

function step2ipa_insert(path) {
    Selvivik.TellMeMore.Ajax.Tools.IPA.insert('lbStepTwoPhoneme', path);
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
