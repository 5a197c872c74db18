// Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksExplanation.GrammarLinksExplanationClientControl.js:
// client control of GrammarLinksExplanationClass, the explanation of a grammar link; not in the first commit, written
// from the control. Its title shows or hides the explanation's text (the element after the first child).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl.prototype = {
    set_id: function(id) {
    },

    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl.callBaseMethod(this, 'initialize');
        var children = this.get_element().children;
        if (children.length > 1) {
            $addHandler(children[0], 'click', Function.createDelegate(this, this.toggle));
        }
    },

    toggle: function() {
        var children = this.get_element().children;
        for (var i = 1; i < children.length; i++) {
            children[i].style.display = children[i].style.display == 'none' ? '' : 'none';
        }
    }
};

Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
