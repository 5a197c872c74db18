// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.VocabularyCategoriesControl.js: client control
// of VocabularyCategoriesControl; not in the first commit, written from the control. The drop-down (dropdownMenuId)
// opens the categories' PopupMenu (dropMenuId) and takes the rollover and selected classes; a category chosen in the
// menu (its item's Value) becomes the current category of the CategoriesTopicsPanel, which posts back.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

// The drop-down behaviour (also in GrammarCategoriesControl.js, which a page may load alone): the menu opens under the drop-down, whose class follows
// the mouse and the open menu.
if (!Selvivik.TellMeMore.WebControls.Learning.initDropDown) Selvivik.TellMeMore.WebControls.Learning.initDropDown = function(control) {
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
