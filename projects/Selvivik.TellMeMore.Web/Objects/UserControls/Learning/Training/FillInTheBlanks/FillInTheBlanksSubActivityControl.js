// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.FillInTheBlanks.FillInTheBlanksSubActivityControl.js:
// client control of FillInTheBlanksSubActivityControl, registered as Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl;
// not in the first commit, written from the control and FillInTheBlanksSubActivityControlProcessor. The words are
// dragged (extenderId) into the blanks of the text; a word dropped on a filled blank sends the blank's word back to its
// place. A filled blank activates validate, which sends correctUserAnswer with the sub-activity's index and the word
// index of each blank in order ("i|j|…", empty for an empty blank); the processor answers "s" when all are right, else
// {goodPosition: "i|…", badPosition: "j|…"}, the words in a right or a wrong blank, marked good or bad. Solution sends getSolution the same way and
// gets "s" or {isCorrect, goodPosition, badPosition, correctPosition: the word of each blank}, which are put in place.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl = function(element) {
    Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl.callBaseMethod(this, 'initialize');
        this.initDragAndDrop(this._extenderId, this._onDropped, this._attach);
    },

    // Once attached to the extender, the words start in their initial state.
    _attach: function() {
        var places = this._panels(false);
        for (var i = 0; i < places.length; i++) {
            var items = places[i].getItemBehaviors();
            for (var j = 0; j < items.length; j++) items[j].setTextState('initial');
        }
    },

    // The panels of this sub-activity: its blanks (ordered by index) or its words' places.
    _panels: function(blanks) {
        var components = Sys.Application.getComponents(), panels = [];
        for (var i = 0; i < components.length; i++) {
            var c = components[i];
            if (Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior.isInstanceOfType(c)
                && c.get_subActivityClientId() == this.get_id() && c.isBlank() == blanks) panels.push(c);
        }
        panels.sort(function(a, b) { return a.get_index() - b.get_index(); });
        return panels;
    },

    _item: function(wordIndex) {
        var places = this._panels(false), extender = $find(this._extenderId);
        for (var i = 0; i < places.length; i++) {
            if (places[i].get_index() == wordIndex) {
                var items = places[i].getItemBehaviors();
                if (items.length) return items[0];
            }
        }
        var blanks = this._panels(true);
        for (i = 0; i < blanks.length; i++) {
            var held = blanks[i].getItemBehaviors();
            for (var j = 0; j < held.length; j++) if (held[j].get_destinationIndex() == wordIndex) return held[j];
        }
        return null;
    },

    _place: function(wordIndex) {
        var places = this._panels(false);
        for (var i = 0; i < places.length; i++) if (places[i].get_index() == wordIndex) return places[i];
        return null;
    },

    _onDropped: function(sender, args) {
        var extender = $find(this._extenderId), target = $find(args.target.id);
        if (target && target.isBlank()) {
            var held = target.getItemBehaviors();
            for (var i = 0; i < held.length; i++) {
                if (held[i].get_element() == args.item) continue;
                var place = this._place(held[i].get_destinationIndex());
                if (place) place.get_element().appendChild(held[i].get_element());
            }
        }
        var blanks = this._panels(true), filled = false;
        for (i = 0; i < blanks.length; i++) {
            var items = blanks[i].getItemBehaviors();
            for (var j = 0; j < items.length; j++) items[j].setTextState('initial');
            if (items.length) filled = true;
        }
        var moved = $find(args.item.id);
        if (moved) moved.setTextState('initial');
        this.setButtonActive(this._correctionButtonId, filled && !this._finished);
    },

    correct: function() {
        this.correctDrop('setTextState');
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this.getDropOrder()], function(result) {
            if (result && result != 's') {
                var blanks = this._panels(true);
                var words = Selvivik.Web.WebControls.DragAndDropBehavior.split(result.correctPosition);
                for (var i = 0; i < blanks.length && i < words.length; i++) {
                    var held = blanks[i].getItemBehaviors();
                    if (held.length && held[0].get_destinationIndex() == parseInt(words[i], 10)) continue;
                    for (var j = 0; j < held.length; j++) {
                        var place = this._place(held[j].get_destinationIndex());
                        if (place) place.get_element().appendChild(held[j].get_element());
                    }
                    var item = this._item(parseInt(words[i], 10));
                    if (item) blanks[i].get_element().appendChild(item.get_element());
                }
            }
            this.finishDrop('finished', 'setTextState');
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl, ['extenderId',
    'correctionButtonId', 'solutionButtonId', 'subActivityControlId']);
Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl.registerClass('Selvivik.Web.WebControls.FillInTheBlanksSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
