// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Patchwork.Script.PatchworkSubActivity.js: client control
// of PatchworkSubActivityControl, registered as Selvivik.Web.WebControls.PatchworkSubActivity; not in the first commit,
// written from the control (ASP.PrecompiledPages and Selvivik.TellMeMore.Web) and PatchworkSubActivityProcessor. A
// sentence (dragPanelId) dragged onto a picture or onto the place under it (dropPanelId) is shown in that place and
// hidden among the sentences; a place dragged back to the sentences is emptied, onto another place it moves there. A
// filled place activates validate, which sends correctUserAnswer with the sub-activity's index and the sentence of each
// place ("i,j,…", -1 for an empty place); the processor answers a JSON array of PatchworkItemState per place (1 good, 2
// bad, 3 empty), shown on the places. Solution sends getSolution the same way and gets [states, sentences]: the
// sentence due in each place that is empty or wrong, which is put there.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.PatchworkSubActivity = function(element) {
    Selvivik.Web.WebControls.PatchworkSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.PatchworkSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.PatchworkSubActivity.callBaseMethod(this, 'initialize');
        var correction = this.$(this._correctionButtonId);
        if (correction) correction.style.display = '';
        this.initDragAndDrop(this._dragAndDropExtenderId, this._onDropped);
    },

    _items: function(panelId) {
        var panel = $find(panelId);
        return panel ? panel.getItemBehaviors() : [];
    },

    _place: function(index) {
        var places = this._items(this._dropPanelId);
        for (var i = 0; i < places.length; i++) if (places[i].getIndex() == index) return places[i];
        return null;
    },

    // An item back in its own panel, among the others in their order.
    _putBack: function(element) {
        var behavior = $find(element.id), panel = behavior ? $get(behavior.get_initialContainerId()) : null;
        if (!panel) return;
        panel.appendChild(element);
        var items = $find(panel.id).getItemBehaviors();
        items.sort(function(a, b) { return a.getIndex() - b.getIndex(); });
        for (var i = 0; i < items.length; i++) panel.appendChild(items[i].get_element());
    },

    _empty: function(place) {
        var sentence = place.getSourceId() ? $find(place.getSourceId()) : null;
        if (sentence) {
            sentence.setState(0);
            sentence.get_element().style.visibility = '';
        }
        place.setText('');
        place.setSourceId('');
        place.setState(3);
    },

    _fill: function(place, sentence) {
        var places = this._items(this._dropPanelId);
        for (var i = 0; i < places.length; i++) if (places[i].getSourceId() == sentence.get_element().id) this._empty(places[i]);
        if (place.getSourceId()) this._empty(place);
        place.setText(sentence.getText());
        place.setSourceId(sentence.get_element().id);
        place.setState(0);
        sentence.setState(3);
        sentence.get_element().style.visibility = 'hidden';
    },

    // The place a drop aims at (once the dropped item is back in its panel): the one whose picture or place followed
    // the dropped item, else the first empty one (a place dropped beside no other stays where it is).
    _target: function(args, moved) {
        if (args.target.id == this._dragPanelId) return null;
        var index = null;
        for (var node = args.item.nextSibling; node && index == null; node = node.nextSibling) {
            if (node.nodeType == 1 && node.getAttribute('itemindex') != null) index = node.getAttribute('itemindex');
        }
        this._putBack(args.item);
        if (index != null) return this._place(index);
        if (moved && moved.get_initialContainerId() == this._dropPanelId) return moved;
        var places = this._items(this._dropPanelId);
        for (var i = 0; i < places.length; i++) if (!places[i].getSourceId()) return places[i];
        return null;
    },

    _onDropped: function(sender, args) {
        var moved = $find(args.item.id), target = this._target(args, moved);
        if (args.target.id == this._dragPanelId) this._putBack(args.item);
        if (!moved || this._finished) return;
        var fromPlace = moved.get_initialContainerId() == this._dropPanelId;
        var sentence = fromPlace ? (moved.getSourceId() ? $find(moved.getSourceId()) : null) : moved;
        if (target && sentence && target != moved) {
            this._fill(target, sentence);
        } else if (!target && fromPlace) {
            this._empty(moved);
        }
        var places = this._items(this._dropPanelId), filled = false;
        for (var i = 0; i < places.length; i++) {
            if (places[i].getSourceId()) {
                places[i].setState(0);
                filled = true;
            }
        }
        this.setButtonActive(this._correctionButtonId, filled);
    },

    // The sentence (its index) of each place, -1 for an empty one.
    _getOrder: function() {
        var places = this._items(this._dropPanelId), order = [];
        for (var i = 0; i < places.length; i++) {
            var sentence = places[i].getSourceId() ? $find(places[i].getSourceId()) : null;
            order.push(sentence ? sentence.getIndex() : -1);
        }
        return order.join(',');
    },

    _showStates: function(states) {
        var places = this._items(this._dropPanelId), allGood = places.length > 0;
        for (var i = 0; i < places.length; i++) {
            if (states[i] == 1 || states[i] == 2) places[i].setState(states[i]);
            if (states[i] != 1) allGood = false;
        }
        return allGood;
    },

    _parse: function(result) {
        return typeof(result) == 'string' ? Sys.Serialization.JavaScriptSerializer.deserialize(result) : result;
    },

    correct: function() {
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), this._getOrder()], function(result) {
            if (this._showStates(this._parse(result) || [])) this.finishDragAndDrop(this._dragAndDropExtenderId);
        });
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this._getOrder()], function(result) {
            var parsed = this._parse(result) || [[], []], places = this._items(this._dropPanelId);
            var sentences = this._items(this._dragPanelId);
            this._showStates(parsed[0]);
            for (var i = 0; i < places.length && i < parsed[1].length; i++) {
                if (!parsed[1][i]) continue;
                for (var j = 0; j < sentences.length; j++) {
                    if (sentences[j].getText() == parsed[1][i]) this._fill(places[i], sentences[j]);
                }
                places[i].setText(parsed[1][i]);
                places[i].setState(1);
            }
            this.finishDragAndDrop(this._dragAndDropExtenderId);
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.PatchworkSubActivity, ['subActivityDataIndex', 'dragPanelId',
    'dropPanelId', 'correctionButtonId', 'solutionButtonId', 'dragAndDropExtenderId']);
Selvivik.Web.WebControls.PatchworkSubActivity.registerClass('Selvivik.Web.WebControls.PatchworkSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
