// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MapPlacement.MapPlacementSubActivityControl.js: client
// control of MapPlacementSubActivityControl, registered as Selvivik.Web.WebControls.MapPlacementSubActivityControl; not
// in the first commit, written from the control and MapPlacementSubActivityControlProcessor. The names (items of the
// source panels, sourcePanels) are dragged with the drag and drop extender (extenderId) onto the places of the map
// (targetPanels, ids joined by '|'); a place holds one name, the one it held goes back to its source panel. The
// validate and solution buttons, which the control renders hidden, are shown once a name is placed and after a first
// correction; their links call correctUserAnswer() and getSolution(). Both send the sub-activity's index and the
// answer: for each place in order the index of its name in the source list, empty for none, joined by '|'. The
// processor answers "s" when every name is at its place, else the indexes of the names at their right place and at
// a wrong one ("right$wrong", each joined by '|'), shown on the names (good, bad); the solution adds "False" before
// and, after them, the name index of each place, where the names are then put.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MapPlacementSubActivityControl = function(element) {
    Selvivik.Web.WebControls.MapPlacementSubActivityControl.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.MapPlacementSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MapPlacementSubActivityControl.callBaseMethod(this, 'initialize');
        Sys.Application.add_load(Function.createDelegate(this, this._attach));
    },

    _attach: function() {
        var extender = $find(this._extenderId);
        if (!extender || this._attached) return;
        this._attached = true;
        extender.add_dropped(Function.createDelegate(this, this._onDropped));
    },

    _split: function(list) {
        return list ? String(list).split('|') : [];
    },

    _targets: function() {
        var ids = this._split(this._targetPanels), targets = [];
        for (var i = 0; i < ids.length; i++) targets.push($find(ids[i]));
        return targets;
    },

    // The item controls of every name, by their index in the source list.
    _items: function() {
        var extender = $find(this._extenderId), items = [];
        var ids = extender ? Selvivik.Web.WebControls.DragAndDropBehavior.split(extender.get_allItemId()) : [];
        for (var i = 0; i < ids.length; i++) {
            var item = $find(ids[i]);
            if (item) items[item.get_initialIndex()] = item;
        }
        return items;
    },

    _onDropped: function(sender, args) {
        if (this._moving) return;
        var target = $find(args.target.id), item = $find(args.item.id);
        if (item) item.setState(1);
        if (target && !target.get_isSourcePanel()) {
            // A place holds one name: the one it held goes back to its own source panel.
            var items = target.getItems();
            this._moving = true;
            for (var i = 0; i < items.length; i++) {
                if (items[i] != args.item) this._sendBack($find(items[i].id));
            }
            this._moving = false;
        }
        this._showButton(this._correctionButtonId, this.getAnswer().replace(/\|/g, '') != '');
    },

    _sendBack: function(item) {
        var source = item ? $get(item.get_initialContainerId()) : null;
        if (!source) return;
        item.setState(1);
        $find(this._extenderId).moveItem(item.get_element(), source, null);
    },

    _showButton: function(id, visible) {
        var button = this.$(id);
        if (button) button.style.display = visible && !this._finished ? '' : 'none';
    },

    // For each place, the source index of the name it holds or '' for none, joined by '|'.
    getAnswer: function() {
        var targets = this._targets(), answer = [];
        for (var i = 0; i < targets.length; i++) {
            var item = targets[i] ? targets[i].getItem() : null;
            answer.push(item ? item.get_initialIndex() : '');
        }
        return answer.join('|');
    },

    _showStates: function(right, wrong) {
        var items = this._items(), i;
        for (i = 0; i < right.length; i++) {
            if (items[right[i]]) {
                items[right[i]].setState(2);
                items[right[i]].setDraggable(false);
            }
        }
        for (i = 0; i < wrong.length; i++) {
            if (items[wrong[i]]) items[wrong[i]].setState(3);
        }
    },

    _finish: function() {
        this._finished = true;
        var extender = $find(this._extenderId);
        if (extender) extender.set_enabled(false);
        var items = this._items();
        for (var i = 0; i < items.length; i++) {
            if (items[i]) items[i].setDraggable(false);
        }
        this._showButton(this._correctionButtonId, false);
        this._showButton(this._solutionButtonId, false);
    },

    _allRight: function() {
        var items = this._items(), all = [];
        for (var i = 0; i < items.length; i++) all.push(i);
        this._showStates(all, []);
        this._finish();
    },

    correctUserAnswer: function() {
        this.callback(this._correctUserAnswerEventName, [this.getSubActivityDataIndex(), this.getAnswer()], function(result) {
            if (result == 's') {
                this._allRight();
                return;
            }
            var parts = String(result).split('$');
            this._showStates(this._split(parts[0]), this._split(parts[1]));
            this._showButton(this._solutionButtonId, true);
        });
    },

    getSolution: function() {
        this.callback(this._getSolutionEventName, [this.getSubActivityDataIndex(), this.getAnswer()], function(result) {
            if (result == 's') {
                this._allRight();
                return;
            }
            var parts = String(result).split('$'), solution = this._split(parts[3]), targets = this._targets(), items = this._items();
            var extender = $find(this._extenderId);
            this._moving = true;
            for (var i = 0; i < targets.length && i < solution.length; i++) {
                var item = items[solution[i]];
                if (item && targets[i]) {
                    item.setState(1);
                    extender.moveItem(item.get_element(), targets[i].get_element(), null);
                }
            }
            this._moving = false;
            this._showStates(this._split(parts[1]), []);
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MapPlacementSubActivityControl, ['extenderId',
    'correctionButtonId', 'solutionButtonId', 'targetPanels', 'sourcePanels', 'subActivityDataIndex']);
Selvivik.Web.WebControls.MapPlacementSubActivityControl.registerClass('Selvivik.Web.WebControls.MapPlacementSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
