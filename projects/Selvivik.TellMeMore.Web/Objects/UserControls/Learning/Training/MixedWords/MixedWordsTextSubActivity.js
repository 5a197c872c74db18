// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MixedWords.MixedWordsTextSubActivity.js: client control
// of MixedWordsTextSubActivityControl, registered as Selvivik.Web.WebControls.MixedWordsTextSubActivity; not in the first
// commit, written from the control and MixedWordsTextSubActivityProcessor. The words of the list (mixedWordsList) are
// found in the grid (mixedWordsGridId): a selection that spells a word not yet found marks it found in the grid and
// the list, another one is marked wrong. Each selection sends correctUserAnswer with the number of words found so far
// (the processor scores it against the number of words); when all are found the sub-activity is done. Solution sends
// getSolution with the indexes of the words found and shows the others in the grid and the list.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MixedWordsTextSubActivity = function(element) {
    Selvivik.Web.WebControls.MixedWordsTextSubActivity.initializeBase(this, [element]);
    this._found = [];
};

Selvivik.Web.WebControls.MixedWordsTextSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MixedWordsTextSubActivity.callBaseMethod(this, 'initialize');
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        Sys.Application.add_load(Function.createDelegate(this, this._attach));
    },

    _attach: function() {
        var grid = $find(this._mixedWordsGridId);
        if (!grid || this._attached) return;
        this._attached = true;
        grid.add_selected(Function.createDelegate(this, this._onSelected));
    },

    _onSelected: function(grid, selection) {
        if (this._lastBad) grid.markCells(this._lastBad, null);
        this._lastBad = null;
        if (selection.index >= 0 && !Array.contains(this._found, selection.index)) {
            this._found.push(selection.index);
            grid.markCells(selection.cells, 'found');
            var list = $find(this._mixedWordsList);
            if (list) list.setCompleted(selection.index, true);
        } else {
            grid.markCells(selection.cells, 'bad');
            this._lastBad = selection.cells;
        }
        var done = this._found.length == grid.getWordCount();
        this.correctUserAnswer([this._found.length], function() {
            if (done) this._finish();
        });
    },

    _finish: function() {
        this._finished = true;
        var grid = $find(this._mixedWordsGridId);
        if (grid) grid.setEnabled(false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    showSolution: function() {
        this.getSolution(this._found.slice(0), function() {
            var grid = $find(this._mixedWordsGridId), list = $find(this._mixedWordsList);
            if (this._lastBad) grid.markCells(this._lastBad, null);
            for (var i = 0; i < grid.getWordCount(); i++) {
                if (Array.contains(this._found, i)) continue;
                grid.markCells(grid.getWordCells(i), 'solution');
                if (list) list.setCompleted(i, false);
            }
            this._finish();
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MixedWordsTextSubActivity, ['mixedWordsGridId',
    'solutionButtonId', 'mixedWordsList']);
Selvivik.Web.WebControls.MixedWordsTextSubActivity.registerClass('Selvivik.Web.WebControls.MixedWordsTextSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

// The audio diffusion variant (MixedWordsAudioDiffusionSubActivityControl, MixedWordsAudioDiffusionSubActivityProcessor)
// works the same way: its list (mixedWordsList) plays its words instead of showing them until they are found. This file
// is embedded under its resource name (…MixedWords.MixedWordsAudioDiffusionSubActivity.js) too.
Selvivik.Web.WebControls.MixedWordsAudioDiffusionSubActivity = function(element) {
    Selvivik.Web.WebControls.MixedWordsAudioDiffusionSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.MixedWordsAudioDiffusionSubActivity.registerClass('Selvivik.Web.WebControls.MixedWordsAudioDiffusionSubActivity', Selvivik.Web.WebControls.MixedWordsTextSubActivity);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
