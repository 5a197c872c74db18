// Selvivik.TellMeMore.WebControls.Learning.Crosswords.CrosswordsGrid.Script.CrosswordsGrid.js: client control of
// CrosswordsGrid; not in the first commit, written from the control. The grid's letter inputs (gridCellIDArray, in
// cells crosswordsItemIDArray) take one letter each and move to the next cell of the word being written; each word is
// the list of its inputs (wordItemArray: words joined by ';', inputs by ','). The words typed go to the processor as
// the control's sub-activities send them (words joined by "!%%-@@-%%!", letters by "!--@@%%--!"); an answer in the
// same form marks a letter whose entry is its own position as a mistake (badAnswerCss) and the others good
// (goodAnswerCss), or fills the letters of a solution. The sound of a word (audioUrlArray) plays by the page's player.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.initializeBase(this, [element]);
    this._currentWord = -1;
};

Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.WordSeparator = '!%%-@@-%%!';
Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.LetterSeparator = '!--@@%%--!';

Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.callBaseMethod(this, 'initialize');
        this._words = [];
        var words = this._wordItemArray ? this._wordItemArray.split(';') : [];
        for (var i = 0; i < words.length; i++) this._words.push(words[i].split(','));
        if (!this._words.length) this._readWords();
        var inputs = this._gridCellIDArray ? this._gridCellIDArray.split(',') : [];
        for (var j = 0; j < inputs.length; j++) {
            var input = $get(inputs[j]);
            if (!input) continue;
            input.maxLength = 1;
            $addHandler(input, 'focus', Function.createCallback(Function.createDelegate(this, this._onFocus), inputs[j]));
            $addHandler(input, 'keyup', Function.createCallback(Function.createDelegate(this, this._onKeyUp), inputs[j]));
        }
    },

    // The control fills its word and cell lists while it renders, after it has given its descriptors: they are then
    // read from the grid, whose cells (id + "i_x_y") name their horizontal and vertical word (horizontalWordIndex,
    // verticalWordIndex) and hold their letter input (id + "e_x_y").
    _readWords: function() {
        var prefix = this.get_id() + 'i_', cells = this.get_element().getElementsByTagName('div'), words = {}, ids = [], i;
        for (i = 0; i < cells.length; i++) {
            var id = cells[i].id;
            if (id.indexOf(prefix) != 0) continue;
            var xy = id.substr(prefix.length).split('_'), input = this.get_id() + 'e_' + xy.join('_');
            ids.push(input);
            var indexes = [cells[i].getAttribute('horizontalWordIndex'), cells[i].getAttribute('verticalWordIndex')];
            for (var k = 0; k < 2; k++) {
                if (indexes[k] == null || indexes[k] == '-1') continue;
                (words[indexes[k]] = words[indexes[k]] || []).push({ id: input, x: parseInt(xy[0], 10), y: parseInt(xy[1], 10) });
            }
        }
        this._gridCellIDArray = ids.join(',');
        for (var index in words) {
            var letters = words[index];
            var alongX = letters.length > 1 && letters[0].x != letters[1].x;
            letters.sort(function(a, b) { return alongX ? a.x - b.x : a.y - b.y; });
            this._words[parseInt(index, 10)] = [];
            for (i = 0; i < letters.length; i++) this._words[parseInt(index, 10)].push(letters[i].id);
        }
        for (i = 0; i < this._words.length; i++) this._words[i] = this._words[i] || [];
    },

    _onFocus: function(e, id) {
        if (this._currentWord >= 0 && Array.indexOf(this._words[this._currentWord], id) >= 0) return;
        for (var i = 0; i < this._words.length; i++) {
            if (Array.indexOf(this._words[i], id) >= 0) {
                this.selectWord(i, true);
                return;
            }
        }
    },

    _onKeyUp: function(e, id) {
        var input = $get(id);
        if (!input.value || this._currentWord < 0) return;
        input.className = this._initialAnswerCss || input.className;
        var word = this._words[this._currentWord], at = Array.indexOf(word, id);
        if (at >= 0 && at + 1 < word.length && $get(word[at + 1])) $get(word[at + 1]).focus();
    },

    // Highlights the word's cells and focuses its first letter; the word list follows.
    selectWord: function(index, keepFocus) {
        var cells = this._gridCellIDArray ? this._gridCellIDArray.split(',') : [];
        for (var i = 0; i < cells.length; i++) {
            var cell = $get(cells[i]);
            if (cell) Sys.UI.DomElement.removeCssClass(cell, this._gridCellHighlightCss);
        }
        this._currentWord = index;
        var word = this._words[index] || [];
        for (var j = 0; j < word.length; j++) {
            if ($get(word[j])) Sys.UI.DomElement.addCssClass($get(word[j]), this._gridCellHighlightCss);
        }
        if (!keepFocus && word.length && $get(word[0])) $get(word[0]).focus();
        var lists = this._wordListIDArray ? this._wordListIDArray.split(',') : [];
        for (var k = 0; k < lists.length; k++) {
            var list = $find(lists[k]);
            if (list && list.showSelected) list.showSelected(index);
        }
    },

    get_currentWord: function() {
        return this._currentWord;
    },

    playSound: function(index) {
        var urls = this._audioUrlArray ? this._audioUrlArray.split(',') : [];
        if (urls[index] && typeof(sp_play) == 'function') sp_play(urls[index]);
    },

    getWords: function() {
        var words = [];
        for (var i = 0; i < this._words.length; i++) {
            var letters = [];
            for (var j = 0; j < this._words[i].length; j++) {
                var input = $get(this._words[i][j]);
                letters.push(input ? input.value : '');
            }
            words.push(letters.join(Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.LetterSeparator));
        }
        return words.join(Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.WordSeparator);
    },

    // Marks the words of a correction (only: the index of the word to mark, or all); with fill, writes the answer's
    // letters (a solution).
    showAnswer: function(answer, fill, only) {
        var words = (answer || '').split(Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.WordSeparator);
        for (var i = 0; i < words.length && i < this._words.length; i++) {
            if (only != null && only != i) continue;
            var letters = words[i].split(Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.LetterSeparator);
            for (var j = 0; j < letters.length && j < this._words[i].length; j++) {
                var input = $get(this._words[i][j]);
                if (!input) continue;
                if (fill) {
                    input.value = letters[j];
                    input.className = this._neutralAnswerCss || input.className;
                } else {
                    input.className = letters[j] === String(j) ? this._badAnswerCss : this._goodAnswerCss;
                }
            }
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid, ['crosswordsControlID', 'soundImageID',
    'wordItemArray', 'wordsLength', 'crosswordsItemIDArray', 'gridCellIDArray', 'wordListIDArray', 'gridCellInitCss',
    'gridCellHighlightCss', 'gridCellTextCss', 'gridCellWordCompletedCss', 'softKeyBoardID', 'gridCellHoverCss',
    'soundImageSelectedCss', 'soundImageDisableCss', 'soundImageHighlightCss', 'initialAnswerCss', 'goodAnswerCss',
    'badAnswerCss', 'neutralAnswerCss', 'audioUrlArray', 'displayType']);
Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid.registerClass('Selvivik.TellMeMore.WebControls.Learning.CrosswordsGrid', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
