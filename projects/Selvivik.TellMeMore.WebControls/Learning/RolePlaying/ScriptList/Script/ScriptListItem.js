// Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptList.Script.ScriptListItem.js: client control of
// ScriptListItem, one paragraph of a role play's script; not in the first commit, written from the control. A click on
// its speaker button (theid) consults the paragraph (lineIndex) through its sub-activity (mainSubId), which plays the
// film from the paragraph's start (startTime, in milliseconds); the item is marked as the one played among the
// script's items (allListIds, joined by '|').
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RolePlaying');

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem.callBaseMethod(this, 'initialize');
        var button = $get(this._theid) || this.get_element();
        $addHandler(button, 'click', Function.createDelegate(this, this._onClick));
    },

    _onClick: function(e) {
        e.preventDefault();
        var ids = (this._allListIds || '').split('|');
        for (var i = 0; i < ids.length; i++) {
            if (ids[i] && $get(ids[i])) Sys.UI.DomElement.removeCssClass($get(ids[i]), 'selected');
        }
        Sys.UI.DomElement.addCssClass(this.get_element(), 'selected');
        var subActivity = $find(this._mainSubId);
        if (subActivity && subActivity.consult) {
            subActivity.consult(parseInt(this._lineIndex, 10), parseInt(this._startTime, 10) || 0);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem, ['imageUrl', 'actorName',
    'actorLines', 'theid', 'startTime', 'oneScriptTime', 'lineIndex', 'allindex', 'mainSubId', 'allListIds']);
Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem.registerClass('Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
