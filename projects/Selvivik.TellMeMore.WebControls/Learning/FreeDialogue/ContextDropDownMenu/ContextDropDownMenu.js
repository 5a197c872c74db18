// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextDropDownMenu.ContextDropDownMenu.js: client control of
// ContextDropDownMenu (the button that opens the free dialogue's situation), registered as
// Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu; not in the first commit, written from the control and
// its template. A click on its button (audioImageId) raises "click"; setActive(active) gives the button
// activeButtonCss or inactiveButtonCss (rollOverButtonCss under the mouse), setVisible(visible) shows the menu.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu.initializeBase(this, [element]);
    this._active = false;
};

Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu.callBaseMethod(this, 'initialize');
        var button = $get(this._audioImageId);
        if (!button) return;
        $addHandler(button, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            var handler = this.get_events().getHandler('click');
            if (handler) handler(this, Sys.EventArgs.Empty);
        }));
        $addHandler(button, 'mouseover', Function.createDelegate(this, function() { if (!this._active) button.className = this._rollOverButtonCss; }));
        $addHandler(button, 'mouseout', Function.createDelegate(this, function() { this.setActive(this._active); }));
    },

    getActive: function() {
        return this._active;
    },

    setActive: function(active) {
        this._active = active;
        var button = $get(this._audioImageId);
        if (button) button.className = active ? this._activeButtonCss : this._inactiveButtonCss;
    },

    setVisible: function(visible) {
        this.get_element().style.visibility = visible ? 'visible' : 'hidden';
    },

    add_click: function(handler) { this.get_events().addHandler('click', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu, ['inactiveButtonCss',
    'activeButtonCss', 'rollOverButtonCss', 'audioImageId', 'visible']);
Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu.registerClass('Selvivik.TellMeMore.WebControls.Learning.ContextDropDownMenu', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
