// Selvivik.TellMeMore.WebControls.Common.TMMEntry.DisciplineBubble.Script.DisciplineBubbleBehavior.js: client control
// of DisciplineBubbleControl; not in the first commit, written from the control. The bubble (selfId) shows a
// discipline's description in its text area (textAreaId) beside the element it describes (targetPositionId, or the
// element given), and hides when the text is empty.
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior.prototype = {
    showText: function(text, target) {
        var bubble = document.getElementById(this._selfId);
        var textArea = document.getElementById(this._textAreaId);
        if (textArea) {
            textArea.innerHTML = text;
        }
        target = target || (this._targetPositionId ? document.getElementById(this._targetPositionId) : null);
        if (bubble && target) {
            var bounds = Sys.UI.DomElement.getBounds(target);
            bubble.style.position = 'absolute';
            Sys.UI.DomElement.setLocation(bubble, bounds.x + bounds.width + 10, bounds.y);
        }
        this.setVisible(bubble, !!text);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior, ['targetPositionId', 'selfId', 'textAreaId']);
Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior.registerClass('Selvivik.TellMeMore.WebControls.DisciplineBubbleBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
