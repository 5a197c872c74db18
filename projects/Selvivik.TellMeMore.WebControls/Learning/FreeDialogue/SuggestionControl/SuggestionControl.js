// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SuggestionControl.SuggestionControl.js: client control of
// SuggestionControl (answers the pupil may give in a free dialogue), registered as Selvivik.TellMeMore.WebControls
// .Learning.SuggestionControl; not in the first commit, written from the control and its templates.
// setSuggestions(items) lists the answers (SuggestionItem: Text, MediumResouce) in itemContainerId, each written from
// suggestionTemplate (#itemId#, #soundId#, #itemValue#). Its header's fold link (foldId) folds and unfolds the list
// (foldCss / unfoldCss, setUnfolded); a suggestion clicked is chosen: it is marked (soundSelectedCss), its sound is
// played with the free dialogue's player and "selected" is raised with { index, item }.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SuggestionControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SuggestionControl.initializeBase(this, [element]);
    this._items = [];
    this._unfolded = false;
};

Selvivik.TellMeMore.WebControls.Learning.SuggestionControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.SuggestionControl.callBaseMethod(this, 'initialize');
        var fold = $get(this._foldId);
        if (fold) $addHandler(fold, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            this.setUnfolded(!this._unfolded);
        }));
        this.setUnfolded(false);
    },

    _itemId: function(index) {
        return this.get_element().id + '_' + index;
    },

    setSuggestions: function(items) {
        this._items = items || [];
        var container = $get(this._itemContainerId), html = [];
        for (var i = 0; i < this._items.length; i++) {
            html.push(this._suggestionTemplate.split(this._itemIdTemplate).join(this._itemId(i))
                .split(this._soundIdTemplate).join(this._itemId(i) + '_s')
                .split(this._itemValueTemplate).join(this._items[i].Text || ''));
        }
        container.innerHTML = html.join('');
        for (i = 0; i < this._items.length; i++) {
            $addHandler($get(this._itemId(i)), 'click', Function.createDelegate(this, (function(index) {
                return function(e) { e.preventDefault(); this.select(index); };
            })(i)));
        }
    },

    select: function(index) {
        for (var i = 0; i < this._items.length; i++) {
            var sound = $get(this._itemId(i) + '_s');
            if (sound) sound.className = (i == index ? this._soundSelectedCss : this._soundNormalCss) || '';
        }
        this._selectedIndex = index;
        var item = this._items[index];
        if (item && item.MediumResouce && typeof(sp_play_free_dialog) == 'function') sp_play_free_dialog(item.MediumResouce);
        var handler = this.get_events().getHandler('selected');
        if (handler) handler(this, { index: index, item: item });
    },

    setUnfolded: function(unfolded) {
        this._unfolded = unfolded;
        var fold = $get(this._foldId), header = $get(this._headerTextId), container = $get(this._itemContainerId);
        if (fold) fold.className = unfolded ? this._unfoldCss : this._foldCss;
        if (header) header.className = (unfolded ? this._titleUnfoldNormalCss : this._titleFoldNormalCss) || '';
        if (container) container.style.display = unfolded ? 'block' : 'none';
    },

    isUnfolded: function() {
        return this._unfolded;
    },

    setVisible: function(visible) {
        var element = this.get_element();
        element.style.visibility = visible ? 'visible' : 'hidden';
        element.style.display = visible ? 'block' : 'none';
    },

    add_selected: function(handler) { this.get_events().addHandler('selected', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SuggestionControl, ['itemContainerId', 'foldId',
    'headerId', 'headerTextId', 'visible', 'itemIdTemplate', 'soundIdTemplate', 'itemValueTemplate', 'foldCss', 'unfoldCss',
    'soundSelectedCss', 'soundHoverCss', 'soundNormalCss', 'titleFoldSelectedCss', 'titleFoldNormalCss', 'titleFoldHoverCss',
    'titleUnfoldSelectedCss', 'titleUnfoldNormalCss', 'titleUnfoldHoverCss', 'foldSelectedCss', 'unfoldSelectedCss',
    'suggestionTemplate']);
Selvivik.TellMeMore.WebControls.Learning.SuggestionControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.SuggestionControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
