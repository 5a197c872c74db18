// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dictation.DictationSubActivity.js: client control of
// DictationSubActivityControl, registered as Selvivik.Web.WebControls.DictationSubActivityControl; not in the first
// commit, written from the control, its markup (the answer line answerId, the input inputId, the solution area
// solutionId) and DictationSubActivityProcessor. The audio button (audioId) plays the sentence (audiourl) through the
// page's sound player (sp_play). Typing activates validate; validate sends correctUserAnswer with the typed text and
// the sub-activity's index, and the processor answers {cmd, good, erridx, txt}: a right sentence (good) shows txt, the
// sentence with its links, in the solution area and ends the sub-activity; a wrong one marks the input (errorItemCss),
// shows txt and puts the caret on the first error (erridx). Solution sends getSolution the same way; its txt is shown
// in the solution area.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DictationSubActivityControl = function(element) {
    Selvivik.Web.WebControls.DictationSubActivityControl.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DictationSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DictationSubActivityControl.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        this.onButtonClick(this._audioId, this.playSound);
        var input = this.$(this._inputId);
        if (input) {
            $addHandler(input, 'input', Function.createDelegate(this, function() {
                this._setInputCss(this._normalItemCss);
                this.setButtonActive(this._correctionButtonId, !this._finished && input.value.length > 0);
            }));
        }
    },

    playSound: function() {
        if (this._audiourl && typeof(sp_play) == 'function') sp_play(this._audiourl, 0);
    },

    _setInputCss: function(css) {
        var input = this.$(this._inputId);
        if (input) input.className = css || '';
    },

    _show: function(id, html) {
        var element = this.$(id);
        if (element) element.innerHTML = html == null ? '' : html;
    },

    _finish: function() {
        this._finished = true;
        var input = this.$(this._inputId);
        if (input) input.readOnly = true;
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    correct: function() {
        var input = this.$(this._inputId);
        if (!input || !input.value) return;
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([input.value, this._index], function(result) {
            if (!result) return;
            if (result.good) {
                this._setInputCss(this._goodItemCss || 'good');
                this._show(this._solutionId, result.txt);
                this._finish();
            } else {
                this._setInputCss(this._errorItemCss || 'bad');
                this._show(this._answerId, result.txt);
                if (result.erridx >= 0 && input.setSelectionRange) {
                    input.focus();
                    input.setSelectionRange(result.erridx, result.erridx);
                }
            }
        });
    },

    showSolution: function() {
        var input = this.$(this._inputId);
        this.getSolution([input ? input.value : '', this._index], function(result) {
            if (!result) return;
            this._show(this._solutionId, result.txt);
            if (result.cmd == 'c') this._setInputCss(this._goodItemCss || 'good');
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.DictationSubActivityControl, ['state', 'audiourl', 'audioId',
    'inputId', 'answerId', 'solutionId', 'keyBoardId', 'errorTextCss', 'errorItemCss', 'goodItemCss', 'rolloverItemCss',
    'selectItemedCss', 'initialItemCss', 'activeItemCss', 'normalItemCss', 'finishItemCss', 'playAllSetenceTooltips',
    'playSentenceTooltips', 'square', 'separator', 'index', 'correctionButtonId', 'solutionButtonId', 'tooltipTextAttribute',
    'primaryLinksClientId']);
Selvivik.Web.WebControls.DictationSubActivityControl.registerClass('Selvivik.Web.WebControls.DictationSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
