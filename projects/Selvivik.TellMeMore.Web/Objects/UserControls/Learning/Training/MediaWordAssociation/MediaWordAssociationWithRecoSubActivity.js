// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation
// .MediaWordAssociationWithRecoSubActivity.js: client control of MediaWordAssociationWithRecoSubActivity, registered as
// Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity; not in the first commit, written from the control and
// MediaWordAssociationWithRecoSubActivityProcessor. The pupil says the word of the list (mediaWordAssociationWordListId)
// that goes with the picture, with the speech recognition of the list (recoId, which names this sub-activity as its
// activity): a recognition sends correctUserAnswer with "index,score,threshold,activity id"; the processor answers
// {index}: -1 when the word is right (correctAnswerCss, the sub-activity ends), else the wrong word (errorTextCss). A
// recording that no engine makes ends in the recognition panel's recording-error message. After a recognition (not
// after a recording error: the processor, having corrected no word, corrects the -1 sent and fails) the solution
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

    // The list of a recognition shows its words as rows (no radios): the row of a word gets the class of a correction.
    _mark: function(index, css) {
        var list = this._list(), table = list ? $get(list.get_wordListID()) : null;
        var rows = table ? table.getElementsByTagName('tr') : [];
        if (rows[index]) rows[index].className = css;
    },

    _answer: function(index, score) {
        return [index, score, this._recoThreshold, this._activityId].join(',');
    },

    _finish: function() {
        this._finished = true;
        this.setButtonActive(this._solutionButtonId, false);
    },

    onRecognition: function(index, score) {
        if (this._finished) return;
        this.setButtonActive(this._solutionButtonId, true);
        this.correctUserAnswer([this._answer(index, score)], function(result) {
            var good = result && result.index == -1;
            this._mark(good ? index : result.index, good ? this._correctAnswerCss : this._errorTextCss);
            if (good) this._finish();
        });
    },

    showSolution: function() {
        this._finish();
        this.getSolution([this._answer(-1, 0)], function(result) {
            if (result) this._mark(result.index, this._correctAnswerCss);
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity, ['recoId',
    'solutionButtonId', 'mediaWordAssociationWordListId', 'recoThreshold', 'articles', 'errorTextCss', 'initialTextCss',
    'textDisableCss', 'correctAnswerCss', 'toolbarId']);
Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.MediaWordAssociationWithRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
