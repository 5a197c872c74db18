// Selvivik.TellMeMore.WebControls.Learning.WordOrder.WordOrderItem.Script.WordOrderItemBehavior.js: client control of
// WordOrderItem (a word of a word-order sentence), registered as Selvivik.TellMeMore.WebControls.Learning
// .WordOrderItemBehavior; not in the first commit, written from the control. A DragAndDropItemBehavior that is dragged
// only while allowDrag is set and shows the state of a correction (DragAndDropItemState: 2 good, 3 bad).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior.prototype = {
    setState: function(state) {
        var element = this.get_element();
        Sys.UI.DomElement.removeCssClass(element, 'good');
        Sys.UI.DomElement.removeCssClass(element, 'bad');
        this._itemState = state;
        if (state == 2) Sys.UI.DomElement.addCssClass(element, 'good');
        if (state == 3) Sys.UI.DomElement.addCssClass(element, 'bad');
    },

    // The text of the word (the inner text span of the template).
    setText: function(html) {
        var spans = this.get_element().getElementsByTagName('span');
        if (spans.length) spans[0].innerHTML = html;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior, ['allowDrag']);
Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordOrderItemBehavior', Selvivik.Web.WebControls.DragAndDropItemBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
