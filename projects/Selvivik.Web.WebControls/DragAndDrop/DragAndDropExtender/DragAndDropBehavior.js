// Selvivik.Web.WebControls.DragAndDrop.DragAndDropExtender.DragAndDropBehavior.js: client behaviour of
// DragAndDropExtender, registered as Selvivik.Web.WebControls.DragAndDropBehavior; not in the first commit, written
// from the extender, DragAndDropPanel and DragAndDropItem. It moves the items (allItemId, ids joined by '|', "null"
// for none) between and within the containers (allContainerId, the same form) with the mouse: an item pressed
// (DragAndDropItemBehavior) follows the pointer and is dropped into the container under it, before the item under
// it, or back where it was when that container does not take drops (allowDrop, enabled) or is invalidDropContainerId.
// Each drop raises "dropped" with { item, source, target, index } (the elements and the index among the target's
// items), which the activities' panels listen to.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DragAndDropBehavior = function(element) {
    Selvivik.Web.WebControls.DragAndDropBehavior.initializeBase(this, [element]);
    this._enabled = true;
    this._drag = null;
};

Selvivik.Web.WebControls.DragAndDropBehavior.split = function(list) {
    return !list || list == 'null' ? [] : String(list).split('|');
};

Selvivik.Web.WebControls.DragAndDropBehavior.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DragAndDropBehavior.callBaseMethod(this, 'initialize');
        this._moveHandler = Function.createDelegate(this, this._onMove);
        this._upHandler = Function.createDelegate(this, this._onUp);
    },

    dispose: function() {
        this._stop();
        Selvivik.Web.WebControls.DragAndDropBehavior.callBaseMethod(this, 'dispose');
    },

    getContainers: function() {
        var ids = Selvivik.Web.WebControls.DragAndDropBehavior.split(this._allContainerId), containers = [];
        for (var i = 0; i < ids.length; i++) {
            var element = $get(ids[i]);
            if (element) containers.push(element);
        }
        return containers;
    },

    isItem: function(element) {
        return element && element.id && Array.contains(Selvivik.Web.WebControls.DragAndDropBehavior.split(this._allItemId), element.id);
    },

    // The items of a container, in their order on the page.
    getItems: function(container) {
        var items = [];
        var all = container.getElementsByTagName('*');
        for (var i = 0; i < all.length; i++) {
            if (this.isItem(all[i])) items.push(all[i]);
        }
        return items;
    },

    getContainerOf: function(element) {
        var containers = this.getContainers();
        for (var node = element ? element.parentNode : null; node; node = node.parentNode) {
            if (Array.contains(containers, node)) return node;
        }
        return null;
    },

    _accepts: function(container) {
        if (!container || container.id == this._invalidDropContainerId) return false;
        var panel = $find(container.id);
        return !panel || ((panel.get_allowDrop ? panel.get_allowDrop() !== false : true) && (panel.get_enabled ? panel.get_enabled() !== false : true));
    },

    // Called by an item's behaviour when the mouse is pressed on it.
    startDrag: function(item, e) {
        if (!this._enabled || this._drag) return;
        var source = this.getContainerOf(item);
        var panel = source ? $find(source.id) : null;
        if (panel && ((panel.get_allowDrag && panel.get_allowDrag() === false) || (panel.get_enabled && panel.get_enabled() === false))) return;
        e.preventDefault();
        this._drag = { item: item, source: source, x: e.clientX, y: e.clientY };
        item.style.position = 'relative';
        item.style.zIndex = 1000;
        $addHandler(document, 'mousemove', this._moveHandler);
        $addHandler(document, 'mouseup', this._upHandler);
    },

    _onMove: function(e) {
        var drag = this._drag;
        if (!drag) return;
        drag.item.style.left = (e.clientX - drag.x) + 'px';
        drag.item.style.top = (e.clientY - drag.y) + 'px';
    },

    _stop: function() {
        if (!this._drag) return;
        $removeHandler(document, 'mousemove', this._moveHandler);
        $removeHandler(document, 'mouseup', this._upHandler);
        var item = this._drag.item;
        item.style.left = item.style.top = item.style.zIndex = item.style.position = '';
        this._drag = null;
    },

    _onUp: function(e) {
        var drag = this._drag;
        if (!drag) return;
        var item = drag.item;
        item.style.visibility = 'hidden';
        var under = document.elementFromPoint(e.clientX, e.clientY);
        item.style.visibility = '';
        this._stop();
        var containers = this.getContainers();
        var target = null;
        for (var node = under; node && !target; node = node.parentNode) {
            if (Array.contains(containers, node)) target = node;
        }
        if (!this._accepts(target)) return;
        var before = null;
        for (node = under; node && node != target; node = node.parentNode) {
            if (this.isItem(node) && node != item) before = node;
        }
        this.moveItem(item, target, before);
    },

    // Puts an item into a container before another of its items (null: at the end) and raises "dropped".
    moveItem: function(item, target, before) {
        var source = this.getContainerOf(item);
        if (before) {
            before.parentNode.insertBefore(item, before);
        } else {
            target.appendChild(item);
        }
        var handler = this.get_events().getHandler('dropped');
        if (handler) {
            handler(this, { item: item, source: source, target: target, index: Array.indexOf(this.getItems(target), item) });
        }
    },

    add_dropped: function(handler) {
        this.get_events().addHandler('dropped', handler);
    },

    remove_dropped: function(handler) {
        this.get_events().removeHandler('dropped', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.DragAndDropBehavior, ['enabled', 'allContainerId', 'allItemId',
    'allItemData', 'rangeId', 'holdPlace', 'shouldValidArea', 'invalidDropContainerId']);
Selvivik.Web.WebControls.DragAndDropBehavior.registerClass('Selvivik.Web.WebControls.DragAndDropBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
