// Selvivik.TellMeMore.WebControls.Learning.Writing.TextMediumLabel.TextMediumLabel.js: client control of
// TextMediumLabel, the text a writing activity starts from; not in the first commit, written from the control. The
// activity reads and shows its text through getText/setText.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel.prototype = {
    set_id: function(id) {
    },

    getText: function() {
        var element = this.get_element();
        return element.textContent || element.innerText || '';
    },

    setText: function(html) {
        this.get_element().innerHTML = html;
    }
};

Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel.registerClass('Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
