// Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Script.ActivityItemCell.js: client control of
// ActivityItemCell; not in the first commit, written from the control. The cell's export indicator
// (exportIndicatorId) tells that its activities go into the export of the page's export button (exportButtonId): it
// shows only where that button is on the page.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell.callBaseMethod(this, 'initialize');
        var indicator = this._exportIndicatorId ? document.getElementById(this._exportIndicatorId) : null;
        if (indicator) {
            indicator.style.display = this._exportButtonId && document.getElementById(this._exportButtonId) ? '' : 'none';
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell, ['exportIndicatorId', 'exportButtonId']);
Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell.registerClass('Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
