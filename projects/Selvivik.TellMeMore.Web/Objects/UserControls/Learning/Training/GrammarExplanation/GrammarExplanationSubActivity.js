// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarExplanation.GrammarExplanationSubActivity.js:
// client control of GrammarExplanationSubActivityControl, registered as Selvivik.Web.WebControls.GrammarExplanationSubActivity;
// not in the first commit, written from the control and GrammarExplanationSubActivityProcessor. The grammar points of
// the chosen level and category (the menus' items call MenuItemClick(text, value, type): type menuCategoryTypeValue or
// menuLevelTypeValue) are asked from the processor (grammarPointListsEevntName, or the key-grammar and free-mode ones:
// level, section, category) and shown in the interface and course languages (GrammarPointList,
// GrammarPointListT; GrammarPointNumber in pointNumberId) with the first point's explanation (GrammarPointPart,
// GrammarPointPartT). A point clicked in the list (an element with its id) is asked (grammarPointPartsEevntName: the
// point's id, its index), which the processor tracks as consulted, and its explanation is shown. The category and
// level buttons' links (the control's markup) call _onCategroyClick and _onLevelClick, which open their menus; the
// grammar points are asked in every section (GrammarSection.All), the page having no section filter.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.GrammarExplanationSubActivity = function(element) {
    Selvivik.Web.WebControls.GrammarExplanationSubActivity.initializeBase(this, [element]);
    this._level = 0;
    this._category = '';
};

