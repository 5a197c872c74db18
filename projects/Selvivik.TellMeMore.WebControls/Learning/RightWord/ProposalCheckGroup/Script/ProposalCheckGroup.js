// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.Script.ProposalCheckGroup.js: client control of
// ProposalCheckGroup, registered as Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup; not in the
// first commit, written from the control. A ProposalRadioGroup (whose script the control requires) of which
// the user chooses several (each click selects or unselects one), and raises onSelectedItem (args: the
// proposal) at each choice.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.prototype = {
    selectItem: function(item) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) {
            if (items[i] === item) items[i].select(!item.get_isSelected());
        }
        var handler = this.get_events().getHandler('onSelectedItem');
        if (handler) handler(this, item);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup, ['containterID', 'allItemIds']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup', Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
