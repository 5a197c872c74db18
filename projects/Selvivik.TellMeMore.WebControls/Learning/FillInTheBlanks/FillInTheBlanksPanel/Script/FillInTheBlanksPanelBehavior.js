// Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksPanel.Script.FillInTheBlanksPanelBehavior.js:
// client behaviour of FillInTheBlanksPanel, registered as Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior;
// not in the first commit, written from the control. A panel is a word's place (group "fillInTheBlanksSource") or a
// blank of the text (group "fillInTheBlanksDest", index: the blank's number in the sub-activity).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior.prototype = {
    // A blank stands in its line of text, as high as a word even while empty, so a word can be dropped on it.
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior.callBaseMethod(this, 'initialize');
        var style = this.get_element().style;
        style.display = 'inline-block';
        style.minHeight = '1.4em';
        if (this.isBlank()) style.borderBottom = '1px solid';
    },

    isBlank: function() {
        return this._groupName == 'fillInTheBlanksDest';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior, ['index', 'length',
    'subActivityClientId', 'correctionButtonId']);
Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior', Selvivik.Web.WebControls.DragAndDropPanelBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
