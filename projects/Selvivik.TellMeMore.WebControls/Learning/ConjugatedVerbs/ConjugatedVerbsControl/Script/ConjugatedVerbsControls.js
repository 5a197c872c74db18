// Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.ConjugatedVerbsControl.Script.ConjugatedVerbsControls.js:
// client control of ConjugatedVerbsControls (registered as ConjugatedVerbsControl), which holds the search and level
// list (searchTextAndLevelListId) and the verb list with its conjugations (verbListAndCongjugationsId); not in the
// first commit, written from the control. It hands a level, a verb or a search to the sub-activity that names it
// (ConjugatedVerbsSubActivity, conjugatedVerbsControlId) and shows the verbs and conjugations of its answer.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl.prototype = {
    _subActivity: function() {
        var components = Sys.Application.getComponents();
        for (var i = 0; i < components.length; i++) {
            // the verb list names this control too: the sub-activity is the one with the level event
            if (components[i]._conjugatedVerbsControlId == this.get_id() && components[i]._levelChangedEventName) return components[i];
        }
        return null;
    },

    _show: function(result) {
        var list = $find(this._verbListAndCongjugationsId);
        if (!list || !result) return;
        // a level or a search answers its verbs (null: none found), a verb only its conjugations
        if (result.verbs !== undefined) list.showVerbs(result.verbs, result.verbIds);
        list.showConjugations(result.conjugations);
    },

    levelChanged: function(level) {
        var subActivity = this._subActivity();
        if (subActivity) subActivity.levelChanged(level, Function.createDelegate(this, this._show));
    },

    verbChanged: function(verbId) {
        var subActivity = this._subActivity();
        if (subActivity) subActivity.verbChanged(verbId, Function.createDelegate(this, this._show));
    },

    search: function(text) {
        var subActivity = this._subActivity();
        if (subActivity) subActivity.search(text, Function.createDelegate(this, this._show));
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl, ['searchTextAndLevelListId', 'verbListAndCongjugationsId']);
Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
