// Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowInformation.Script.DialogueWindowInformationBehavior.js:
// client control of DialogueWindowInformationControl; not in the first commit, written from the control. Its hidden
// window (dialogueWindowId) shows at once when the server asked for it (startRightNow "true", DialogueWindowInformationControl.Show),
// or through show(); its Ok link calls closeWindow(), which hides it, runs okEventHanlderFunction and, in post-back
// mode (postBackMode "true"), posts back with the window's id as the event argument (the control's OnClosed).
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior.callBaseMethod(this, 'initialize');
        if (this._startRightNow == 'true') {
            this.show();
        }
    },

    show: function() {
        this.setVisible(document.getElementById(this._dialogueWindowId), true);
    },

    closeWindow: function() {
        this.setVisible(document.getElementById(this._dialogueWindowId), false);
        if (this._okEventHanlderFunction) {
            eval(this._okEventHanlderFunction);
        }
        if (this._postBackMode == 'true') {
            __doPostBack('', this._dialogueWindowId);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior, ['startRightNow', 'postBackMode', 'okEventHanlderFunction', 'dialogueWindowId']);
Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior.registerClass('Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
