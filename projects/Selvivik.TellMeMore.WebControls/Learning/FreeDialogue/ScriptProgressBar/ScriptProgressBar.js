// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptProgressBar.ScriptProgressBar.js: client control of
// ScriptProgressBar, registered as Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar; not in the first commit,
// written from the control. setProgress(position, count) fills its element up to the item played (an inner bar of
// that width).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar.prototype = {
    setProgress: function(position, count) {
        var element = this.get_element();
        var bar = element.firstChild || element.appendChild(document.createElement('div'));
        bar.style.width = (count > 0 ? Math.round(100 * Math.min(position, count) / count) : 0) + '%';
    }
};

Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar.registerClass('Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
