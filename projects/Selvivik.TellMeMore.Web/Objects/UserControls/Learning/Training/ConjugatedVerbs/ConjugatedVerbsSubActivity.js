// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.ConjugatedVerbs.ConjugatedVerbsSubActivity.js: client
// control of ConjugatedVerbsSubActivity, registered as Selvivik.Web.WebControls.ConjugatedVerbsSubActivity; not in the
// first commit, written from the control and ConjugatedVerbsSubActivityProcessor. Its conjugated verbs control
// (conjugatedVerbsControlId) hands it a level (levelChangedEventName, the level: verbs, verbIds and the first verb's
// conjugations), a verb (verbChangedEventName, the verb's id: its conjugations) or a search (searchButtonClickEventName,
// the text: the verbs found and the first one's conjugations); the processor's answer goes back to the control.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ConjugatedVerbsSubActivity = function(element) {
    Selvivik.Web.WebControls.ConjugatedVerbsSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.ConjugatedVerbsSubActivity.prototype = {
    levelChanged: function(level, onResult) {
        this.callback(this._levelChangedEventName, [level], function(result) { if (onResult) onResult(result); });
    },

    verbChanged: function(verbId, onResult) {
        this.callback(this._verbChangedEventName, [verbId], function(result) { if (onResult) onResult(result); });
    },

    search: function(text, onResult) {
        this.callback(this._searchButtonClickEventName, [text], function(result) { if (onResult) onResult(result); });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ConjugatedVerbsSubActivity, ['conjugatedVerbsControlId',
    'levelChangedEventName', 'verbChangedEventName', 'searchButtonClickEventName']);
Selvivik.Web.WebControls.ConjugatedVerbsSubActivity.registerClass('Selvivik.Web.WebControls.ConjugatedVerbsSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
