// Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationPanel.Script.WordAssociationPanelBehavior.js:
// client behaviour of WordAssociationPanel, registered as Selvivik.TellMeMore.WebControls.Learning
// .WordAssociationPanelBehavior; not in the first commit, written from the control and WordAssociationRowControl. Each
// row (index) has a panel beside its source word (group "source"), where a word is dropped, and the panel that holds
// its destination word at first (group "dest").
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior.prototype = {
    // A panel stays as high as a word while empty, so a word can be dropped on it.
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior.callBaseMethod(this, 'initialize');
        this.get_element().style.minHeight = '1.4em';
        if (this.isSource()) this.get_element().style.borderBottom = '1px solid';
    },

    isSource: function() {
        return this._groupName == 'source';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior, ['index',
    'correctionButtonId']);
Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior', Selvivik.Web.WebControls.DragAndDropPanelBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
