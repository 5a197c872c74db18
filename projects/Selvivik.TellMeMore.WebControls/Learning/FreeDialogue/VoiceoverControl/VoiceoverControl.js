// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VoiceoverControl.VoiceoverControl.js: client control of
// VoiceoverControl (what the narrator says in a free dialogue, the messages of ActorType OverSender), registered as
// Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl; not in the first commit, written from the control and its
// template. setText(html) writes it (voiceTextId); show() and hide().
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl.prototype = {
    setText: function(html) {
        var text = $get(this._voiceTextId);
        if (text) text.innerHTML = html || '';
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl, ['voiceTextId']);
Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
