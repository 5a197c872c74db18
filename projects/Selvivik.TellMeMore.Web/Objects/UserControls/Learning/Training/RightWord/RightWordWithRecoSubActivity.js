// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RightWord.RightWordWithRecoSubActivity.js: client control
// of RightWordWithRecoSubActivityControl, registered as Selvivik.Web.WebControls.RightWordWithRecoSubActivity; not in the
// first commit, written from the control and RightWordWithRecoSubActivityProcessor. The pupil says the proposal
// (proposalGroupId, ProposalItemWithoutRadio) that fills the blank of the question (questionId) with the page's speech
// recognition (SpeechRecognitionBehavior1, which names this sub-activity as its activity): a recognition sends
// recoChangedEventName with the proposal said, the sub-activity's index, the score and the threshold (recoThreshold);
// the processor answers {cmd: "c", isGood, index}, shown on the proposal and in the blank, and a good answer ends the
// sub-activity. A recording that no engine makes shows the microphone error of the message box
// (speechRecoMessageBoxId). After a try the solution button sends getSolution and shows the right proposal ({cmd: "s",
// index}).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.RightWordWithRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.RightWordWithRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.RightWordWithRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.RightWordWithRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _show: function(result, state) {
        var group = $find(this._proposalGroupId), item = group && result ? group.getItemByIndex(result.index) : null;
        if (!item) return;
        item.mark(state);
        var question = $find(this._questionId);
        if (question) question.setAnswer(item.getText(), state);
    },

    _finish: function() {
        this._finished = true;
        this.setButtonActive(this._solutionButtonId, false);
    },

    onRecognition: function(index, score) {
        if (this._finished) return;
        this.setButtonActive(this._solutionButtonId, true);
        this.callback(this._recoChangedEventName, [index, this.getSubActivityDataIndex(), score, this._recoThreshold], function(result) {
            if (!result) return;
            this._show(result, result.isGood ? 'good' : 'bad');
            if (result.isGood) this._finish();
        });
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
        if (!this._finished) this.setButtonActive(this._solutionButtonId, true);
    },

    showSolution: function() {
        this._finish();
        this.getSolution([-1, this.getSubActivityDataIndex(), 0, this._recoThreshold], function(result) {
            this._show(result, 'solution');
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.RightWordWithRecoSubActivity, ['solutionButtonId', 'questionId',
    'proposalGroupId', 'recoChangedEventName', 'recoThreshold', 'speechRecoMessageBoxId', 'primaryLinksClientId']);
Selvivik.Web.WebControls.RightWordWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.RightWordWithRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
