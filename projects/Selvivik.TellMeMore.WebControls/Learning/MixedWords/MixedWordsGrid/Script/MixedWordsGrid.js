// Selvivik.TellMeMore.WebControls.Learning.MixedWords.MixedWordsGrid.Script.MixedWordsGrid.js: client control of
// MixedWordsGrid, registered as Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid; not in the first commit,
// written from the control. It fills its table (mixedWordsGridTableClientId) with the letters of gridLettersJson (rows of
// letters). The pupil selects a line of letters by pressing the mouse on its first letter and releasing it on its last
// (or by clicking both): the letters of a straight line between them are read, and the word of wordsJson (Line, Column:
// its first letter; AudioDiffusionWord: its text) that they spell, forwards or backwards from that first letter, is
// named; the selection is raised as "selected" with { cells, text, index } (index -1 when it spells no word).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid.initializeBase(this, [element]);
    this._start = null;
    this._enabled = true;
};

Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid.callBaseMethod(this, 'initialize');
        this._letters = Sys.Serialization.JavaScriptSerializer.deserialize(this._gridLettersJson || '[]');
        this._words = Sys.Serialization.JavaScriptSerializer.deserialize(this._wordsJson || '[]');
        var table = $get(this._mixedWordsGridTableClientId);
        for (var line = 0; line < this._letters.length; line++) {
            var row = table.insertRow(-1);
            for (var column = 0; column < this._letters[line].length; column++) {
                var cell = row.insertCell(-1);
                cell.id = this._mixedWordsGridTableClientId + '_' + line + '_' + column;
                cell.innerHTML = this._letters[line][column];
                cell.style.cursor = 'pointer';
                $addHandler(cell, 'mousedown', Function.createCallback(Function.createDelegate(this, this._onDown), [line, column]));
                $addHandler(cell, 'mouseup', Function.createCallback(Function.createDelegate(this, this._onUp), [line, column]));
            }
        }
    },

    getCell: function(line, column) {
        return $get(this._mixedWordsGridTableClientId + '_' + line + '_' + column);
    },

    getWordCount: function() {
        return this._words.length;
    },

    setEnabled: function(enabled) {
        this._enabled = enabled;
    },

    _onDown: function(e, at) {
        e.preventDefault();
        if (!this._enabled) return;
        if (!this._start) {
            this._start = at;
            this.markCells([at], 'selected');
        }
    },

    _onUp: function(e, at) {
        var start = this._start;
        if (!this._enabled || !start || (start[0] == at[0] && start[1] == at[1])) return;
        this._start = null;
        var cells = this._line(start, at), text = '';
        this.markCells([start], null);
        if (!cells) return;
        for (var i = 0; i < cells.length; i++) text += this._letters[cells[i][0]][cells[i][1]];
        var handler = this.get_events().getHandler('selected');
        if (handler) handler(this, { cells: cells, text: text, index: this.findWord(cells, text) });
    },

    // The cells of the straight line (across, down or diagonal) from one cell to another; null when there is none.
    _line: function(from, to) {
        var dl = to[0] - from[0], dc = to[1] - from[1], steps = Math.max(Math.abs(dl), Math.abs(dc));
        if (dl != 0 && dc != 0 && Math.abs(dl) != Math.abs(dc)) return null;
        var cells = [];
        for (var k = 0; k <= steps; k++) cells.push([from[0] + k * (dl / steps), from[1] + k * (dc / steps)]);
        return cells;
    },

    // The index of the word that the cells spell from its first letter, forwards or backwards; -1 for none.
    findWord: function(cells, text) {
        var reversed = text.split('').reverse().join(''), first = cells[0], last = cells[cells.length - 1];
        for (var i = 0; i < this._words.length; i++) {
            var word = this._words[i];
            if (word.Length != cells.length) continue;
            if ((text == word.AudioDiffusionWord && first[0] == word.Line && first[1] == word.Column)
                || (reversed == word.AudioDiffusionWord && last[0] == word.Line && last[1] == word.Column)) return word.Index;
        }
        return -1;
    },

    // The cells of a word: the line of its length, from its first letter, that spells it.
    getWordCells: function(index) {
        var word = this._words[index];
        for (var dl = -1; dl <= 1; dl++) {
            for (var dc = -1; dc <= 1; dc++) {
                if (!dl && !dc) continue;
                var end = [word.Line + dl * (word.Length - 1), word.Column + dc * (word.Length - 1)];
                if (!this._letters[end[0]] || typeof(this._letters[end[0]][end[1]]) == 'undefined') continue;
                var cells = this._line([word.Line, word.Column], end), text = '';
                for (var k = 0; k < cells.length; k++) text += this._letters[cells[k][0]][cells[k][1]];
                if (text == word.AudioDiffusionWord) return cells;
            }
        }
        return [];
    },

    // Marks cells: 'found', 'bad', 'solution', 'selected', or null to clear them.
    markCells: function(cells, css) {
        var colours = { found: '#9c6', bad: '#f99', solution: '#fc6', selected: '#ccc' };
        for (var i = 0; i < cells.length; i++) {
            var cell = this.getCell(cells[i][0], cells[i][1]);
            if (!cell || (cell.className == 'found' && css != 'found')) continue;
            cell.className = css || '';
            cell.style.backgroundColor = css ? colours[css] : '';
        }
    },

    add_selected: function(handler) {
        this.get_events().addHandler('selected', handler);
    },

    remove_selected: function(handler) {
        this.get_events().removeHandler('selected', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid, ['subActivityClientId',
    'mixedWordsGridTableClientId', 'gridLettersJson', 'wordsJson']);
Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid.registerClass('Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
