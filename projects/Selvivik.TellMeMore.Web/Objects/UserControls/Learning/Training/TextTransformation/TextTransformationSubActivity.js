// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.TextTransformation.TextTransformationSubActivity.js:
// client control of TextTransformationSubActivityControl, registered as Selvivik.Web.WebControls
// .TextTransformationSubActivityControl; not in the first commit, written from the control and
// TextTransformationSubActivityProcessor. The text is written in the text box of the input area (inputAreaId), which
// the script adds when the area holds none.
// Validate sends correctUserAnswer with the sub-activity's index, the text and the translation language; the processor
// answers {isCorrect, content, closestSentences, firstErrorPosition, …}: content (the corrected text, or the text with
// its mistakes marked) is shown in the validation area, and a right text ends the sub-activity. Solution sends
// getSolution the same way; its content is shown in the solution area.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.TextTransformationSubActivityControl = function(element) {
    Selvivik.Web.WebControls.TextTransformationSubActivityControl.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.TextTransformationSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.TextTransformationSubActivityControl.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._confirmButtonId, false);
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._confirmButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        var input = this.getInput();
        if (input) {
            $addHandler(input, 'input', Function.createDelegate(this, function() {
                this.setButtonActive(this._confirmButtonId, !this._finished && input.value.length > 0);
            }));
        }
    },

    getInput: function() {
        var area = this.$(this._inputAreaId);
        if (!area) return null;
        if (/^(textarea|input)$/i.test(area.tagName)) return area;
        var found = area.getElementsByTagName('textarea');
        if (found.length) return found[0];
        var input = document.createElement('textarea');
        input.id = area.id + '_t';
        area.appendChild(input);
        return input;
    },

    _show: function(id, html, mark) {
        var area = this.$(id);
        if (!area) return;
        area.innerHTML = html || '';
        area.style.display = '';
        this.markElement(area, mark);
    },

    _finish: function() {
        this._finished = true;
        var input = this.getInput();
        if (input) input.readOnly = true;
        this.setButtonActive(this._confirmButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    correct: function() {
        var input = this.getInput();
        if (!input || !input.value) return;
        this.setButtonActive(this._confirmButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), input.value, this._translationLanguage], function(result) {
            if (!result) return;
            this._show(this._validationAreaId, result.content, result.isCorrect ? 'good' : 'bad');
            if (result.isCorrect) this._finish();
        });
    },

    showSolution: function() {
        var input = this.getInput();
        this.getSolution([this.getSubActivityDataIndex(), input ? input.value : '', this._translationLanguage], function(result) {
            if (!result) return;
            this._show(this._solutionAreaId, result.content, result.isCorrect ? 'good' : null);
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.TextTransformationSubActivityControl, ['readAreaId', 'arrowAreaId',
    'solutionButtonId', 'confirmButtonId', 'inputAreaId', 'validationAreaId', 'solutionAreaId', 'keyboardId']);
Selvivik.Web.WebControls.TextTransformationSubActivityControl.registerClass('Selvivik.Web.WebControls.TextTransformationSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
