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
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ControlBase, ['processorAssembly', 'processorType']);
Selvivik.Web.WebControls.ControlBase.registerClass('Selvivik.Web.WebControls.ControlBase', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
