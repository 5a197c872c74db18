// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueExpressionWithRecoSubActivity.js:
// client control of DialogueExpressionWithRecoSubActivityControl, registered as Selvivik.Web.WebControls
// .DialogueExpressionWithRecoSubActivity; not in the first commit, written from the control and
// DialogueExpressionWithRecoSubActivityProcessor (DialogueSpeechRecoSubActivityCallbackProcessor). The pupil answers by
// saying an answer (the page's speech recognition, whose activity this sub-activity is, gives the recognized answer's
// index and score) or by clicking it (its score is then the threshold, as for an answer not spoken). correctUserAnswer
// gets the sub-activity's index, the answer's index, the score, whether the script is shown, whether the whole answer
// was said and the threshold (recoThreshold); the processor answers result "1" with the computer's reply, which ends
// the turn, or "0" with the bad mark (itemCss). Solution sends getSolution the same way (the chosen answer or -1, no
// score) and gets the right answer and its reply. A recording that ends in error (no recognition engine: a device of
// the desktop window) shows the microphone error of the speech recognition message box.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _answer: function(index, score) {
        if (this._finished) return;
        var threshold = this._recoThreshold;
        this.correctUserAnswer([this.getSubActivityDataIndex(), index, score, false, true, threshold], function(result) {
            result = this.parse(result);
            if (result.result == '1') {
                result.itemSelectedCss = 'userAnswerItemGood';
            } else {
                result = { itemSelectedCss: result.itemCss || 'userAnswerItemBad' };
            }
            this.showReply(index, result);
        });
    },

    onAnswerSelected: function(index) {
        this._answer(index, this._recoThreshold);
    },

    onRecognition: function(index, score) {
        this._answer(index, score);
    },

    showSolution: function() {
        var list = this.getList(), index = list ? list.get_selectedIndex() : -1;
        this.getSolution([this.getSubActivityDataIndex(), index, -1, false, true, this._recoThreshold], function(result) {
            result = this.parse(result);
            if (index >= 0 && index != result.index) list.setItemCss(index, null);
            result.itemSelectedCss = 'correctAnswerItem';
            this.showReply(result.index, result);
        });
    }
};

Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity', Selvivik.Web.WebControls.DialogueSubActivityControlBase);

// The comprehension with recognition (DialogueComprehensionWithRecoSubActivityControl, its processor the same
// DialogueSpeechRecoSubActivityCallbackProcessor) is answered the same way; this file is embedded under its resource name
// (…Dialogue.Script.DialogueComprehensionWithRecoSubActivity.js) too.
Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.DialogueComprehensionWithRecoSubActivity', Selvivik.Web.WebControls.DialogueExpressionWithRecoSubActivity);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
