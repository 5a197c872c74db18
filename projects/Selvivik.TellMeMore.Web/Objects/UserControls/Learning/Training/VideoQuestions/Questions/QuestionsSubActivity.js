// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.Questions.QuestionsSubActivity.js: client
// control of QuestionsSubActivity (a question on a video), registered as Selvivik.Web.WebControls.QuestionsSubActivity;
// not in the first commit, written from the control and QuestionsSubActivityProcessor. The proposals are those of the
// several-choice group (proposalCheckGroupId, groupType "Multiple") or of the one-choice group (proposalRadioGroupId).
// A choice activates validate and solution (the processor corrects the choice before it gives the solution: with none
// ticked, its index -1 is out of range); validate sends correctUserAnswer with the chosen indexes joined by ',' and the
// sub-activity's index; the processor answers {cmd: "c", good, yes: [right chosen indexes], not: [wrong ones]}, marked
// on the proposals; a right answer ends the sub-activity. Solution sends getSolution the same way and gets
// {cmd: "s", index: "i|j|"}, the right proposals, which are shown.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.QuestionsSubActivity = function(element) {
    Selvivik.Web.WebControls.QuestionsSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.QuestionsSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.QuestionsSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        Sys.Application.add_load(Function.createDelegate(this, this._attach));
    },

    _group: function() {
        var check = $find(this._proposalCheckGroupId), radio = $find(this._proposalRadioGroupId);
        return this._groupType == 'Multiple' ? (check || radio) : (radio || check);
    },

    _attach: function() {
        var group = this._group();
        if (!group || this._attached) return;
        this._attached = true;
        group.add_onSelectedItem(Function.createDelegate(this, function() {
            if (this._finished) return;
            var items = group.getItems();
            for (var i = 0; i < items.length; i++) items[i].mark(null);
            this.setButtonActive(this._correctionButtonId, group.getSelectedIndexes().length > 0);
            this.setButtonActive(this._solutionButtonId, group.getSelectedIndexes().length > 0);
        }));
    },

    _finish: function() {
        this._finished = true;
        var group = this._group();
        if (group) group.setEnable(false);
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    correct: function() {
        var group = this._group();
        if (!group) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([group.getSelectedIndexes().join(','), this.getSubActivityDataIndex()], function(result) {
            if (!result) return;
            var i, item;
            for (i = 0; result.yes && i < result.yes.length; i++) {
                item = group.getItemByIndex(result.yes[i]);
                if (item) item.mark('good');
            }
            for (i = 0; result.not && i < result.not.length; i++) {
                item = group.getItemByIndex(result.not[i]);
                if (item) item.mark('bad');
            }
            if (result.good) this._finish();
        });
    },

    showSolution: function() {
        var group = this._group();
        if (!group) return;
        this.getSolution([group.getSelectedIndexes().join(','), this.getSubActivityDataIndex()], function(result) {
            var indexes = result && result.index ? String(result.index).split('|') : [];
            for (var i = 0; i < indexes.length; i++) {
                var item = indexes[i] ? group.getItemByIndex(indexes[i]) : null;
                if (item) {
                    item.select(true);
                    item.mark('solution');
                }
            }
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.QuestionsSubActivity, ['correctionButtonId', 'solutionButtonId',
    'proposalCheckGroupId', 'proposalRadioGroupId', 'groupType', 'linkid']);
Selvivik.Web.WebControls.QuestionsSubActivity.registerClass('Selvivik.Web.WebControls.QuestionsSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
