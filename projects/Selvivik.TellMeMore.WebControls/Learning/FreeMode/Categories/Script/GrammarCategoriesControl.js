// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.GrammarCategoriesControl.js: client control of
// GrammarCategoriesControl; not in the first commit, written from the control. The drop-down (categoryButtonId) opens
// the PopupMenu of categories and sub-categories (dropMenuId); a sub-category's menu item calls the panel's
// GetTopicList and this control's ChangeCategoryAndSubCategoryText (WorkshopGrammarUserControl).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

// The drop-down behaviour: the menu opens under the drop-down, whose class follows the mouse and the open menu.
Selvivik.TellMeMore.WebControls.Learning.initDropDown = function(control) {
    var dropDown = document.getElementById(control._dropdownMenuId) || control.get_element();
    $addHandler(dropDown, 'mouseover', function() { if (dropDown.className != control._dropMenuSelectedCss) dropDown.className = control._dropMenuRolloverCss; });
    $addHandler(dropDown, 'mouseout', function() { if (dropDown.className != control._dropMenuSelectedCss) dropDown.className = control._dropMenuNormalCss; });
    $addHandler(dropDown, 'click', function(e) {
        e.preventDefault();
        e.stopPropagation();
        var menu = $find(control._dropMenuId);
        if (!menu) return;
        if (menu.get_visible()) {
            menu.hide();
            dropDown.className = control._dropMenuNormalCss;
        } else {
            Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(control._dropMenuId);
            dropDown.className = control._dropMenuSelectedCss;
        }
    });
};

Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl.callBaseMethod(this, 'initialize');
        this._dropdownMenuId = this._categoryButtonId || this._dropdownMenuId;
        Selvivik.TellMeMore.WebControls.Learning.initDropDown(this);
    },

    // Shows the category and sub-category chosen on the drop-down.
    ChangeCategoryAndSubCategoryText: function(categoryText, subcategoryText) {
        var dropDown = document.getElementById(this._dropdownMenuId) || this.get_element();
        var span = dropDown.getElementsByTagName('span')[0] || dropDown;
        span.innerHTML = '';
        span.appendChild(document.createTextNode(categoryText + ' - ' + subcategoryText));
        dropDown.className = this._dropMenuNormalCss;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl, ['dropdownMenuId',
    'categoriesTopicsPanelId', 'categoryItemId', 'categoryButtonId', 'dropMenuId', 'dropMenuNormalCss', 'dropMenuRolloverCss',
    'dropMenuSelectedCss']);
Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.GrammarCategoriesControl', Selvivik.Web.WebControls.ControlBase);

// The vocabulary workshop's categories (VocabularyCategoriesControl): the drop-down (dropdownMenuId) opens the categories'
// PopupMenu (dropMenuId) the same way; a category chosen in the menu (its item's Value) becomes the current category of
// the CategoriesTopicsPanel, which posts back. This file is embedded under its resource name
// (…FreeMode.Categories.Script.VocabularyCategoriesControl.js) too.
Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl.callBaseMethod(this, 'initialize');
        Selvivik.TellMeMore.WebControls.Learning.initDropDown(this);
        // The menu is created after this control: its items are joined once the page has created its components.
        this._loadHandler = Function.createDelegate(this, this._onLoad);
        Sys.Application.add_load(this._loadHandler);
    },

    _onLoad: function() {
        Sys.Application.remove_load(this._loadHandler);
        var menu = $find(this._dropMenuId);
        if (!menu) {
            return;
        }
        var links = menu.get_element().getElementsByTagName('a');
        var items = menu._items, n = 0;
        for (var i = 0; i < items.length && n < links.length; i++) {
            if (items[i].IsHide) continue;
            if (items[i].IsSeparator) continue;
            $addHandler(links[n++], 'click', Function.createCallback(Function.createDelegate(this, this._onCategory), items[i].Value));
        }
    },

    _onCategory: function(e, categoryId) {
        var panel = $find(this._categoriesTopicsPanelId);
        if (panel) {
            panel.selectCategory(categoryId);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl, ['categoriesTopicsPanelId',
    'categoryItemId', 'dropMenuNormalCss', 'dropMenuRolloverCss', 'dropMenuSelectedCss', 'dropdownMenuId', 'dropMenuId']);
Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.VocabularyCategoriesControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
