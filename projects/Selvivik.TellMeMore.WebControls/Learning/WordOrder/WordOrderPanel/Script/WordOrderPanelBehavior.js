// Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderPanel.Script.WordOrderPanelBehavior.js: client control of
// WordOrderPanel (a zone of words: the question, the user's answer, the solution), registered as
// Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior; not in the first commit, written from the control.
// A DragAndDropPanelBehavior whose items' behaviours (WordOrderItemBehavior) it hands out in their order.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior, ['separatorImageUrl',
    'renewedItemState', 'stateCssList', 'sourcePanelId']);
Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordOrderPanelBehavior', Selvivik.Web.WebControls.DragAndDropPanelBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
