// Selvivik.TellMeMore.WebControls.Learning.Common.TranslationButton.Script.TranslationButton.js: client control of
// TranslationButton; not in the first commit, written from the control. Its translations (JSON: the id of an element
// of the activity → that element's translation) are shown in place of the elements' texts while the button is down,
// and the texts come back when it is clicked again.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.TranslationButton = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.TranslationButton.initializeBase(this, [element]);
    this._shown = false;
    this._originals = {};
};

Selvivik.TellMeMore.WebControls.Learning.TranslationButton.prototype = {
    // The control's ClientID comes as "id" too; a control takes its id from its element.
    set_id: function(id) {
    },

    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.TranslationButton.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            this.toggle();
        }));
    },

    toggle: function() {
        var translations = this._translations ? Sys.Serialization.JavaScriptSerializer.deserialize(this._translations) : {};
        this._shown = !this._shown;
        for (var id in translations) {
            var element = $get(id);
            if (!element) continue;
            if (this._shown) {
                this._originals[id] = element.innerHTML;
                element.innerHTML = translations[id];
            } else if (id in this._originals) {
                element.innerHTML = this._originals[id];
            }
        }
        if (this._shown) {
            Sys.UI.DomElement.addCssClass(this.get_element(), 'selected');
        } else {
            Sys.UI.DomElement.removeCssClass(this.get_element(), 'selected');
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.TranslationButton, ['translations', 'toolbarId']);
Selvivik.TellMeMore.WebControls.Learning.TranslationButton.registerClass('Selvivik.TellMeMore.WebControls.Learning.TranslationButton', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
