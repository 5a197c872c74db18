// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Writing.WritingSubActivity.js: client control of
// WritingSubActivityControl, registered as Selvivik.Web.WebControls.WritingSubActivityControl; not in the first commit,
// written from the control and WritingSubActivityProcessor. The pupil writes in the input (inputId): each change is
// counted by the processor (wordCountEventName, the text; its WritingMessage gives WordCount, shown in wordCountId);
// the solution button, the page's one button, sends the text as the answer (getSolution, the text: the processor
// corrects it first, so a written production is tracked) and the input is finished (inputFinishedTitle, disableCss);
// the processor's model text is shown in the solution area.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WritingSubActivityControl = function(element) {
    Selvivik.Web.WebControls.WritingSubActivityControl.initializeBase(this, [element]);
    this._countTimer = null;
};

Selvivik.Web.WebControls.WritingSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WritingSubActivityControl.callBaseMethod(this, 'initialize');
        var input = this.getInput();
        if (input) {
            $addHandler(input, 'keyup', Function.createDelegate(this, this._onChange));
            $addHandler(input, 'focus', Function.createDelegate(this, function() { this._setAreaCss(this._selectedInputAreaCss); }));
            $addHandler(input, 'blur', Function.createDelegate(this, function() { this._setAreaCss(this._normalInputAreaCss); }));
        }
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    getInput: function() {
        return this.$(this._inputId);
    },

    _setAreaCss: function(css) {
        var area = this.$(this._inputAreaId);
        if (area && css) area.className = css;
    },

    _onChange: function() {
        if (this._countTimer) window.clearTimeout(this._countTimer);
        this._countTimer = window.setTimeout(Function.createDelegate(this, function() {
            this._countTimer = null;
            this.callback(this._wordCountEventName, [this.getInput().value], function(result) {
                var count = this.$(this._wordCountId);
                if (count && result) count.innerHTML = result.WordCount;
            });
        }), 500);
    },

    // The text written is the answer.
    showSolution: function() {
        var input = this.getInput();
        this.getSolution([input ? input.value : ''], function(result) {
            if (input) {
                input.readOnly = true;
                input.style.backgroundColor = this._disableCss;
            }
            var title = this.$(this._inputTitleId);
            if (title && this._inputFinishedTitle) title.innerHTML = this._inputFinishedTitle;
            var area = this.$(this._solutionAreaId);
            if (area && result) {
                area.innerHTML = typeof(result) == 'string' ? result : (result.Text || '');
                area.style.display = 'block';
            }
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WritingSubActivityControl, ['solutionButtonId', 'wordCountEventName',
    'mediumHolderId', 'wordCountId', 'suggestionId', 'solutionAreaId', 'inputId', 'inputAreaId', 'buttonAreaId', 'mediaId',
    'inputTitleId', 'disableCss', 'inputFinishedTitle', 'normalInputAreaCss', 'selectedInputAreaCss', 'keyBoardId']);
Selvivik.Web.WebControls.WritingSubActivityControl.registerClass('Selvivik.Web.WebControls.WritingSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
