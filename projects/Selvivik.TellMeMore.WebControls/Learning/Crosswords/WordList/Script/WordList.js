// Selvivik.TellMeMore.WebControls.Learning.Crosswords.WordList.Script.WordList.js: client control of WordList, the
// clues of a crossword; not in the first commit, written from the control. A clue clicked (wordItemIDArray, in the
// words' order) selects its word in the grid (crosswordsGridID); its sound button (soundImageIDArray) plays the word's
// sound; the selected clue takes wordItemSelectedCss, the others wordItemNormalCss.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordList = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordList.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.WordList.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.WordList.callBaseMethod(this, 'initialize');
        var items = this._items(), sounds = this._soundImageIDArray ? this._soundImageIDArray.split(',') : [];
        for (var i = 0; i < items.length; i++) {
            if ($get(items[i])) $addHandler($get(items[i]), 'click', Function.createCallback(Function.createDelegate(this, this._onItem), i));
            if (sounds[i] && $get(sounds[i])) $addHandler($get(sounds[i]), 'click', Function.createCallback(Function.createDelegate(this, this._onSound), i));
        }
    },

    _items: function() {
        return this._wordItemIDArray ? this._wordItemIDArray.split(',') : [];
    },

    _onItem: function(e, index) {
        var grid = $find(this._crosswordsGridID);
        if (grid) grid.selectWord(index); else this.showSelected(index);
    },

    _onSound: function(e, index) {
        e.stopPropagation();
        var grid = $find(this._crosswordsGridID);
        if (grid) grid.playSound(index);
    },

    showSelected: function(index) {
        var items = this._items();
        for (var i = 0; i < items.length; i++) {
            if ($get(items[i])) $get(items[i]).className = i == index ? this._wordItemSelectedCss : this._wordItemNormalCss;
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordList, ['crosswordsControlID', 'soundImageIDArray',
    'wordItemIDArray', 'wordItemHighlightCss', 'wordItemSelectedCss', 'wordItemNormalCss', 'wordItemHoverCss',
    'wordItemDisableCss', 'crosswordsGridID', 'displayType']);
Selvivik.TellMeMore.WebControls.Learning.WordList.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordList', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
