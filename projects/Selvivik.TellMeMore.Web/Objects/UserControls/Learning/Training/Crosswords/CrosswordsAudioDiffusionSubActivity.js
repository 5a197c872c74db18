// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsAudioDiffusionSubActivity.js: client
// control of CrosswordsAudioDiffusionSubActivityControl, registered as Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity; not in
// the first commit, written from the control and its processor. The correction button sends the words of the grid
// (correctUserAnswer: the sub-activity's index, the words as CrosswordsGrid joins them); the processor's Positions
// (the words again, a mistaken letter replaced by its position) mark the letters good or bad. The solution menu's
// items call getCurrentSolution (the selected word) and getAllSolution (every word): getSolution (the word's index and
// letters, or -1 and every word) gives the solution's letters, written in the grid.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity = function(element) {
    Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity.callBaseMethod(this, 'initialize');
        this.onButtonClick(this._correctionButtonId, this.correct);
        // The solution's element (solutionButtonId) holds its button, the selected word's solution, and its arrow, the
        // menu of the solutions (popupMenu); their markup's links name another id than the sub-activity's.
        this.onButtonClick(this._solutionButtonId, function(e) {
            if (/popArrow/.test(e.target.className + ' ' + e.target.parentNode.className)) $popupMenuManagerInstance().showMenu(this.get_id() + '_popupMenu');
            else this.getCurrentSolution();
        });
    },

    _crosswords: function() {
        return $find(this._crosswordControlId);
    },

    correct: function() {
        var crosswords = this._crosswords();
        if (!crosswords) return;
        this.correctUserAnswer([this.getSubActivityDataIndex(), crosswords.getWords()], function(result) {
            if (result) crosswords.showAnswer(result.Positions, false);
        });
    },

    _solution: function(only) {
        var crosswords = this._crosswords();
        if (!crosswords) return;
        // -1 asks for every word; one word is sent alone and its solution put back in its place.
        var separator = Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.WordSeparator, words = crosswords.getWords().split(separator);
        this.getSolution([only == null ? -1 : only, only == null ? words.join(separator) : words[only]], function(result) {
            if (result && only != null) words[only] = result.Positions;
            if (result) crosswords.showAnswer(only == null ? result.Positions : words.join(separator), true, only);
        });
    },

    getCurrentSolution: function() {
        var crosswords = this._crosswords(), word = crosswords ? crosswords.getCurrentWord() : -1;
        if (word >= 0) this._solution(word);
    },

    getAllSolution: function() {
        this._solution(null);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity, ['correctionButtonId', 'solutionButtonId',
    'crosswordControlId', 'currentMenuItemId', 'allMenuItemId']);
Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity.registerClass('Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

// The crosswords translation (CrosswordsTranslationSubActivityControl, its processor) is answered the same way; this file is embedded under its resource name
// (Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Crosswords.CrosswordsTranslationSubActivity.js) too.
Selvivik.Web.WebControls.CrosswordsTranslationSubActivity = function(element) {
    Selvivik.Web.WebControls.CrosswordsTranslationSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.CrosswordsTranslationSubActivity.registerClass('Selvivik.Web.WebControls.CrosswordsTranslationSubActivity', Selvivik.Web.WebControls.CrosswordsAudioDiffusionSubActivity);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
