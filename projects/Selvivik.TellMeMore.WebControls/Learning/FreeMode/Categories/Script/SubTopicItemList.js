// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.SubTopicItemList.js: client control of
// SubtopicItemList; not in the first commit, written from the control. It shows or hides the list of sub-topic items
// (subtopicItemIdArray) under its topic, and marks the one clicked, as the TopicsPanel it stands in (whose script the
// page has loaded before) marks its topic items.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.prototype = {
    _itemIdArray: function() {
        return this._subtopicItemIdArray;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList, ['subtopicItemIdArray']);
Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList.registerClass('Selvivik.TellMeMore.WebControls.Learning.SubTopicItemList', Selvivik.TellMeMore.WebControls.Learning.TopicsPanel);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
