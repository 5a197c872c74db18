// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueComprehensionWithoutRecoSubActivity.js:
// client control of DialogueComprehensionWithoutRecoSubActivityControl, registered as Selvivik.Web.WebControls
// .DialogueComprehensionWithoutRecoSubActivity; not in the first commit, written from the control and
// DialogueComprehensionWithoutRecoSubActivityProcessor. Clicking an answer activates the validate and solution buttons.
// Validate sends correctUserAnswer with the sub-activity's index and the answer's index; the processor answers
// result "1" with the good mark (itemSelectedCss) and the computer's reply, which ends the turn, or a bad mark (result "0",
// or nothing for a wrong choice): the answer is marked bad and another may be chosen. Solution sends getSolution the same
// way (-1 when no answer is chosen) and gets the right answer's index, its solution mark and the computer's reply.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    onAnswerSelected: function(index) {
        if (this._finished) return;
        this.setButtonActive(this._correctionButtonId, true);
        this.setButtonActive(this._solutionButtonId, true);
    },

    correct: function() {
        var list = this.getList(), index = list ? list.get_selectedIndex() : -1;
        if (index < 0) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), index], function(result) {
            result = this.parse(result);
            if (result.result != '1' && !result.itemSelectedCss) result.itemSelectedCss = 'userAnswerItemBad';
            this.showReply(index, result);
        });
    },

    showSolution: function() {
        var list = this.getList(), index = list ? list.get_selectedIndex() : -1;
        this.getSolution([this.getSubActivityDataIndex(), index], function(result) {
            result = this.parse(result);
            if (index >= 0 && index != result.index) list.setItemCss(index, null);
            this.showReply(result.index, result);
        });
    }
};

Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity.registerClass('Selvivik.Web.WebControls.DialogueComprehensionWithoutRecoSubActivity', Selvivik.Web.WebControls.DialogueSubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
