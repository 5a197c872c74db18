// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarPractice.GrammarPracticeSubActivity.js: client
// control of GrammarPracticeSubActivity, registered as Selvivik.Web.WebControls.GrammarPracticeSubActivity; not in the
// first commit, written from the control and GrammarPracticeSubActivityProcessor. The answer is typed into the text
// box (inputTextBoxId, shown on the sub-activity's turn: focused, then after the one before it ends; the soft keyboard
// keyBoardId types into it too). Validate sends correctUserAnswer with the
// sub-activity's index and the text; the processor answers {userAnswerIsRight, text, mistakenText, index, length}: a
// right sentence shows text (solutionSpanId, correctAnswerCss) and ends the sub-activity, a wrong one shows
// mistakenText in the analysis area (analysisDivId, errorTextCss). Solution sends getSolution the same way and shows
// text.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.GrammarPracticeSubActivity = function(element) {
    Selvivik.Web.WebControls.GrammarPracticeSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.GrammarPracticeSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.GrammarPracticeSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        var input = this.$(this._inputTextBoxId);
        if (input) {
            var changed = Function.createDelegate(this, function() {
                input.className = '';
                this.setButtonActive(this._correctionButtonId, !this._finished && input.value.length > 0);
            });
            $addHandler(input, 'input', changed);
            $addHandler(input, 'keyup', changed);
        }
        if (this._focused) this.activate();
    },

    // The sub-activity being answered shows its text box (the others keep theirs hidden until their turn).
    activate: function() {
        this._focused = true;
        var input = this.$(this._inputTextBoxId);
        if (!input) return;
        input.style.display = '';
        input.focus();
    },

    _show: function(id, html, css) {
        var element = this.$(id);
        if (!element) return;
        element.innerHTML = html || '';
        element.className = css || '';
        element.style.display = '';
    },

    _finish: function(css) {
        this._finished = true;
        var input = this.$(this._inputTextBoxId);
        if (input) {
            input.readOnly = true;
            input.className = css || this._textDisableCss || '';
        }
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
        // the next sub-activity of the page takes its turn
        var components = Sys.Application.getComponents();
        for (var i = 0; i < components.length; i++) {
            var next = components[i];
            if (Object.getType(next) === Object.getType(this) && next.getSubActivityDataIndex() > this.getSubActivityDataIndex() && !next._finished) {
                next.activate();
                break;
            }
        }
    },

    _value: function() {
        var input = this.$(this._inputTextBoxId);
        return input ? input.value : '';
    },

    correct: function() {
        if (!this._value()) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), this._value()], function(result) {
            if (!result) return;
            if (result.userAnswerIsRight) {
                this._show(this._analysisDivId, '', null);
                this._show(this._solutionSpanId, result.text, this._correctAnswerCss);
                this._finish(this._correctAnswerCss);
            } else {
                this._show(this._analysisDivId, result.mistakenText, this._errorTextCss);
                var input = this.$(this._inputTextBoxId);
                if (input) input.className = this._errorTextCss || '';
            }
        });
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this._value()], function(result) {
            if (!result) return;
            if (!result.userAnswerIsRight && result.mistakenText) this._show(this._analysisDivId, result.mistakenText, this._errorTextCss);
            this._show(this._solutionSpanId, result.text, this._correctAnswerCss);
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.GrammarPracticeSubActivity, ['inputTextBoxId', 'analysisDivId',
    'correctionButtonId', 'solutionButtonId', 'solutionSpanId', 'keyBoardId', 'errorTextCss', 'textDisableCss',
    'correctAnswerCss', 'focused', 'subActivityDataIndex']);
Selvivik.Web.WebControls.GrammarPracticeSubActivity.registerClass('Selvivik.Web.WebControls.GrammarPracticeSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

// The sentence practice (SentencePracticeSubActivityControl, its processor) is answered the same way; this file is embedded under its resource name
// (Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.SentencePractice.SentencePracticeSubActivity.js) too.
Selvivik.Web.WebControls.SentencePracticeSubActivity = function(element) {
    Selvivik.Web.WebControls.SentencePracticeSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.SentencePracticeSubActivity.registerClass('Selvivik.Web.WebControls.SentencePracticeSubActivity', Selvivik.Web.WebControls.GrammarPracticeSubActivity);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
