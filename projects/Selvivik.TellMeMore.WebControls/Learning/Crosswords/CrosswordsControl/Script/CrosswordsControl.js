// Selvivik.TellMeMore.WebControls.Learning.Crosswords.CrosswordsControl.Script.CrosswordsControl.js: client control of
// CrosswordsControl, which holds a crossword's grid (crosswordsGridID) and clue lists (wordListIDArray) for its
// sub-activity (subActivityID); not in the first commit, written from the control. It gives the sub-activity the
// grid's words and shows its answers there.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl.prototype = {
    getGrid: function() {
        return $find(this._crosswordsGridID);
    },

    getWords: function() {
        var grid = this.getGrid();
        return grid ? grid.getWords() : '';
    },

    getCurrentWord: function() {
        var grid = this.getGrid();
        return grid ? grid.get_currentWord() : -1;
    },

    showAnswer: function(answer, fill, only) {
        var grid = this.getGrid();
        if (grid) grid.showAnswer(answer, fill, only);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl, ['softKeyBoardID', 'crosswordsGridID',
    'subActivityID', 'wordListIDArray']);
Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
