// Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.RadioButtonItem.js: client control of
// RadioButtonItem; not in the first commit, written from the control: a click anywhere on the item (its text too)
// checks its radio button; the categories control that lists it reads the click.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, function() { this.set_checked(true); }));
    },

    get_value: function() {
        var radio = this.get_element().getElementsByTagName('input')[0];
        return radio ? radio.value : null;
    },

    set_checked: function(checked) {
        var radio = this.get_element().getElementsByTagName('input')[0];
        if (radio) radio.checked = checked;
    }
};

Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem.registerClass('Selvivik.TellMeMore.WebControls.Learning.RadioButtonItem', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
