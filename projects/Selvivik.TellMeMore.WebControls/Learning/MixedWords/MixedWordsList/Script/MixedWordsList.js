// Selvivik.TellMeMore.WebControls.Learning.MixedWords.MixedWordsList.Script.MixedWordsList.js: client control of
// MixedWordsList, registered as Selvivik.TellMeMore.WebControls.Learning.MixedWordsList; not in the first commit,
// written from the control. Its items (id + word index, attributes wordIndex, isWordCompleted, audioUrl,
// helpWordCorrect, helpWordWrong) are the words to find; in the audio mode (displayType 1) an item's link plays its
// word (wordPlay) and the word shows only once found (helpWordCorrect) or solved (helpWordWrong).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MixedWordsList = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MixedWordsList.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.MixedWordsList.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MixedWordsList.callBaseMethod(this, 'initialize');
        for (var i = 0; i < this._wordCount; i++) {
            var item = this.getItem(i);
            if (!item) continue;
            $addHandler(item, 'mouseover', Function.createCallback(Function.createDelegate(this, this._hover), [i, true]));
            $addHandler(item, 'mouseout', Function.createCallback(Function.createDelegate(this, this._hover), [i, false]));
        }
    },

    getItem: function(index) {
        return $get(this.get_id() + index);
    },

    isCompleted: function(index) {
        var item = this.getItem(index);
        return item != null && item.getAttribute('isWordCompleted') == '1';
    },

    _hover: function(e, args) {
        var item = this.getItem(args[0]);
        if (item && !this.isCompleted(args[0])) item.className = args[1] ? this._wordItemHoverCss : this._wordItemNormalCss;
    },

    // Plays the word's sound by the page's player.
    wordPlay: function(index) {
        var item = this.getItem(index), url = item ? item.getAttribute('audioUrl') : null;
        if (url && url != ' ' && typeof(sp_play) == 'function') sp_play(url);
    },

    // A word found (found true) or given by the solution: selected, and shown in the audio mode.
    setCompleted: function(index, found) {
        var item = this.getItem(index);
        if (!item || this.isCompleted(index)) return;
        item.setAttribute('isWordCompleted', '1');
        item.className = found ? this._wordItemSelectedCss : this._wordItemHighlightCss;
        var text = item.getElementsByTagName('b')[0];
        if (text && this._displayType == 1) text.innerHTML = item.getAttribute(found ? 'helpWordCorrect' : 'helpWordWrong');
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MixedWordsList, ['wordItemHighlightCss',
    'wordItemSelectedCss', 'wordItemNormalCss', 'wordItemHoverCss', 'displayType', 'wordCount', 'wordGridClientId',
    'subActivityClientId']);
Selvivik.TellMeMore.WebControls.Learning.MixedWordsList.registerClass('Selvivik.TellMeMore.WebControls.Learning.MixedWordsList', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
