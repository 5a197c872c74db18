// Selvivik.TellMeMore.WebControls.Learning.MysteryPhrase.Script.MysteryPhraseKeyboardEnhanced.js: client control of
// MysteryPhraseKeyboard, registered as Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced; not in
// the first commit, written from the control. A SoftKeyboard of the mystery phrase whose keys, once tried, are used
// (usedKeys, compared without case): a used key is marked "used" and types nothing more; a disabled keyboard types
// nothing.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced.callBaseMethod(this, 'initialize');
        this._usedKeys = this._usedKeys || '';
        this._markKeys();
    },

    isUsed: function(key) {
        return !!key && this._usedKeys.toLowerCase().indexOf(key.toLowerCase()) >= 0;
    },

    addUsedKey: function(key) {
        if (this.isUsed(key)) return;
        this._usedKeys += key;
        this._markKeys();
    },

    setEnabled: function(enabled) {
        this._disabled = !enabled;
        if (enabled) {
            Sys.UI.DomElement.removeCssClass(this.get_element(), 'disabled');
        } else {
            Sys.UI.DomElement.addCssClass(this.get_element(), 'disabled');
        }
    },

    type: function(text) {
        if (this._disabled || this.isUsed(text)) return;
        Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced.callBaseMethod(this, 'type', [text]);
    },

    _markKeys: function() {
        var keys = this.get_element().getElementsByTagName('i');
        for (var i = 0; i < keys.length; i++) {
            if (this.isUsed(keys[i].textContent || keys[i].innerText)) {
                Sys.UI.DomElement.addCssClass(keys[i], 'used');
            } else {
                Sys.UI.DomElement.removeCssClass(keys[i], 'used');
            }
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced, ['usedKeys']);
Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced.registerClass('Selvivik.TellMeMore.WebControls.Learning.MysteryPhraseKeyboardEnhanced', Selvivik.Web.WebControls.SoftKeyboard);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
