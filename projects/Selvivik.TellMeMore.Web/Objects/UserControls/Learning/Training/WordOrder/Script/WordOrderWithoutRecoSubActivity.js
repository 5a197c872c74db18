// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordOrder.Script.WordOrderWithoutRecoSubActivity.js:
// client control of WordOrderWithoutRecoSubActivityControl, registered as Selvivik.Web.WebControls
// .WordOrderWithoutRecoSubActivity; not in the first commit, written from the control and
// WordOrderWithoutRecoSubActivityProcessor. The words are dragged from the question zone (dragPanelId) into the answer
// zone (dropPanelId). Validate sends correctUserAnswer with the sub-activity's index and the order of the words
// (their ids, the word indexes, joined by ',', the missing words as -1 fillers); the processor answers a JSON array of
// DragAndDropItemState per place (2 good, 3 bad), shown on the words. Solution sends getSolution the same way and gets
// [states, solution texts]; the texts fill the solution zone (correctAnswerPanelId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity.callBaseMethod(this, 'initialize');
        this.initDragAndDrop(this._dragAndDropExtenderId, function() {
            var answer = $find(this._dropPanelId);
            var items = answer ? answer.getItemBehaviors() : [];
            for (var i = 0; i < items.length; i++) items[i].setState(1);
            this.setButtonActive(this._correctionButtonId, items.length > 0 && !this._finished);
        });
    },

    _wordIndex: function(behavior) {
        var match = /(\d+)$/.exec(behavior.get_element().id);
        return match ? parseInt(match[1], 10) : -1;
    },

    // The word indexes of the answer zone, then -1 for each word left in the question zone.
    _getOrder: function() {
        var answer = $find(this._dropPanelId), question = $find(this._dragPanelId);
        var order = [], items = answer ? answer.getItemBehaviors() : [], left = question ? question.getItems().length : 0;
        for (var i = 0; i < items.length; i++) order.push(this._wordIndex(items[i]));
        for (i = 0; i < left; i++) order.push(-1);
        return order;
    },

    _showStates: function(states) {
        var answer = $find(this._dropPanelId), items = answer ? answer.getItemBehaviors() : [];
        var allGood = items.length > 0;
        for (var i = 0; i < items.length; i++) {
            items[i].setState(states[i]);
            if (states[i] != 2) allGood = false;
        }
        return allGood && !(($find(this._dragPanelId) || { getItems: function() { return []; } }).getItems().length);
    },

    _parse: function(result) {
        return typeof(result) == 'string' ? Sys.Serialization.JavaScriptSerializer.deserialize(result) : result;
    },

    correct: function() {
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), this._getOrder().join(',')], function(result) {
            if (this._showStates(this._parse(result) || [])) this.finishDragAndDrop(this._dragAndDropExtenderId);
        });
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this._getOrder().join(',')], function(result) {
            var parsed = this._parse(result) || [[], []];
            this._showStates(parsed[0]);
            var solution = $find(this._correctAnswerPanelId);
            var slots = solution ? solution.getItemBehaviors() : [];
            for (var i = 0; i < slots.length && i < parsed[1].length; i++) slots[i].setText(parsed[1][i]);
            if (solution) {
                for (var node = solution.get_element(); node && node != document.body; node = node.parentNode) {
                    if (node.style && node.style.visibility == 'hidden') node.style.visibility = '';
                }
            }
            this.finishDragAndDrop(this._dragAndDropExtenderId);
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity, ['subActivityDataIndex',
    'dragPanelId', 'dropPanelId', 'correctAnswerPanelId', 'correctionButtonId', 'solutionButtonId', 'dragAndDropExtenderId']);
Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity.registerClass('Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
