// Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationItem.Script.WordAssociationItemBehavior.js:
// client behaviour of WordAssociationItem (a word of the destination column, dragged beside a source word), registered
// as Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior; not in the first commit, written from the
// control and its template (a div whose class tells the item's state, holding the word's span). destinationIndex is
// the index of its word in the column as shown.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior.initializeBase(this, [element]);
};

// The classes of the item and of its word's span in each state, as the control gives them (WordAssociationItem.OnPreRender).
Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior.States = {
    initial: ['initial', 'answerAreaShadow'], solution: ['dirty', 'answerDrop'], bad: ['bad', 'answerAreaShadow'],
    good: ['good', 'answerDrag'], finished: ['finished', 'answerDrag']
};

Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior.prototype = {
    // 'initial', 'good', 'bad', 'solution' or 'finished'.
    setState: function(state) {
        var classes = Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior.States[state];
        var element = this.get_element(), spans = element.getElementsByTagName('span');
        this._state = state;
        element.className = classes[0];
        if (spans.length) spans[0].className = classes[1];
    },

    get_state: function() {
        return this._state || 'initial';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior, ['destinationIndex']);
Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior', Selvivik.Web.WebControls.DragAndDropItemBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
