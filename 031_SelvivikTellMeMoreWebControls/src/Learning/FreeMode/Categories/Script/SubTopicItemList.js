// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItemList.js: client control of
// SubtopicItemList; not in the first commit, written from the control. It shows or hides the list of sub-topic items
// (subtopicItemIdArray) under its topic, and marks the one clicked.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.callBaseMethod(this, 'initialize');
        var ids = this._subtopicItemIdArray ? this._subtopicItemIdArray.split(',') : [];
        for (var i = 0; i < ids.length; i++) {
            var item = document.getElementById(ids[i]);
            if (item) {
                $addHandler(item, 'click', Function.createCallback(Function.createDelegate(this, this._onItemClick), ids[i]));
            }
        }
    },

    _onItemClick: function(e, id) {
        var ids = this._subtopicItemIdArray.split(',');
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

    show: function(visible) {
        this.setVisible(this.get_element(), visible);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList, ['subtopicItemIdArray']);
Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.registerClass('Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
