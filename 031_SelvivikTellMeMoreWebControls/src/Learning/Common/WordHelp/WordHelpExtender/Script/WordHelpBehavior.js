// Selvivik.TellMeMore.WebControls.Learning.Common.WordHelp.WordHelpExtender.Script.WordHelpBehavior.js: client behaviour
// of WordHelpExtender (the help on the words of an activity), registered as
// Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior; not in the first commit, written from the extender and
// the toolbar that drives it (group activities-2 of the plan; written here because every activity page creates it).
// The toolbar's menus put it in a mode (setMode: translation, conjugation, grammar, pronunciation, sound); while in a
// mode the words that carry help (cssWordWithHelp) show cssWordWithHelpInMode, and a click on one of them or on the
// page leaves the mode.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.initializeBase(this, [element]);
    this._currentMode = null;
};

Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.prototype = {
    _words: function() {
        if (!this._cssWordWithHelp) return [];
        var all = document.getElementsByTagName('*'), words = [];
        for (var i = 0; i < all.length; i++) {
            if (Sys.UI.DomElement.containsCssClass(all[i], this._cssWordWithHelp)) words.push(all[i]);
        }
        return words;
    },

    getMode: function() {
        return this._currentMode;
    },

    setMode: function(mode) {
        if (this._disableContextualHelpOnWord) return;
        this._currentMode = mode;
        var words = this._words();
        for (var i = 0; i < words.length && this._cssWordWithHelpInMode; i++) {
            if (mode) {
                Sys.UI.DomElement.addCssClass(words[i], this._cssWordWithHelpInMode);
            } else {
                Sys.UI.DomElement.removeCssClass(words[i], this._cssWordWithHelpInMode);
            }
        }
        if (mode && !this._leaveHandler) {
            var self = this;
            this._leaveHandler = function() {
                window.setTimeout(function() { self.setMode(null); }, 0);
            };
            window.setTimeout(function() { $addHandler(document, 'click', self._leaveHandler); }, 0);
        } else if (!mode && this._leaveHandler) {
            $removeHandler(document, 'click', this._leaveHandler);
            this._leaveHandler = null;
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior, ['mode', 'separator', 'cssMenu',
    'cssWordWithHelp', 'cssWordWithHelpInMode', 'listenText', 'pronounceText', 'conjugateText', 'grammarLinksText',
    'activityExtenderId', 'disableContextualHelpOnWord']);
Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
