// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RightWord.RightWordWithoutRecoSubActivity.js: client
// control of RightWordWithoutRecoSubActivityControl, registered as Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity;
// not in the first commit, written from the control and RightWordWithoutRecoSubActivityProcessor. Choosing a proposal
// (proposalGroupId) activates the validate and solution buttons. Validate sends correctUserAnswer with the proposal's
// index and the sub-activity's index; the processor answers {cmd: "c", isGood, index}: the proposal and the blank of
// the question (questionId) are marked good or bad, and a good answer ends the sub-activity. Solution sends
// getSolution with the chosen index (-1 when none); the answer {cmd: "s", index} names the right proposal, which is
// shown in the blank.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        Sys.Application.add_load(Function.createDelegate(this, this._attachGroup));
    },

    _attachGroup: function() {
        var group = $find(this._proposalGroupId);
        if (!group || this._attached) return;
        this._attached = true;
        group.add_onSelectedItem(Function.createDelegate(this, function(sender, item) {
            if (this._finished) return;
            var items = group.getItems();
            for (var i = 0; i < items.length; i++) items[i].mark(null);
            this.setButtonActive(this._correctionButtonId, true);
            this.setButtonActive(this._solutionButtonId, true);
        }));
    },

    _finish: function() {
        this._finished = true;
        var group = $find(this._proposalGroupId);
        if (group) group.setEnable(false);
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    correct: function() {
        var group = $find(this._proposalGroupId), item = group ? group.getSelectedItem() : null;
        if (!item) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([item.get_index(), this.getSubActivityDataIndex()], function(result) {
            var state = result && result.isGood ? 'good' : 'bad';
            item.mark(state);
            var question = $find(this._questionId);
            if (question) question.setAnswer(item.getText(), state);
            if (state == 'good') this._finish();
        });
    },

    showSolution: function() {
        var group = $find(this._proposalGroupId), item = group ? group.getSelectedItem() : null;
        this.getSolution([item ? item.get_index() : -1, this.getSubActivityDataIndex()], function(result) {
            var solution = group && result ? group.getItemByIndex(result.index) : null;
            if (solution) {
                solution.mark(result.cmd == 's' ? 'solution' : 'good');
                var question = $find(this._questionId);
                if (question) question.setAnswer(solution.getText(), result.cmd == 's' ? 'solution' : 'good');
            }
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity, ['correctionButtonId',
    'solutionButtonId', 'questionId', 'proposalGroupId']);
Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity.registerClass('Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
