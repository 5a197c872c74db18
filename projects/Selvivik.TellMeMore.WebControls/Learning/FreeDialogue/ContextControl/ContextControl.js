// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextControl.ContextControl.js: client control of
// ContextControl (the situation of the free dialogue), registered as Selvivik.TellMeMore.WebControls.Learning
// .ContextControl; not in the first commit, written from the control and its template. setContext(html, iconUrl)
// writes the situation (contextTextId) and its icon (iconId); show() and hide() open and close it, and so does its
// close button (closeButtonId), which raises "closed".
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ContextControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ContextControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ContextControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ContextControl.callBaseMethod(this, 'initialize');
        var close = $get(this._closeButtonId);
        if (close) $addHandler(close, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            this.hide();
            var handler = this.get_events().getHandler('closed');
            if (handler) handler(this, Sys.EventArgs.Empty);
        }));
    },

    setContext: function(html, iconUrl) {
        var text = $get(this._contextTextId), icon = $get(this._iconId);
        if (text) text.innerHTML = html || '';
        if (icon && iconUrl) icon.src = iconUrl;
    },

    isShown: function() {
        return this.get_element().style.display != 'none';
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    },

    add_closed: function(handler) { this.get_events().addHandler('closed', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ContextControl, ['closeButtonId', 'contextTextId', 'iconId']);
Selvivik.TellMeMore.WebControls.Learning.ContextControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ContextControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
