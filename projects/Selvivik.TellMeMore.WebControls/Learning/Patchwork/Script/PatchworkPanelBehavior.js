// Selvivik.TellMeMore.WebControls.Learning.Patchwork.Script.PatchworkPanelBehavior.js: client behaviour of PatchworkPanel,
// registered as Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior; not in the first commit, written from
// the control. The patchwork's three panels (the pictures, the places under them, the sentences) are containers of its
// extender; getItemBehaviors() hands out their items' behaviours (PatchworkItemBehavior) in their order.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior, ['dragInDropContainerId',
    'dragOutDropContainerId', 'subactivityId', 'wordItemNormalCss', 'wordItemDragCss', 'wordItemCatchCss', 'wordItemDropCss',
    'wordItemHoverCss', 'wordItemDisableCss']);
Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.PatchworkPanelBehavior', Selvivik.Web.WebControls.DragAndDropPanelBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
