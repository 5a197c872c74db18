// Selvivik.Web.WebControls.Common.Script.ControlBase.js: the client base of every script control
// (AjaxScriptControlBase), registered as Selvivik.Web.WebControls.ControlBase; not in the first commit, written from its
// server control. Like BehaviorBase (loaded before it) it holds the control's callback processor and posts callbacks.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ControlBase = function(element) {
    Selvivik.Web.WebControls.ControlBase.initializeBase(this, [element]);
    this._processorAssembly = null;
    this._processorType = null;
};

Selvivik.Web.WebControls.ControlBase.prototype = {
    getEnvironment: function() {
        return '';
    },

    callback: function(eventName, eventArguments, onSuccess, onError) {
        Selvivik.Web.WebControls.sendCallback(this._processorAssembly, this._processorType, this.getEnvironment(),
            eventName, eventArguments,
            onSuccess ? Function.createDelegate(this, onSuccess) : null,
            onError ? Function.createDelegate(this, onError) : null);
    },

    // Shows or hides an element of the control.
    setVisible: function(element, visible) {
        if (element) {
            element.style.display = visible ? 'block' : 'none';
        }
    },

    // Helpers of the controls that hold items (getItems(): the right word's and the questions' proposal groups): the
    // item of an index, all enabled or not, and the listeners of the item chosen (onSelectedItem).
    getItemByIndex: function(index) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) {
            if (String(items[i].get_index()) == String(index)) return items[i];
        }
        return null;
    },

    setEnable: function(enable) {
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) items[i].setEnable(enable);
    },

    add_onSelectedItem: function(handler) {
        this.get_events().addHandler('onSelectedItem', handler);
    },

    remove_onSelectedItem: function(handler) {
        this.get_events().removeHandler('onSelectedItem', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ControlBase, ['processorAssembly', 'processorType']);
Selvivik.Web.WebControls.ControlBase.registerClass('Selvivik.Web.WebControls.ControlBase', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
