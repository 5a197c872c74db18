// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.StateButton.StateButton.js: client control of StateButton, a
// link with states, registered as Selvivik.TellMeMore.WebControls.Learning.StateButton; not in the first commit,
// written from the control and its template. While enabled (enable) a click raises "click" and the button shows
// normalCss, rolloverCss under the mouse, selectedCss once setSelected(true), highlightCss once setHighlight(true);
// disabled it shows disableCss.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.StateButton = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.StateButton.initializeBase(this, [element]);
    this._enable = true;
};

Selvivik.TellMeMore.WebControls.Learning.StateButton.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.StateButton.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        $addHandler(element, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            var handler = this.get_events().getHandler('click');
            if (this._enable && handler) handler(this, Sys.EventArgs.Empty);
        }));
        $addHandler(element, 'mouseover', Function.createDelegate(this, function() { if (this._enable && !this._selected) element.className = this._rolloverCss || ''; }));
        $addHandler(element, 'mouseout', Function.createDelegate(this, this._update));
        this._update();
    },

    _update: function() {
        this.get_element().className = (!this._enable ? this._disableCss : this._selected ? this._selectedCss : this._highlight ? this._highlightCss : this._normalCss) || '';
    },

    setEnabled: function(enable) {
        this._enable = enable;
        this._update();
    },

    setSelected: function(selected) {
        this._selected = selected;
        this._update();
    },

    setHighlight: function(highlight) {
        this._highlight = highlight;
        this._update();
    },

    add_click: function(handler) { this.get_events().addHandler('click', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.StateButton, ['enable', 'normalCss', 'selectedCss',
    'highlightCss', 'rolloverCss', 'disableCss']);
Selvivik.TellMeMore.WebControls.Learning.StateButton.registerClass('Selvivik.TellMeMore.WebControls.Learning.StateButton', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
