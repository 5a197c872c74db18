// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.TopicsPanel.js: client control of TopicsPanel;
// not in the first commit, written from the control. It holds the ids of its topic items (topicItemIdArray) and of the
// sub-topic lists shown under them (subtopicItemListIdArray), and marks the topic item clicked as the selected one
// while the page loads its activities.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.TopicsPanel = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.TopicsPanel.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.TopicsPanel.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.TopicsPanel.callBaseMethod(this, 'initialize');
        var ids = this._itemIdArray() ? this._itemIdArray().split(',') : [];
        for (var i = 0; i < ids.length; i++) {
            var item = document.getElementById(ids[i]);
            if (item) {
                $addHandler(item, 'click', Function.createCallback(Function.createDelegate(this, this._onItemClick), ids[i]));
            }
        }
    },

    _onItemClick: function(e, id) {
        var ids = this._itemIdArray().split(',');
        for (var i = 0; i < ids.length; i++) {
            var item = document.getElementById(ids[i]);
            if (item) {
                if (ids[i] == id) {
                    Sys.UI.DomElement.addCssClass(item, 'selected');
                } else {
                    Sys.UI.DomElement.removeCssClass(item, 'selected');
                }
            }
        }
    },

    // The ids of the items it marks (a sub-topic list's are its sub-topic items').
    _itemIdArray: function() {
        return this._topicItemIdArray;
    },

    show: function(visible) {
        this.setVisible(this.get_element(), visible);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.TopicsPanel, ['workshopTitle', 'topicItemIdArray', 'subtopicItemListIdArray']);
Selvivik.TellMeMore.WebControls.Learning.TopicsPanel.registerClass('Selvivik.TellMeMore.WebControls.Learning.TopicsPanel', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
