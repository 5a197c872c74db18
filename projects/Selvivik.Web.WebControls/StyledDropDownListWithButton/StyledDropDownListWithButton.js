// Selvivik.Web.WebControls.StyledDropDownListWithButton.StyledDropDownListWithButton.js: client control of
// StyledDropDownListWithButton; not in the first commit, written from the control. A click on its button
// (buttonClientId) submits the item chosen in its list (dropDownListClientId): it keeps selectedIndex, selectedValue
// and selectedText, raises onClientSelectionSubmitted and, with usePostBack, posts back to the control
// (uniqueIdentity) with "index|value|text" (SelectionEventArgs.Parse).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.StyledDropDownListWithButton = function(element) {
    Selvivik.Web.WebControls.StyledDropDownListWithButton.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.StyledDropDownListWithButton.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.StyledDropDownListWithButton.callBaseMethod(this, 'initialize');
        var button = $get(this._buttonClientId);
        if (button) {
            $addHandler(button, 'click', Function.createDelegate(this, this._onSubmit));
        }
    },

    dispose: function() {
        var button = $get(this._buttonClientId);
        if (button) {
            $clearHandlers(button);
        }
        Selvivik.Web.WebControls.StyledDropDownListWithButton.callBaseMethod(this, 'dispose');
    },

    _onSubmit: function(e) {
        e.preventDefault();
        var list = $find(this._dropDownListClientId);
        var item = list ? list.get_selectedItem() : null;
        if (item) {
            this._selectedIndex = list.get_selectedIndex();
            this._selectedValue = item.Value;
            this._selectedText = item.Text;
        }
        var handler = this.get_events().getHandler('onClientSelectionSubmitted');
        if (handler) {
            handler(this, Sys.EventArgs.Empty);
        }
        if (this._usePostBack) {
            __doPostBack(this._uniqueIdentity, this._selectedIndex + '|' + this._selectedValue + '|' + this._selectedText);
        }
    },

    add_onClientSelectionSubmitted: function(handler) { this.get_events().addHandler('onClientSelectionSubmitted', handler); },
    remove_onClientSelectionSubmitted: function(handler) { this.get_events().removeHandler('onClientSelectionSubmitted', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.StyledDropDownListWithButton, ['uniqueIdentity',
    'dropDownListClientId', 'buttonClientId', 'usePostBack', 'selectedIndex', 'selectedValue', 'selectedText']);
Selvivik.Web.WebControls.StyledDropDownListWithButton.registerClass('Selvivik.Web.WebControls.StyledDropDownListWithButton', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
