// Selvivik.TellMeMore.WebControls.Learning.Common.SpeechRecoMessageBox.Script.SpeechRecoMessageBox.js: client control
// of SpeechRecoMessageBox; not in the first commit, written from the control. It shows one of its two information
// dialogues: the unexpected recognition error (unintendedErrorMessageBoxId) or the microphone (recording) error
// (microErrorMessageBoxId).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox.prototype = {
    _show: function(id) {
        var box = $find(id);
        if (box) {
            box.show();
        } else if ($get(id)) {
            $get(id).style.display = 'block';
        }
    },

    showUnintendedError: function() {
        this._show(this._unintendedErrorMessageBoxId);
    },

    showMicroError: function() {
        this._show(this._microErrorMessageBoxId);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox, ['unintendedErrorMessageBoxId', 'microErrorMessageBoxId']);
Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox.registerClass('Selvivik.TellMeMore.WebControls.Learning.SpeechRecoMessageBox', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
