// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.GrammarCategoriesControl.js: client control of
// GrammarCategoriesControl; not in the first commit, written from the control. The drop-down (categoryButtonId) opens
// the PopupMenu of categories and sub-categories (dropMenuId); a sub-category's menu item calls the panel's
// GetTopicList and this control's ChangeCategoryAndSubCategoryText (WorkshopGrammarUserControl).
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

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
