// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation
// .MediaWordAssociationWithRecoSubActivity.js: client control of MediaWordAssociationWithRecoSubActivity, registered as
// Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity; not in the first commit, written from the control and
// MediaWordAssociationWithRecoSubActivityProcessor. The pupil says the word of the list (mediaWordAssociationWordListId)
// that goes with the picture, with the speech recognition of the list (recoId, which names this sub-activity as its
// activity): a recognition sends correctUserAnswer with "index,score,threshold,activity id"; the processor answers
// {index}: -1 when the word is right (correctAnswerCss, the sub-activity ends), else the wrong word (errorTextCss). A
// recording that no engine makes ends in the recognition panel's recording-error message. After a try the solution
// button sends getSolution and gets the right word's index.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _list: function() {
        return $find(this._mediaWordAssociationWordListId);
    },

    _answer: function(index, score) {
        return [index, score, this._recoThreshold, this._activityId].join(',');
    },

    _finish: function() {
        this._finished = true;
        var list = this._list();
        if (list) list.setEnabled(false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    onRecognition: function(index, score) {
        if (this._finished) return;
        this.setButtonActive(this._solutionButtonId, true);
        this.correctUserAnswer([this._answer(index, score)], function(result) {
            var list = this._list(), good = result && result.index == -1;
            if (list) list.mark(good ? index : result.index, good ? this._correctAnswerCss : this._errorTextCss);
            if (good) this._finish();
        });
    },

    onRecordingError: function() {
        if (!this._finished) this.setButtonActive(this._solutionButtonId, true);
    },

    showSolution: function() {
        this._finish();
        this.getSolution([this._answer(-1, 0)], function(result) {
            var list = this._list();
            if (list && result) list.mark(result.index, this._correctAnswerCss);
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity, ['recoId',
    'solutionButtonId', 'mediaWordAssociationWordListId', 'recoThreshold', 'articles', 'errorTextCss', 'initialTextCss',
    'textDisableCss', 'correctAnswerCss', 'toolbarId']);
Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
