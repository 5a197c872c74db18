// Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksButtonExtender.Script.GrammarLinksButtonBehavior.js:
// client behaviour of GrammarLinksButtonExtender (the grammar links button of PrimaryGrammarLinks), registered as
// Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior; not in the first commit, written from the
// extender (group activities-2 of the plan; written here because the activity pages of group 1 create it). A click on
// its button (the target, or associatedButtonId) opens the popup menu of the grammar links (popupMenuClientId) below
// it, or closes it when it is open.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.callBaseMethod(this, 'initialize');
        var button = (this._associatedButtonId && $get(this._associatedButtonId)) || this.get_element();
        if (button && button.tagName) $addHandler(button, 'click', Function.createDelegate(this, this.toggleMenu));
    },

    toggleMenu: function(e) {
        var menu = this._popupMenuClientId ? $find(this._popupMenuClientId) : null;
        if (!menu) return;
        if (e) e.preventDefault();
        if (menu.get_visible()) {
            menu.hide();
            return;
        }
        var bounds = Sys.UI.DomElement.getBounds(e && e.target ? e.target : this.get_element());
        menu.show(bounds.x, bounds.y + bounds.height);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior, ['activityExtenderId',
    'popupClose', 'grammarLinkType', 'associatedButtonId', 'popupMenuClientId', 'allPopButtonCss']);
Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.GrammarLinksButtonBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
