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
    getEnvironment: Selvivik.Web.WebControls.BehaviorBase.prototype.getEnvironment,
    callback: Selvivik.Web.WebControls.BehaviorBase.prototype.callback,

    // A click on the element of that id (when there is one) calls handler on the control instead of following the link.
    _click: function(id, handler) {
        var element = id ? $get(id) : null;
        if (element) $addHandler(element, 'click', Function.createDelegate(this, function(e) { e.preventDefault(); handler.call(this); }));
    },

    // Raises the control's client event of that name.
    _raise: function(name) {
        var handler = this.get_events().getHandler(name);
        if (handler) handler(this, Sys.EventArgs.Empty);
    },

    // Shows or hides an element of the control.
    setVisible: function(element, visible) {
        if (element) {
            element.style.display = visible ? 'block' : 'none';
        }
    },

    // The control's id is its element's (the server also sends it as a property).
    set_id: function(value) {
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ControlBase, ['processorAssembly', 'processorType']);
Selvivik.Web.WebControls.ControlBase.registerClass('Selvivik.Web.WebControls.ControlBase', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
