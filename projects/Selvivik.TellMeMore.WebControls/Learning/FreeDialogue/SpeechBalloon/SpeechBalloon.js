// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SpeechBalloon.SpeechBalloon.js: client control of SpeechBalloon
// (the text of what the interlocutor says), registered as Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon; not
// in the first commit, written from the control and its template. setText(html) writes it (textId) and
// setVisible(visible) shows or hides the balloon.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon.prototype = {
    setText: function(html) {
        this._text = html;
        var text = $get(this._textId);
        if (text) text.innerHTML = html || '';
    },

    setVisible: function(visible) {
        this.get_element().style.visibility = visible ? 'visible' : 'hidden';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon, ['textId', 'text', 'visible']);
Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon.registerClass('Selvivik.TellMeMore.WebControls.Learning.SpeechBalloon', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
