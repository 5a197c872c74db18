// Selvivik.Web.WebControls.DragAndDrop.DragAndDropItem.DragAndDropItemBehavior.js: client control of DragAndDropItem,
// registered as Selvivik.Web.WebControls.DragAndDropItemBehavior; not in the first commit, written from the control.
// Pressing the mouse on the item hands it to its extender (extenderId, a DragAndDropBehavior), which moves it.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DragAndDropItemBehavior = function(element) {
    Selvivik.Web.WebControls.DragAndDropItemBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DragAndDropItemBehavior.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DragAndDropItemBehavior.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'mousedown', Function.createDelegate(this, this._onMouseDown));
    },

    _onMouseDown: function(e) {
        if (e.button != 0 || this._allowDrag === false) return;
        var extender = $find(this._extenderId);
        if (extender) extender.startDrag(this.get_element(), e);
    },

    // The container the item stands in now.
    getContainer: function() {
        var extender = $find(this._extenderId);
        return extender ? extender.getContainerOf(this.get_element()) : null;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.DragAndDropItemBehavior, ['itemId', 'initialIndex', 'itemState',
    'initialContainerId', 'extenderId']);
Selvivik.Web.WebControls.DragAndDropItemBehavior.registerClass('Selvivik.Web.WebControls.DragAndDropItemBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
