// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.DidYouKnowItem.js: client control of
// DidYouKnowItem; not in the first commit, written from the control. A click shows the did-you-know family
// (didYouKnowItemId) through its CategoriesTopicsPanel.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, this._onClick));
    },

    _onClick: function(e) {
        e.preventDefault();
        var panel = $find(this._categoriesTopicsPanelId);
        if (panel && this._didYouKnowItemId) {
            panel.selectDidYouKnow(this._didYouKnowItemId);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem, ['workshopTitle', 'didYouKnowItemId', 'categoriesTopicsPanelId']);
Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem.registerClass('Selvivik.TellMeMore.WebControls.Learning.DidYouKnowItem', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
