// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordOrder.Script.WordOrderWithRecoSubActivity.js: client
// control of WordOrderWithRecoSubActivityControl, registered as Selvivik.Web.WebControls.WordOrderWithRecoSubActivity;
// not in the first commit, written from the control and WordOrderWithRecoSubActivityProcessor. The pupil says the
// sentence in the order of his choice with the page's speech recognition (SpeechRecognitionBehavior1, which names this
// sub-activity as its activity): a recognition (the order said, its score) goes to correctUserAnswer with the
// sub-activity's index; the processor answers the words in the order said, each right or wrong (correctedResults), or
// the right sentence (correctAnswers), shown in the answer zone (dropPanelId). A recording that no engine makes ends in
// the panel's recording-error message. After a try the solution button gives the sentence (getSolution, no order said)
// in the solution zone (correctAnswerPanelId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WordOrderWithRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.WordOrderWithRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.WordOrderWithRecoSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WordOrderWithRecoSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, false);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
    },

    _parse: function(value) {
        return typeof(value) == 'string' ? Sys.Serialization.JavaScriptSerializer.deserialize(value) : value;
    },

    // Fills a zone's places with the words given ({text, state}), shown where it was hidden.
    _fill: function(panelId, words) {
        var panel = $find(panelId), slots = panel ? panel.getItemBehaviors() : [];
        for (var i = 0; i < slots.length && i < words.length; i++) {
            slots[i].setText(words[i].text);
            slots[i].setState(words[i].state);
        }
        for (var node = panel ? panel.get_element() : null; node && node != document.body; node = node.parentNode) {
            if (node.style && node.style.visibility == 'hidden') node.style.visibility = '';
        }
    },

    _texts: function(texts, state) {
        var words = [];
        for (var i = 0; i < texts.length; i++) words.push({ text: texts[i], state: state });
        return words;
    },

    _tried: function() {
        if (!this._finished) this.setButtonActive(this._solutionButtonId, true);
    },

    _finish: function() {
        this._finished = true;
        this.setButtonActive(this._solutionButtonId, false);
    },

    onRecognition: function(index, score) {
        if (this._finished) return;
        this._tried();
        this.correctUserAnswer([this.getSubActivityDataIndex(), index, score], function(result) {
            result = this._parse(result) || {};
            if (result.correctAnswers) {
                this._fill(this._dropPanelId, this._texts(this._parse(result.correctAnswers), 2));
                this._finish();
            } else if (result.correctedResults) {
                this._fill(this._dropPanelId, this._parse(result.correctedResults));
            }
        });
    },

    onRecordingError: function() {
        this._tried();
    },

    showSolution: function() {
        this._finish();
        this.getSolution([this.getSubActivityDataIndex(), -1, -1], function(result) {
            result = this._parse(result) || {};
            if (result.correctAnswers) this._fill(this._correctAnswerPanelId, this._texts(this._parse(result.correctAnswers), 1));
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordOrderWithRecoSubActivity, ['subActivityDataIndex',
    'dragPanelId', 'dropPanelId', 'correctAnswerPanelId', 'solutionButtonId', 'dragAndDropExtenderId']);
Selvivik.Web.WebControls.WordOrderWithRecoSubActivity.registerClass('Selvivik.Web.WebControls.WordOrderWithRecoSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
