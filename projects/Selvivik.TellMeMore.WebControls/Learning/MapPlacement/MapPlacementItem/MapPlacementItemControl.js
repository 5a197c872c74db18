// Selvivik.TellMeMore.WebControls.Learning.MapPlacement.MapPlacementItem.MapPlacementItemControl.js: client control of
// MapPlacementItem (a name to place on the map), registered as Selvivik.TellMeMore.WebControls.Learning
// .MapPlacementItemControl; not in the first commit, written from the control. A DragAndDropItemBehavior (initialIndex:
// the name's index in the source list, initialContainerId: its source panel) with the hand cursor while it can be
// dragged (the cursor files the control names, "PathNotAvailable" when it has none) and the mark of a correction:
// setState(2) good, setState(3) bad, setState(1) none (DragAndDropItemState).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl.callBaseMethod(this, 'initialize');
        this.setDraggable(true);
    },

    setDraggable: function(draggable) {
        this._allowDrag = draggable;
        var path = this._openHandCursorPath;
        this.get_element().style.cursor = !draggable ? 'default' : path && path != 'PathNotAvailable' ? 'url(' + path + '), move' : 'move';
    },

    setState: function(state) {
        var element = this.get_element();
        Sys.UI.DomElement.removeCssClass(element, 'good');
        Sys.UI.DomElement.removeCssClass(element, 'bad');
        this._itemState = state;
        if (state == 2) Sys.UI.DomElement.addCssClass(element, 'good');
        if (state == 3) Sys.UI.DomElement.addCssClass(element, 'bad');
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl, ['openHandCursorPath',
    'closedHandCursorPath', 'allowDrag']);
Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.MapPlacementItemControl', Selvivik.Web.WebControls.DragAndDropItemBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
