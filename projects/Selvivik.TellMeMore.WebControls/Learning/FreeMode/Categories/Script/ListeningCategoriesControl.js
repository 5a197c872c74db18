// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.ListeningCategoriesControl.js: client control of
// ListeningCategoriesControl; not in the first commit, written from the control. Its categories are radio buttons
// (RadioButtonItem, ids in categoryItemIdArray, the category id as value): the current one (categoryItemId) is checked,
// and another one checked becomes the current category of the CategoriesTopicsPanel, which posts back.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl.callBaseMethod(this, 'initialize');
        var ids = this._categoryItemIdArray ? this._categoryItemIdArray.split(',') : [];
        for (var i = 0; i < ids.length; i++) {
            var item = document.getElementById(ids[i]);
            var radio = item ? item.getElementsByTagName('input')[0] : null;
            if (!radio) continue;
            radio.name = this.get_id() + '_category';
            radio.checked = radio.value == this._categoryItemId;
            $addHandler(item, 'click', Function.createCallback(Function.createDelegate(this, this._onClick), radio));
        }
    },

    _onClick: function(e, radio) {
        if (radio.value == this._categoryItemId) {
            radio.checked = true;
            return;
        }
        radio.checked = true;
        this._categoryItemId = radio.value;
        var panel = $find(this._categoriesTopicsPanelId);
        if (panel) {
            panel.selectCategory(radio.value);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl, ['categoryItemIdArray', 'categoriesTopicsPanelId', 'categoryItemId']);
Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl', Selvivik.Web.WebControls.ControlBase);

// The speaking workshop's categories (SpeakingCategoriesControl) work the same way. This file is embedded under its
// resource name (…FreeMode.Categories.Script.SpeakingCategoriesControl.js) too.
Selvivik.TellMeMore.WebControls.Learning.SpeakingCategoriesControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SpeakingCategoriesControl.initializeBase(this, [element]);
};
Selvivik.TellMeMore.WebControls.Learning.SpeakingCategoriesControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.SpeakingCategoriesControl', Selvivik.TellMeMore.WebControls.Learning.ListeningCategoriesControl);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
