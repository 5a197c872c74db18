// Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemBehavior.js: client control of
// RadioButtonItem; not in the first commit, written from the control. The item (itemId) holds one radio button of
// its group (groupName); it starts checked as the server says (checked) and tells its container (containerId) its
// index when it is chosen.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.SystemManagement');

Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior.initializeBase(this, [element]);
    this._clickHandler = null;
};

Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior.callBaseMethod(this, 'initialize');
        this.get_input().checked = !!this._checked;
        this._clickHandler = Function.createDelegate(this, this._onClick);
        $addHandler(this.get_element(), 'click', this._clickHandler);
    },

    dispose: function() {
        if (this._clickHandler) {
            $removeHandler(this.get_element(), 'click', this._clickHandler);
            this._clickHandler = null;
        }
        Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior.callBaseMethod(this, 'dispose');
    },

    get_input: function() {
        return this.get_element().getElementsByTagName('input')[0];
    },

    get_value: function() {
        return this.get_input().value;
    },

    _onClick: function() {
        this.get_input().checked = true;
        this._checked = true;
        var container = $find(this._containerId);
        if (container) {
            container.select(this._index);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior, ['itemId', 'index', 'groupName', 'checked', 'containerId']);
Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior.registerClass('Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
