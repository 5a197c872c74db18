// Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowConfirm.Script.DialogueWindowConfirm.js: client
// control of DialogueWindowConfirm; not in the first commit, written from the control. Its hidden window opens with
// show() (the header's quit link) and closes with closeWindow() (its cancel links, after the cancel function).
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.DialogueWindowConfirm = function(element) {
    Selvivik.TellMeMore.WebControls.DialogueWindowConfirm.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.DialogueWindowConfirm.prototype = {
    show: function() {
        this.setVisible(this.get_element(), true);
    },

    closeWindow: function() {
        this.setVisible(this.get_element(), false);
    }
};

Selvivik.TellMeMore.WebControls.DialogueWindowConfirm.registerClass('Selvivik.TellMeMore.WebControls.DialogueWindowConfirm', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
