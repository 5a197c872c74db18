// Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.SearchTextAndLevelList.Script.SearchTextAndLevelList.js:
// client control of SearchTextAndLevelList; not in the first commit, written from the control. The search box
// (searchTextboxId, cleared of its defaultInputValue on focus) and its button (searchButtonId, or Enter) search the
// verbs starting with the text; the level drop-down (dropdownMenuId) opens the levels menu (popupMenuId), and a level
// chosen (its item's Value) lists the level's verbs; both go through the conjugated verbs control that holds this one.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList.callBaseMethod(this, 'initialize');
        var self = this, text = $get(this._searchTextboxId), button = $get(this._searchButtonId), dropDown = $get(this._dropdownMenuId);
        if (text) {
            $addHandler(text, 'focus', function() { if (text.value == self._defaultInputValue) text.value = ''; text.className = self._searchTextSelectedCss || text.className; });
            $addHandler(text, 'keydown', function(e) { if (e.keyCode == 13) { e.preventDefault(); self.search(); } });
        }
        if (button) $addHandler(button, 'click', function(e) { e.preventDefault(); self.search(); });
        if (dropDown) {
            $addHandler(dropDown, 'click', function(e) {
                e.preventDefault();
                Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(self._popupMenuId);
            });
        }
        Sys.Application.add_load(function() {
            var menu = $find(self._popupMenuId);
            if (!menu || self._menuBound) return;
            self._menuBound = true;
            var links = menu.get_element().getElementsByTagName('a'), items = menu._items, n = 0;
            for (var i = 0; i < items.length && n < links.length; i++) {
                if (items[i].IsHide || items[i].IsSeparator) continue;
                $addHandler(links[n++], 'click', Function.createCallback(function(e, item) { self.selectLevel(item.Value, item.Text); }, items[i]));
            }
        });
    },

    _control: function() {
        var components = Sys.Application.getComponents();
        for (var i = 0; i < components.length; i++) {
            if (components[i]._searchTextAndLevelListId == this.get_id()) return components[i];
        }
        return null;
    },

    search: function() {
        var text = $get(this._searchTextboxId), control = this._control();
        if (text && text.value && text.value != this._defaultInputValue && control) control.search(text.value);
    },

    selectLevel: function(level, text) {
        var dropDown = $get(this._dropdownMenuId);
        if (dropDown) (dropDown.getElementsByTagName('span')[0] || dropDown).innerHTML = text;
        var control = this._control();
        if (control) control.levelChanged(level);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList, ['defaultInputValue',
    'searchTextboxId', 'levelListId', 'searchButtonId', 'searchTextNormalCss', 'dropMenuNormalCss', 'dropMenuRolloverCss',
    'dropMenuSelectedCss', 'searchTextSelectedCss', 'popupMenuId', 'dropdownMenuId', 'selectedLevelText', 'defaultLevelText']);
Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList.registerClass('Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
