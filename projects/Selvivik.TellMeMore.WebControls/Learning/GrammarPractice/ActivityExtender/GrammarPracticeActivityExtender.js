// Selvivik.TellMeMore.WebControls.Learning.GrammarPractice.ActivityExtender.GrammarPracticeActivityExtender.js: client behaviour of
// GrammarPracticeActivityExtender, registered as Selvivik.Web.WebControls.GrammarPracticeActivityExtender; not in the first
// commit, written from the extender. An ActivityBehaviorBase that also knows the elements that open the grammar sheets
// (secondaryLinkAimClientIds, a JSON array of ids, or ids joined by ',') and the grammar link window's title; a
// click on one of them opens the activity's first link in the link window.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.GrammarPracticeActivityExtender = function(element) {
    Selvivik.Web.WebControls.GrammarPracticeActivityExtender.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.GrammarPracticeActivityExtender.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.GrammarPracticeActivityExtender.callBaseMethod(this, 'initialize');
        var ids = this._secondaryLinkAimClientIds || [];
        if (typeof(ids) == 'string') ids = ids.charAt(0) == '[' ? Sys.Serialization.JavaScriptSerializer.deserialize(ids) : ids.split(',');
        for (var i = 0; i < ids.length; i++) {
            var aim = $get(ids[i]);
            if (aim) $addHandler(aim, 'click', Function.createDelegate(this, this.openGrammarSheet));
        }
    },

    openGrammarSheet: function() {
        var links = this.getLinks(this._activityId);
        if (links && links.length && links[0] && links[0].ActivityId) this.openLink(this._activityId, links[0].ActivityId);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.GrammarPracticeActivityExtender, ['secondaryLinkAimClientIds',
    'grammarSheetItemText', 'grammarLinkWindowTitle']);
Selvivik.Web.WebControls.GrammarPracticeActivityExtender.registerClass('Selvivik.Web.WebControls.GrammarPracticeActivityExtender', Selvivik.Web.WebControls.ActivityBehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
