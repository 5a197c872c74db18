// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Common.Toolbar.Script.Toolbar.js: client control of the
// activity toolbar (Toolbar.cs), registered as Selvivik.Web.WebControls.Toolbar; not in the first commit, written from
// its server control. The arrows call onClickArrow(buttonId, menuId[, isDefault]) and open the button's popup menu; the
// menu items call translateWord, conjugateWord, getWordGrammar, pronounceWord and listenWord, which put the word help
// (wordHelpBehaviorId) in that mode; updateTags(tags) takes the Tags of a sub-activity answer (enableConjugation,
// enableGrammar, enablePronunciation, enablePlaySound: whether the page holds such words) and makes the pedagogical
// tools button active when one of them is set. The default actions are script text run by the buttons
// (SelvivikButton.ClientTriggerFunction "get_…DefaultAction().eval()"), defined here when the page has none; the menu
// items run ClientEventHandler's "….newDelegate(scope, [arguments])()" (BehaviorBase.js).
Type.registerNamespace('Selvivik.Web.WebControls');

if (!String.prototype.eval) {
    String.prototype.eval = function() { return window.eval(String(this)); };
}

Selvivik.Web.WebControls.Toolbar = function(element) {
    Selvivik.Web.WebControls.Toolbar.initializeBase(this, [element]);
    this._tags = {};
};

Selvivik.Web.WebControls.Toolbar.prototype = {
    onClickArrow: function(buttonId, menuId, isDefault) {
        var menu = $find(menuId);
        if (!menu) return;
        if (menu.get_visible() && !isDefault) {
            menu.hide();
            return;
        }
        var button = $get(buttonId);
        var bounds = button ? Sys.UI.DomElement.getBounds(button) : { x: 0, y: 0, height: 0 };
        menu.show(bounds.x, bounds.y + bounds.height);
    },

    _setMode: function(mode, tip, text) {
        var wordHelp = this._wordHelpBehaviorId ? $find(this._wordHelpBehaviorId) : null;
        if (wordHelp && wordHelp.setMode) {
            wordHelp.setMode(mode, tip, text);
        }
        this._mode = mode;
    },

    translateWord: function(tip, text) { this._setMode('translation', tip, text); },
    conjugateWord: function(tip, text) { this._setMode('conjugation', tip, text); },
    getWordGrammar: function(tip, text) { this._setMode('grammar', tip, text); },
    pronounceWord: function(tip, text) { this._setMode('pronunciation', tip, text); },
    listenWord: function(tip, text) { this._setMode('sound', tip, text); },

    get_tags: function() {
        return this._tags;
    },

    updateTags: function(tags) {
        for (var name in tags) this._tags[name] = tags[name];
        var button = this._pedagogicalToolsId ? $get(this._pedagogicalToolsId) : null;
        if (!button) return;
        var enabled = !!(this._tags.enableConjugation || this._tags.enableGrammar || this._tags.enablePronunciation || this._tags.enablePlaySound);
        if (enabled) {
            Sys.UI.DomElement.removeCssClass(button, 'disabled');
        } else {
            Sys.UI.DomElement.addCssClass(button, 'disabled');
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.Toolbar, ['activityControlBehaviorId', 'scriptId',
    'translationId', 'pedagogicalToolsId', 'videoSupportId', 'wordHelpBehaviorId', 'translationMenuBehaviorId',
    'pedagogicalToolsMenuBehaviorId', 'videoSupportMenuBehaviorId', 'translationDefaultAction',
    'pedagogicalToolsDefaultAction', 'topElementId', 'bottomElementId', 'leftElementId', 'rightElementId', 'closeModeTip',
    'modeTip']);
Selvivik.Web.WebControls.Toolbar.registerClass('Selvivik.Web.WebControls.Toolbar', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
