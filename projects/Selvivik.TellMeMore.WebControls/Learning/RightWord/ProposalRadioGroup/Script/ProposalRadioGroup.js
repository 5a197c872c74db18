// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.Script.ProposalRadioGroup.js: client control of
// ProposalRadioGroup, registered as Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup; not in the
// first commit, written from the control. It holds the proposals (allItemIds, a JSON array of their ids), keeps one
// of them selected and raises onSelectedItem (args: the proposal) when the user chooses one.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.initializeBase(this, [element]);
    this._selected = null;
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.prototype = {
    selectItem: function(item) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) items[i].select(items[i] === item);
        this._selected = item;
        var handler = this.get_events().getHandler('onSelectedItem');
        if (handler) handler(this, item);
    },

    getSelectedItem: function() {
        return this._selected;
    },

    // The indexes of the chosen proposals.
    getSelectedIndexes: function() {
        var items = this.getItems(), indexes = [];
        for (var i = 0; i < items.length; i++) {
            if (items[i].get_isSelected()) indexes.push(items[i].get_index());
        }
        return indexes;
    },

    // The items (allItemIds, a JSON array of their ids), the item of an index, all enabled or not, and the listeners
    // of the item chosen (onSelectedItem), of this group and the several-choice and questions' groups derived from it.
    getItems: function() {
        var ids = this._allItemIds;
        if (typeof(ids) == 'string') ids = ids ? Sys.Serialization.JavaScriptSerializer.deserialize(ids) : [];
        var items = [];
        for (var i = 0; ids && i < ids.length; i++) {
            var item = $find(ids[i]);
            if (item) items.push(item);
        }
        return items;
    },

    getItemByIndex: function(index) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) {
            if (String(items[i].get_index()) == String(index)) return items[i];
        }
        return null;
    },

    setEnable: function(enable) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) items[i].setEnable(enable);
    },

    add_onSelectedItem: function(handler) {
        this.get_events().addHandler('onSelectedItem', handler);
    },

    remove_onSelectedItem: function(handler) {
        this.get_events().removeHandler('onSelectedItem', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup, ['containerId', 'allItemIds']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup', Selvivik.Web.WebControls.ControlBase);

// The one-choice group of the questions (ProposalQuestionRadioGroup, registered as Selvivik.TellMeMore.WebControls.Learning
// .RightWord.ProposalQuestionRadioGroup) is this group: it gives the index of the chosen proposal (getSelectedIndexes) as the
// several-choice group (ProposalCheckGroup) gives its indexes. This file is embedded under its resource name
// (…RightWord.ProposalQuestionRadioGroup.Script.ProposalQuestionRadioGroup.js) too.
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup, ['containterID']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup', Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
