// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.PlayContainer.PlayContainer.js: client control of PlayContainer
// (the free dialogue's context button and player side by side), registered as Selvivik.TellMeMore.WebControls.Learning
// .PlayContainer; not in the first commit, written from the control. It hands out its two controls: getAudioControl()
// (audioControlId) and getContextDropDownMenu() (contextDropDownControlId).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.PlayContainer = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.PlayContainer.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.PlayContainer.prototype = {
    getAudioControl: function() {
        return $find(this._audioControlId);
    },

    getContextDropDownMenu: function() {
        return $find(this._contextDropDownControlId);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.PlayContainer, ['audioControlId', 'contextDropDownControlId']);
Selvivik.TellMeMore.WebControls.Learning.PlayContainer.registerClass('Selvivik.TellMeMore.WebControls.Learning.PlayContainer', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
