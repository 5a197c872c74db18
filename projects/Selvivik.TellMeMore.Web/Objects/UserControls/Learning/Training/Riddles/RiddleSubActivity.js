// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Riddles.RiddleSubActivity.js: client control of
// RiddlesSubActivityControl, registered as Selvivik.Web.WebControls.RiddlesSubActivityControl; not in the first commit,
// written from the control and RiddleSubActivityProcessor. The pupil types the answer in the input area's letter boxes (inputAreaId,
// or its soft keyboard); the confirm button sends it (correctUserAnswer: the sub-activity's index, the word typed),
// and the processor's {isWin, text, positions} is shown: the text with its mistaken letters marked, good when won. Each
// wrong try shows the next hint (hints, joined by '|') in the hint area; the solution button asks the solution
// (getSolution: index, the word typed, translationLanguage) and shows its text.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.RiddlesSubActivityControl = function(element) {
    Selvivik.Web.WebControls.RiddlesSubActivityControl.initializeBase(this, [element]);
    this._tries = 0;
};

Selvivik.Web.WebControls.RiddlesSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.RiddlesSubActivityControl.callBaseMethod(this, 'initialize');
        this.onButtonClick(this._confirmButtonId, this.confirm);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _getInput: function() {
        var area = this.$(this._inputAreaId);
        if (!area) return null;
        return /^(INPUT|TEXTAREA)$/.test(area.tagName) ? area : area.getElementsByTagName('input')[0] || area.getElementsByTagName('textarea')[0] || null;
    },

    // The word typed: the letter boxes (controlIdPrefix + "char" + the letter's position in the solution), in the case
    // that cases gives, a separator as it stands and '_' for a box left empty.
    _answer: function() {
        var solution = this._solution || '', text = '';
        for (var i = 0; i < solution.length; i++) {
            var box = $get(this._controlIdPrefix + 'char' + i), letter = box ? (box.value || '_').charAt(0) : solution.charAt(i);
            text += (this._cases || '').charAt(i) == '1' ? letter.toUpperCase() : letter;
        }
        return text;
    },

    _showText: function(text, positions, mark) {
        var input = this._getInput(), hint = this.$(this._hintAreaId);
        if (!hint) return;
        var html = '', chars = (text || '').split('');
        positions = positions || [];
        for (var i = 0; i < chars.length; i++) {
            html += Array.indexOf(positions, i) >= 0 ? '<span class="mistake">' + chars[i] + '</span>' : chars[i];
        }
        hint.innerHTML = html;
        this.markElement(input, mark);
    },

    confirm: function() {
        var input = this._getInput();
        if (!input || this._finished) return;
        this.correctUserAnswer([this.getSubActivityDataIndex(), this._answer()], function(result) {
            if (!result) return;
            this._showText(result.text, result.positions, result.isWin ? 'good' : 'bad');
            if (result.isWin) {
                this._finished = true;
                input.readOnly = true;
                return;
            }
            var hints = this._hints ? this._hints.split('|') : [];
            if (hints && hints.length) {
                var hint = this.$(this._hintAreaId);
                if (hint) hint.innerHTML += '<div class="hint">' + hints[Math.min(this._tries, hints.length - 1)] + '</div>';
            }
            this._tries++;
        });
    },

    showSolution: function() {
        var input = this._getInput();
        this.getSolution([this.getSubActivityDataIndex(), this._answer(), this._translationLanguage], function(result) {
            if (!result) return;
            this._finished = true;
            var hint = this.$(this._hintAreaId);
            if (hint) hint.innerHTML = '<div class="solution">' + (result.text || '') + '</div>';
            if (input) input.readOnly = true;
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.RiddlesSubActivityControl, ['controlIdPrefix', 'solutionButtonId',
    'confirmButtonId', 'tmmHeaderToolBarID', 'separators', 'inputAreaId', 'hintAreaId', 'keyboardId', 'solution', 'cases', 'hints']);
Selvivik.Web.WebControls.RiddlesSubActivityControl.registerClass('Selvivik.Web.WebControls.RiddlesSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
