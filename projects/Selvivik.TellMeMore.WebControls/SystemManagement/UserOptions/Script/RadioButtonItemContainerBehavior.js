// Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemContainerBehavior.js: client
// control of RadioButtonItemContainer; not in the first commit, written from the control. It keeps the index of the
// chosen item (selectedIndex), raises selectedIndexChanged when the pupil chooses another, and changeLanguage()
// (the interface language's apply button in UserOptions) posts back to the container (switchId) with
// "LANGUAGE_SWITCHER_" and the chosen item's value, which BasePage reads as the new interface culture.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.SystemManagement');

Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior.prototype = {
    select: function(index) {
        if (this._selectedIndex === index) {
            return;
        }
        this._selectedIndex = index;
        var handler = this.get_events().getHandler('selectedIndexChanged');
        if (handler) {
            handler(this, Sys.EventArgs.Empty);
        }
    },

    // The value of the chosen item's radio button.
    get_selectedValue: function() {
        var inputs = this.get_element().getElementsByTagName('input');
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].checked) {
                return inputs[i].value;
            }
        }
        return null;
    },

    changeLanguage: function() {
        var value = this.get_selectedValue();
        if (value) {
            __doPostBack(this._switchId, 'LANGUAGE_SWITCHER_' + value);
        }
    },

    add_selectedIndexChanged: function(handler) {
        this.get_events().addHandler('selectedIndexChanged', handler);
    },

    remove_selectedIndexChanged: function(handler) {
        this.get_events().removeHandler('selectedIndexChanged', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior, ['selectedIndex', 'containerId', 'switchId']);
Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior.registerClass('Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