Selvivik.Web.WebControls.GrammarExplanationSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.GrammarExplanationSubActivity.callBaseMethod(this, 'initialize');
        var self = this, lists = [this._grammarListInfoId, this._grammarListInfoIdT];
        for (var i = 0; i < lists.length; i++) {
            var list = this.$(lists[i]);
            if (list) $addHandler(list, 'click', function(e) { self._onListClick(e); });
        }
        var tabs = [this._grammarGroupId, this._wordsGroupId, this._phoneticGroupId];
        for (var t = 0; t < tabs.length; t++) {
            var tab = this.$(tabs[t]);
            if (tab) $addHandler(tab, 'click', Function.createCallback(function(e, index) { e.preventDefault(); self._showTab(index); }, t));
        }
        this.loadList();
    },

    // the tabs switch here, not by a postback: the one clicked takes currentOption, the others unCurrentOption; the
    // grammar tab shows the grammar filter, the vocabulary tab the words filter, the phonetic tab (no filter of its own)
    // hides the filter area
    _showTab: function(index) {
        var tabs = [this._grammarGroupId, this._wordsGroupId, this._phoneticGroupId], filters = [this._grammarGroupFilter, this._wordsGroupFilter];
        for (var i = 0; i < tabs.length; i++) {
            var tab = this.$(tabs[i]), filter = this.$(filters[i]);
            if (tab) tab.className = i == index ? this._currentOption : this._unCurrentOption;
            if (filter) filter.style.display = i == index ? '' : 'none';
        }
        var area = this.$(this._filterAreaId);
        if (area) area.style.display = index == 2 ? 'none' : '';
    },

    _onCategroyClick: function() {
        if (this._categoryMenuClientId) Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(this._categoryMenuClientId);
    },

    // the toolbar's text translation item (the activity control names it): the course language's points
    // (courseGrammarClientId, hidden at first) and the interface language's take each other's place
    _doTranslation: function() {
        var inter = this.$(this._interGrammarClientId), course = this.$(this._courseGrammarClientId);
        if (!inter || !course) return;
        var showCourse = course.style.display == 'none';
        course.style.display = showCourse ? '' : 'none';
        inter.style.display = showCourse ? 'none' : '';
    },

    _onLevelClick: function() {
        if (this._levelMenuClientId) Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(this._levelMenuClientId);
    },

    // accessMode is the navigation mode (NavigationMode: Free = 1); the key grammar explanations (their tab area
    // hidden; started from a workshop too, where the activity id's type, characters 8 to 11, is KeyGrammarExplanations
    // = 32) list the points of their activity.
    _listEventName: function() {
        var tabs = this.$(this._tabAreaId);
        if (this._activityId && parseInt(this._activityId.substr(8, 4), 10) == 32 && this._keyGrammarPointListsEevntName) return this._keyGrammarPointListsEevntName;
        if (this._accessMode == 1 && this._freeModeGrammarPointListsEevntName) return this._freeModeGrammarPointListsEevntName;
        if (tabs && tabs.style.display == 'none' && this._keyGrammarPointListsEevntName) return this._keyGrammarPointListsEevntName;
        return this._grammarPointListsEevntName;
    },

    loadList: function() {
        this.callback(this._listEventName(), [this._level, 12, this._category], function(result) {
            if (!result) return;
            this._set(this._grammarListInfoId, result.GrammarPointList);
            this._set(this._grammarListInfoIdT, result.GrammarPointListT);
            this._set(this._grammarPartInfoId, result.GrammarPointPart);
            this._set(this._grammarPartInfoIdT, result.GrammarPointPartT);
            this._set(this._pointNumberId, result.GrammarPointNumber);
        });
    },

    _set: function(id, html) {
        var element = this.$(id);
        if (element && html != null) element.innerHTML = html;
    },

    // the choice is written in the button's link, which stays
    _setChoice: function(id, text) {
        var element = this.$(id);
        if (element) (element.getElementsByTagName('a')[0] || element).innerHTML = '<span>' + text + '</span>';
    },

    _onListClick: function(e) {
        var target = e.target;
        while (target && !target.id) target = target.parentNode;
        if (!target || target.id == this._grammarListInfoId || target.id == this._grammarListInfoIdT) return;
        e.preventDefault();
        var items = target.parentNode ? target.parentNode.children : [], index = 0;
        for (var i = 0; i < items.length; i++) if (items[i] == target) index = i;
        this.showPoint(target.id, index);
    },

    showPoint: function(pointId, index) {
        this.callback(this._grammarPointPartsEevntName, [pointId, index], function(result) {
            if (!result) return;
            this._set(this._grammarPartInfoId, result.GrammarPointPart);
            this._set(this._grammarPartInfoIdT, result.GrammarPointPartT);
        });
    },

    MenuItemClick: function(text, value, type) {
        if (type == this._menuLevelTypeValue) {
            this._level = value || 0;
            this._setChoice(this._selectLevelId, text);
        } else {
            this._category = value || '';
            this._setChoice(this._selectCategroyId, text);
        }
        this.loadList();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.GrammarExplanationSubActivity, ['tabAreaId', 'grammarGroupId',
    'wordsGroupId', 'phoneticGroupId', 'filterAreaId', 'grammarGroupFilter', 'selectCategroyId', 'selectLevelId',
    'wordsGroupFilter', 'grammarRadioBoxId1', 'grammarRadioBoxId2', 'wordRadioBoxId1', 'wordRadioBoxId2', 'pointNumberId',
    'grammarListInfoId', 'grammarPartInfoId', 'grammarListInfoIdT', 'grammarPartInfoIdT', 'grammarPointListsEevntName',
    'grammarPointPartsEevntName', 'keyGrammarPointListsEevntName', 'freeModeGrammarPointListsEevntName', 'currentOption',
    'unCurrentOption', 'firstgrammarPointCategories', 'selectResultTitleId', 'chooseYourCategory', 'chooseYourLevel',
    'categoryMenuClientId', 'categoryMenuTClientId', 'levelMenuClientId', 'menuCategoryTypeValue', 'menuLevelTypeValue',
    'accessMode', 'interGrammarClientId', 'courseGrammarClientId', 'activityInformationClientId', 'toolbarClientId']);
Selvivik.Web.WebControls.GrammarExplanationSubActivity.registerClass('Selvivik.Web.WebControls.GrammarExplanationSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
