// Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksItem.Script.FillInTheBlanksItemBehavior.js:
// client behaviour of FillInTheBlanksItem (a word dragged into a blank), registered as
// Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior; not in the first commit, written from the
// control and its template (a div holding the word's span, whose class tells its state: initial, good, bad, finished).
// destinationIndex is the index of its word.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior.prototype = {
    // The class of the word's text: 'initial', 'good', 'bad' or 'finished'.
    setTextState: function(state) {
        var spans = this.get_element().getElementsByTagName('span');
        if (spans.length) spans[0].className = state;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior, ['destinationIndex',
    'length', 'subActivityClientId']);
Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksItemBehavior', Selvivik.Web.WebControls.DragAndDropItemBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
