// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MysteryPhrase.MysteryPhraseSubActivity.js: client
// control of MysteryPhraseSubActivityControl, registered as Selvivik.Web.WebControls.MysteryPhraseSubActivityControl;
// not in the first commit, written from the control and MysteryPhraseSubActivityProcessor. Each letter tried (a key of
// the keyboards, keyboardIds, or typed in the text box, phraseTextBoxId) is added to the letters tried so far, which
// correctUserAnswer sends with the sub-activity's index; the processor answers {isWin, computedScore, text}: the phrase
// with the letters found (shown in the labels, phraseLabelIds) and the tries left (8, less one a wrong letter; the
// countdown cells and image show the wrong letters, maxErrorAmount at most). A win ends the sub-activity; at the last
// try, or on the solution button, getSolution (index, letters tried, translation language) gives the phrase, shown in
// the text zone.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MysteryPhraseSubActivityControl = function(element) {
    Selvivik.Web.WebControls.MysteryPhraseSubActivityControl.initializeBase(this, [element]);
    this._tried = '';
};

Selvivik.Web.WebControls.MysteryPhraseSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MysteryPhraseSubActivityControl.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        var input = this.$(this._phraseTextBoxId);
        if (input) {
            $addHandler(input, 'keypress', Function.createDelegate(this, function(e) {
                var code = e.rawEvent.charCode || e.rawEvent.keyCode;
                if (code < 32) return;
                e.preventDefault();
                this.tryLetter(String.fromCharCode(code));
            }));
        }
        Sys.Application.add_load(Function.createDelegate(this, this._attachKeyboards));
    },

    _keyboards: function() {
        var ids = (this._keyboardIds || '').split(this._divider || ','), keyboards = [];
        for (var i = 0; i < ids.length; i++) {
            var keyboard = ids[i] ? $find(ids[i]) : null;
            if (keyboard) keyboards.push(keyboard);
        }
        return keyboards;
    },

    _attachKeyboards: function() {
        if (this._attached) return;
        this._attached = true;
        var keyboards = this._keyboards();
        for (var i = 0; i < keyboards.length; i++) {
            keyboards[i].add_onInputting(Function.createDelegate(this, function(sender, args) {
                args.cancel = true;
                this.tryLetter(args.key);
            }));
        }
    },

    tryLetter: function(letter) {
        if (this._finished || !letter || letter == ' ' || this._tried.toLowerCase().indexOf(letter.toLowerCase()) >= 0) return;
        this._tried += letter;
        var keyboards = this._keyboards();
        for (var i = 0; i < keyboards.length; i++) keyboards[i].addUsedKey(letter);
        this.setButtonActive(this._solutionButtonId, true);
        var tried = this._tried;
        this.correctUserAnswer([this.getSubActivityDataIndex(), tried], function(result) {
            // the answer to the latest letters tried supersedes those sent before it
            if (!result || tried != this._tried || this._finished) return;
            this._showText(result.text || '');
            this._showCountdown(result.computedScore);
            if (result.isWin) {
                this.markElement(this.$(this._textZoneId), 'good');
                this._finish();
            } else if (result.computedScore <= 1) {
                this.showSolution();
            }
        });
    },

    _showText: function(text) {
        var ids = (this._phraseLabelIds || '').split(this._divider || ',');
        for (var i = 0; i < ids.length && i < text.length; i++) {
            var label = this.$(ids[i]);
            if (label) label.innerHTML = text.charAt(i) == ' ' ? this._htmlSpaceMark : text.charAt(i).replace('&', '&amp;').replace('<', '&lt;');
        }
    },

    // The wrong letters so far: the tries left start at maxErrorAmount + 1.
    _showCountdown: function(triesLeft) {
        var errors = Math.max(0, Math.min(this._maxErrorAmount, this._maxErrorAmount + 1 - triesLeft));
        for (var i = 1; i <= this._maxErrorAmount; i++) {
            var cell = this.$(this.get_id() + '_' + this._countdownCellIdPrefix + i);
            if (cell) cell.className = i <= errors ? 'usedCountdownCell' : 'normalCountdownCell';
        }
        var image = this.$(this._countdownImageAreaId);
        if (image) image.className = this._countdownImageCssPrefix + errors;
    },

    _finish: function() {
        this._finished = true;
        var keyboards = this._keyboards();
        for (var i = 0; i < keyboards.length; i++) keyboards[i].setEnabled(false);
        var input = this.$(this._phraseTextBoxId);
        if (input) input.disabled = true;
        this.setButtonActive(this._solutionButtonId, false);
    },

    showSolution: function() {
        if (this._finished) return;
        this._finish();
        this.getSolution([this.getSubActivityDataIndex(), this._tried, this._translationLanguage], function(result) {
            var zone = this.$(this._textZoneId);
            if (!zone || !result) return;
            zone.innerHTML = result.text;
            this.markElement(zone, result.isWin ? 'good' : 'solution');
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MysteryPhraseSubActivityControl, ['divider', 'headerToolBarID',
    'hasBlankSpace', 'solution', 'solutionButtonId', 'textZoneId', 'phraseTextBoxId', 'keyboardIds', 'phraseLabelIds',
    'htmlSpaceMark', 'emptyCharHolder', 'maxErrorAmount', 'countdownCellIdPrefix', 'countdownImageAreaId',
    'countdownImageCssPrefix', 'tmmHeaderToolBarID']);
Selvivik.Web.WebControls.MysteryPhraseSubActivityControl.registerClass('Selvivik.Web.WebControls.MysteryPhraseSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
