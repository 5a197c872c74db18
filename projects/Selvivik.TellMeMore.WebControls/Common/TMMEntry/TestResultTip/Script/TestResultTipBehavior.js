// Selvivik.TellMeMore.WebControls.Common.TMMEntry.TestResultTip.Script.TestResultTipBehavior.js: client control of
// TestResultTipControl; not in the first commit, written from the control. The tip (selfId: the score and its text)
// shows beside the level it tells of (targetPositionId, the level list's test result item).
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.TestResultTipBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.TestResultTipBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.TestResultTipBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.TestResultTipBehavior.callBaseMethod(this, 'initialize');
        var tip = $get(this._selfId);
        var target = this._targetPositionId ? $get(this._targetPositionId) : null;
        if (tip && target) {
            var bounds = Sys.UI.DomElement.getBounds(target);
            tip.style.position = 'absolute';
            this.setVisible(tip, true);
            Sys.UI.DomElement.setLocation(tip, bounds.x + bounds.width, bounds.y);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.TestResultTipBehavior, ['targetPositionId', 'selfId']);
Selvivik.TellMeMore.WebControls.TestResultTipBehavior.registerClass('Selvivik.TellMeMore.WebControls.TestResultTipBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
