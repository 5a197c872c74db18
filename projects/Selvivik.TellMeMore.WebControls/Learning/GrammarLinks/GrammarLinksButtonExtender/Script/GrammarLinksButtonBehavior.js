// Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksButtonExtender.Script.GrammarLinksButtonBehavior.js:
// client behaviour of GrammarLinksButtonExtender; not in the first commit, written from the extender. A click on the
// grammar links button (associatedButtonId, or the target) opens the menu of the activity's grammar links
// (popupMenuClientId; its items call MenuItemClick, which opens the linked explanation) under the button, which takes
// the classes of its states (allPopButtonCss, joined by ',': normal, then open) while the menu is open.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.callBaseMethod(this, 'initialize');
        var button = $get(this._associatedButtonId) || this.get_element();
        this._button = button;
        $addHandler(button, 'click', Function.createDelegate(this, this._onClick));
    },

    _css: function(index) {
        var css = (this._allPopButtonCss || '').split(',');
        return css[Math.min(index, css.length - 1)] || '';
    },

    _onClick: function(e) {
        e.preventDefault();
        var menu = $find(this._popupMenuClientId);
        if (!menu) return;
        if (menu.get_visible()) {
            menu.hide();
            return;
        }
        Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(this._popupMenuClientId);
        var open = this._css(1);
        if (open) this._button.className = open;
        if (!this._hiddenHandler) {
            this._hiddenHandler = Function.createDelegate(this, function() {
                var normal = this._css(0);
                if (normal) this._button.className = normal;
            });
            menu.add_menuHidden(this._hiddenHandler);
        }
    },

    // A grammar point of the menu (PrimaryGrammarLinks: its link's activity id as value) opens in the link window, as a
    // link of the activity.
    MenuItemClick: function(text, value, type) {
        var activity = $find(this._activityExtenderId);
        activity.openLink(activity._activityId, value);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior, ['activityExtenderId',
    'popupClose', 'grammarLinkType', 'associatedButtonId', 'popupMenuClientId', 'allPopButtonCss']);
Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
