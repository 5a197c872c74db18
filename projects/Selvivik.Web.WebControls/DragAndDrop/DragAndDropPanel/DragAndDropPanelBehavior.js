// Selvivik.Web.WebControls.DragAndDrop.DragAndDropPanel.DragAndDropPanelBehavior.js: client control of DragAndDropPanel,
// registered as Selvivik.Web.WebControls.DragAndDropPanelBehavior; not in the first commit, written from the control.
// A container of the extender (extenderId) that lets its items be dragged (allowDrag) and takes drops (allowDrop)
// while it is enabled; getItems() gives its item elements in their order, getItemBehaviors() their behaviours.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DragAndDropPanelBehavior = function(element) {
    Selvivik.Web.WebControls.DragAndDropPanelBehavior.initializeBase(this, [element]);
    this._allowDrag = true;
    this._allowDrop = true;
    this._enabled = true;
};

Selvivik.Web.WebControls.DragAndDropPanelBehavior.prototype = {
    getExtender: function() {
        return this._extenderId ? $find(this._extenderId) : null;
    },

    getItems: function() {
        var extender = this.getExtender();
        return extender ? extender.getItems(this.get_element()) : [];
    },

    // The behaviours of its items (the word order's, word association's, fill-in-the-blanks' and patchwork's items), in
    // their order.
    getItemBehaviors: function() {
        var items = this.getItems(), behaviors = [];
        for (var i = 0; i < items.length; i++) {
            var behavior = $find(items[i].id);
            if (behavior) behaviors.push(behavior);
        }
        return behaviors;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.DragAndDropPanelBehavior, ['containerId', 'separator', 'groupName',
    'itemsRequestParaId', 'extenderId', 'allowDrag', 'allowDrop', 'enabled']);
Selvivik.Web.WebControls.DragAndDropPanelBehavior.registerClass('Selvivik.Web.WebControls.DragAndDropPanelBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
