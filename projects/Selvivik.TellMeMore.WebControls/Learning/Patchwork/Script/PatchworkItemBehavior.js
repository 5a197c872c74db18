// Selvivik.TellMeMore.WebControls.Learning.Patchwork.Script.PatchworkItemBehavior.js: client behaviour of PatchworkItem,
// registered as Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior; not in the first commit, written from
// the control. An item is a picture, a sentence, or the place under a picture where a sentence is dropped (a copy of
// the sentence, whose own item names it in "srcid"). Its state (PatchworkItemState: 0 initial, 1 good, 2 bad,
// 3 hidden: an empty place, or a sentence that stands in a place) gives its class, as the control writes it.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior.StateCss = ['item normal initialText', 'item goodText', 'item badText', 'item hiddenText'];

Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior.prototype = {
    setState: function(state) {
        this._itemState = state;
        this.get_element().className = Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior.StateCss[state];
    },

    // The index of the sentence or picture (its place among the items of its panel).
    getIndex: function() {
        return parseInt(this.get_element().getAttribute('itemindex'), 10);
    },

    // The sentence shown (the inner part of a sentence or a place).
    getText: function() {
        var parts = this.get_element().getElementsByTagName('div');
        for (var i = 0; i < parts.length; i++) if (parts[i].className == 'middlePartInner') return parts[i].innerHTML;
        return '';
    },

    setText: function(html) {
        var parts = this.get_element().getElementsByTagName('div');
        for (var i = 0; i < parts.length; i++) if (parts[i].className == 'middlePartInner') parts[i].innerHTML = html;
    },

    // The id of the sentence item that a place holds ('' for none).
    getSourceId: function() {
        return this.get_element().getAttribute('srcid') || '';
    },

    setSourceId: function(id) {
        this.get_element().setAttribute('srcid', id);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior, ['allowDrag',
    'subActivityID', 'wordItemDragCss', 'wordItemDropCss', 'wordItemCatchCss']);
Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.PatchworkItemBehavior', Selvivik.Web.WebControls.DragAndDropItemBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
