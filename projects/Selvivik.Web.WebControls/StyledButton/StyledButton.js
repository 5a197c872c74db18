// Selvivik.Web.WebControls.StyledButton.StyledButton.js: client control of StyledButton; not in the first commit,
// written from the control. The server renders an empty span; the button (styledButtonCssClass, its text) is built
// in it. A click on an enabled button (isEnabled) raises onClientClick and, with usePostBack, posts back to the
// button (uniqueIdentity), which raises its server Click.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.StyledButton = function(element) {
    Selvivik.Web.WebControls.StyledButton.initializeBase(this, [element]);
    this._link = null;
};

Selvivik.Web.WebControls.StyledButton.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.StyledButton.callBaseMethod(this, 'initialize');
        this._link = document.createElement('a');
        this._link.href = 'javascript:void(0);';
        this._link.appendChild(document.createElement('span'));
        this.get_element().appendChild(this._link);
        $addHandler(this._link, 'click', Function.createDelegate(this, this._onClick));
        this._update();
    },

    dispose: function() {
        if (this._link) {
            $clearHandlers(this._link);
            this._link = null;
        }
        Selvivik.Web.WebControls.StyledButton.callBaseMethod(this, 'dispose');
    },

    _update: function() {
        if (!this._link) {
            return;
        }
        this._link.firstChild.innerHTML = this._text || '';
        this._link.className = (this._styledButtonCssClass || '') + (this._isEnabled ? '' : ' disabled');
    },

    _onClick: function(e) {
        e.preventDefault();
        if (!this._isEnabled) {
            return;
        }
        var handler = this.get_events().getHandler('onClientClick');
        if (handler) {
            handler(this, Sys.EventArgs.Empty);
        }
        if (this._usePostBack) {
            __doPostBack(this._uniqueIdentity, '');
        }
    },

    set_text: function(value) { this._text = value; this._update(); },
    get_text: function() { return this._text; },
    set_isEnabled: function(value) { this._isEnabled = value; this._update(); },
    get_isEnabled: function() { return this._isEnabled; },
    add_onClientClick: function(handler) { this.get_events().addHandler('onClientClick', handler); },
    remove_onClientClick: function(handler) { this.get_events().removeHandler('onClientClick', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.StyledButton, ['uniqueIdentity', 'styledButtonCssClass', 'usePostBack']);
Selvivik.Web.WebControls.StyledButton.registerClass('Selvivik.Web.WebControls.StyledButton', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
