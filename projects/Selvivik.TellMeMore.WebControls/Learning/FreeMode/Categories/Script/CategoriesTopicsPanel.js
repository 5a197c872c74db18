// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.CategoriesTopicsPanel.js: client control of
// CategoriesTopicsPanel; not in the first commit, written from the control. It keeps the workshop's selection in its
// three hidden fields (hCurrentCategoryItemId, hCurrentTopicItemId, hCurrentSubtopicItemId) and posts back to the
// panel, whose RaisePostBackEvent reads "item" or "item,subitem" and raises ItemClick; the page reads the hidden
// fields when it rebuilds the categories and topics.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel.prototype = {
    _setField: function(id, value) {
        var field = document.getElementById(id);
        if (field) {
            field.value = value == null ? '' : value;
        }
    },

    // The panel's UniqueID: the name of its hidden field without the field's own id.
    _getUniqueId: function() {
        var field = document.getElementById(this._hCurrentCategoryItemId);
        var name = field ? field.name : '';
        var at = name.lastIndexOf('$');
        return at >= 0 ? name.substr(0, at) : this.get_id().replace(/_/g, '$');
    },

    postBack: function(argument) {
        __doPostBack(this._getUniqueId(), argument || '');
    },

    // Another category: its first topic is taken by the page.
    selectCategory: function(categoryId) {
        this._setField(this._hCurrentCategoryItemId, categoryId);
        this._setField(this._hCurrentTopicItemId, '');
        this._setField(this._hCurrentSubtopicItemId, '');
        this.postBack('');
    },

    selectTopic: function(topicId) {
        this._setField(this._hCurrentTopicItemId, topicId);
        this._setField(this._hCurrentSubtopicItemId, '');
        this.postBack(topicId);
    },

    selectSubtopic: function(topicId, subtopicId) {
        this._setField(this._hCurrentTopicItemId, topicId);
        this._setField(this._hCurrentSubtopicItemId, subtopicId);
        this.postBack(topicId + ',' + subtopicId);
    },

    // A category and its sub-category chosen in the grammar menu (WorkshopGrammarUserControl): the sub-category is the
    // topic; the argument carries both joined by '$', which the page's ItemClick does not take for a topic item.
    GetTopicList: function(categoryId, subcategoryId) {
        this._setField(this._hCurrentCategoryItemId, categoryId);
        this._setField(this._hCurrentTopicItemId, subcategoryId);
        this._setField(this._hCurrentSubtopicItemId, '');
        this.postBack(categoryId + '$' + subcategoryId);
    },

    // The did-you-know item shows the activities of its family.
    selectDidYouKnow: function(itemId) {
        this.selectTopic(itemId);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel, ['workshopTitle',
    'didYouKnowControlId', 'topicsPanelIdArray', 'categoriesControlId', 'hCurrentCategoryItemId', 'hCurrentTopicItemId',
    'hCurrentSubtopicItemId']);
Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel.registerClass('Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
