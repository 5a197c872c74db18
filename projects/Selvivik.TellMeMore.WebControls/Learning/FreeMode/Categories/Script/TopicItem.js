// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicItem.js: client control of TopicItem; not in
// the first commit, written from the control. A click on the item's title selects its topic (topicItemId) in its
// CategoriesTopicsPanel (categoriesTopicsPanelId).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.TopicItem = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.TopicItem.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.TopicItem.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.TopicItem.callBaseMethod(this, 'initialize');
        var link = this.get_element().getElementsByTagName('a')[0];
        if (link) {
            $addHandler(link, 'click', Function.createDelegate(this, this._onClick));
        }
    },

    _onClick: function(e) {
        e.preventDefault();
        var panel = $find(this._categoriesTopicsPanelId);
        if (panel) {
            panel.selectTopic(this._topicItemId);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.TopicItem, ['workshopTitle', 'categoriesTopicsPanelId', 'topicItemId']);
Selvivik.TellMeMore.WebControls.Learning.TopicItem.registerClass('Selvivik.TellMeMore.WebControls.Learning.TopicItem', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
