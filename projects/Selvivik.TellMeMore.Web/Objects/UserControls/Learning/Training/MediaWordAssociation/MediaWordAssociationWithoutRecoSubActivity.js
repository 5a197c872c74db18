// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MediaWordAssociation
// .MediaWordAssociationWithoutRecoSubActivity.js: client control of MediaWordAssociationWithoutRecoSubActivity,
// registered as Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity; not in the first commit, written
// from the control and MediaWordAssociationWithoutRecoSubActivityProcessor. Choosing a word of the list
// (mediaWordAssociationWordListId) activates validate and solution. Validate sends correctUserAnswer with the word's index;
// the processor answers {index}: -1 when the word is right (correctAnswerCss, the sub-activity ends), else the wrong index
// (errorTextCss). Solution sends getSolution with the chosen index (the processor corrects it first, so a word is chosen before) and
// gets the right word's index.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _list: function() {
        return $find(this._mediaWordAssociationWordListId);
    },

    onWordSelected: function(index) {
        if (this._finished) return;
        var list = this._list();
        if (list) list.mark(null, this._initialTextCss);
        this.setButtonActive(this._correctionButtonId, true);
        this.setButtonActive(this._solutionButtonId, true);
    },

    _finish: function() {
        this._finished = true;
        var list = this._list();
        if (list) list.setEnabled(false);
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    correct: function() {
        var list = this._list(), index = list ? list.getSelectedIndex() : -1;
        if (index < 0) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([index], function(result) {
            var good = result && result.index == -1;
            list.mark(index, good ? this._correctAnswerCss : this._errorTextCss);
            if (good) this._finish();
        });
    },

    showSolution: function() {
        var list = this._list();
        this.getSolution([list ? list.getSelectedIndex() : -1], function(result) {
            if (list && result) list.mark(result.index, this._correctAnswerCss);
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity, ['correctionButtonId',
    'solutionButtonId', 'mediaWordAssociationWordListId', 'errorTextCss', 'initialTextCss', 'textDisableCss', 'correctAnswerCss']);
Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity.registerClass('Selvivik.Web.WebControls.MediaWordAssociationWithoutRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
