// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAssociation.WordAssociationSubActivityControl.js:
// client control of WordAssociationSubActivityControl, registered as Selvivik.Web.WebControls
// .WordAssociationSubActivityControl; not in the first commit, written from the control, WordAssociationRowControl and
// WordAssociationSubActivityControlProcessor. The words of the destination column are dragged (extenderId) beside the
// source words (each row's "source" panel); a word dropped on a filled place sends the word there back to its own
// place, a word dropped elsewhere goes back to its place. A filled place activates validate, which sends
// correctUserAnswer with the sub-activity's index and the word of each row in order ("i|j|…", empty for an empty
// row); the processor answers "s" when all are right, else {goodPosition: "i|…", badPosition: "j|…"}, the words beside
// their right or a wrong source word, marked good or bad. Solution sends getSolution the same way and gets "s" or
// {isCorrect, goodPosition, badPosition, correctPosition: the word of each row}, which are put in place.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WordAssociationSubActivityControl = function(element) {
    Selvivik.Web.WebControls.WordAssociationSubActivityControl.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.WordAssociationSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WordAssociationSubActivityControl.callBaseMethod(this, 'initialize');
        var correction = this.$(this._correctionButtonId);
        if (correction) correction.style.visibility = 'visible';
        this.initDragAndDrop(this._extenderId, this._onDropped);
    },

    // The panels of this sub-activity's rows: the places beside the source words or the words' own places, by row.
    _panels: function(sources) {
        var components = Sys.Application.getComponents(), panels = [], root = this.$(this.get_id());
        for (var i = 0; i < components.length; i++) {
            var c = components[i];
            if (Selvivik.TellMeMore.WebControls.Learning.WordAssociationPanelBehavior.isInstanceOfType(c)
                && c.isSource() == sources && (!root || root.contains(c.get_element()))) panels.push(c);
        }
        panels.sort(function(a, b) { return a.get_index() - b.get_index(); });
        return panels;
    },

    _items: function() {
        var panels = this._panels(true).concat(this._panels(false)), items = [];
        for (var i = 0; i < panels.length; i++) items = items.concat(panels[i].getItemBehaviors());
        return items;
    },

    _item: function(wordIndex) {
        var items = this._items();
        for (var i = 0; i < items.length; i++) if (items[i].get_destinationIndex() == wordIndex) return items[i];
        return null;
    },

    // A word goes back to its own place (the panel it stood in at first).
    _home: function(item) {
        var place = $get(item.get_initialContainerId());
        if (place) place.appendChild(item.get_element());
    },

    _onDropped: function(sender, args) {
        var target = $find(args.target.id), moved = $find(args.item.id);
        if (moved && (!target || !target.isSource()) && args.target.id != moved.get_initialContainerId()) this._home(moved);
        if (target && target.isSource()) {
            var held = target.getItemBehaviors();
            for (var i = 0; i < held.length; i++) if (held[i] != moved) this._home(held[i]);
        }
        var items = this._items();
        for (i = 0; i < items.length; i++) items[i].setState('initial');
        var sources = this._panels(true), filled = false;
        for (i = 0; i < sources.length; i++) if (sources[i].getItems().length) filled = true;
        this.setButtonActive(this._correctionButtonId, filled && !this._finished);
    },

    correct: function() {
        this.correctDrop('setState');
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this.getDropOrder()], function(result) {
            if (result && result != 's') {
                var sources = this._panels(true);
                var words = Selvivik.Web.WebControls.DragAndDropBehavior.split(result.correctPosition);
                for (var i = 0; i < sources.length && i < words.length; i++) {
                    var held = sources[i].getItemBehaviors(), item = this._item(parseInt(words[i], 10));
                    for (var j = 0; j < held.length; j++) if (held[j] != item) this._home(held[j]);
                    if (item) sources[i].get_element().appendChild(item.get_element());
                }
                this.finishDrop('solution', 'setState');
            } else {
                this.finishDrop('good', 'setState');
            }
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordAssociationSubActivityControl, ['extenderId',
    'correctionButtonId', 'solutionButtonId']);
Selvivik.Web.WebControls.WordAssociationSubActivityControl.registerClass('Selvivik.Web.WebControls.WordAssociationSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
