// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItem.js: client control of SubtopicItem;
// not in the first commit, written from the control. A click selects the sub-topic (subtopicItemId) of its topic
// (topicItemId) in its CategoriesTopicsPanel.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SubTopicItem = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SubTopicItem.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SubTopicItem.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.SubTopicItem.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, this._onClick));
    },

    _onClick: function(e) {
        e.preventDefault();
        e.stopPropagation();
        var panel = $find(this._categoriesTopicsPanelId);
        if (panel) {
            panel.selectSubtopic(this._topicItemId, this._subtopicItemId);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SubTopicItem, ['categoriesTopicsPanelId', 'subtopicItemId', 'topicItemId']);
Selvivik.TellMeMore.WebControls.Learning.SubTopicItem.registerClass('Selvivik.TellMeMore.WebControls.Learning.SubTopicItem', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
