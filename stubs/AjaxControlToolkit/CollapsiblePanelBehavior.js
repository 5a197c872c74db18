// Stand-in client behaviour for AjaxControlToolkit.CollapsiblePanelExtender, written from the
// properties its server callers set. A click on the expand control shows the target panel, a
// click on the collapse control hides it; one control doing both toggles it.
Type.registerNamespace('AjaxControlToolkit');

AjaxControlToolkit.CollapsiblePanelBehavior = function(element) {
    AjaxControlToolkit.CollapsiblePanelBehavior.initializeBase(this, [element]);
    this._collapsed = false;
    this._expandControlID = null;
    this._collapseControlID = null;
    this._textLabelID = null;
    this._collapsedText = '';
    this._expandedText = '';
    this._scrollContents = false;
    this._suppressPostBack = false;
    this._expandDirection = 1;
    this._clickHandlers = [];
};

AjaxControlToolkit.CollapsiblePanelBehavior.prototype = {
    initialize: function() {
        AjaxControlToolkit.CollapsiblePanelBehavior.callBaseMethod(this, 'initialize');
        var expandControl = this._expandControlID ? $get(this._expandControlID) : null;
        var collapseControl = this._collapseControlID ? $get(this._collapseControlID) : null;
        if (expandControl && expandControl === collapseControl) {
            this._attach(expandControl, this.togglePanel);
        } else {
            if (expandControl) {
                this._attach(expandControl, this.expandPanel);
            }
            if (collapseControl) {
                this._attach(collapseControl, this.collapsePanel);
            }
        }
        this._update();
    },

    dispose: function() {
        for (var i = 0; i < this._clickHandlers.length; i++) {
            $removeHandler(this._clickHandlers[i].element, 'click', this._clickHandlers[i].handler);
        }
        this._clickHandlers = [];
        AjaxControlToolkit.CollapsiblePanelBehavior.callBaseMethod(this, 'dispose');
    },

    _attach: function(element, action) {
        var handler = Function.createDelegate(this, function(e) {
            if (this._suppressPostBack) {
                e.preventDefault();
            }
            action.call(this);
        });
        $addHandler(element, 'click', handler);
        this._clickHandlers.push({ element: element, handler: handler });
    },

    _update: function() {
        var element = this.get_element();
        element.style.overflow = this._scrollContents ? 'auto' : 'hidden';
        element.style.display = this._collapsed ? 'none' : '';
        var label = this._textLabelID ? $get(this._textLabelID) : null;
        var text = this._collapsed ? this._collapsedText : this._expandedText;
        if (label && text) {
            label.innerHTML = text;
        }
    },

    expandPanel: function() {
        this.set_collapsed(false);
    },

    collapsePanel: function() {
        this.set_collapsed(true);
    },

    togglePanel: function() {
        this.set_collapsed(!this._collapsed);
    },

    get_collapsed: function() { return this._collapsed; },
    set_collapsed: function(value) {
        if (this._collapsed !== value) {
            this._collapsed = value;
            if (this.get_isInitialized()) {
                this._update();
                this.raisePropertyChanged('collapsed');
            }
        }
    },

    get_expandControlID: function() { return this._expandControlID; },
    set_expandControlID: function(value) { this._expandControlID = value; },
    get_collapseControlID: function() { return this._collapseControlID; },
    set_collapseControlID: function(value) { this._collapseControlID = value; },
    get_textLabelID: function() { return this._textLabelID; },
    set_textLabelID: function(value) { this._textLabelID = value; },
    get_collapsedText: function() { return this._collapsedText; },
    set_collapsedText: function(value) { this._collapsedText = value; },
    get_expandedText: function() { return this._expandedText; },
    set_expandedText: function(value) { this._expandedText = value; },
    get_scrollContents: function() { return this._scrollContents; },
    set_scrollContents: function(value) { this._scrollContents = value; },
    get_suppressPostBack: function() { return this._suppressPostBack; },
    set_suppressPostBack: function(value) { this._suppressPostBack = value; },
    get_expandDirection: function() { return this._expandDirection; },
    set_expandDirection: function(value) { this._expandDirection = value; }
};

AjaxControlToolkit.CollapsiblePanelBehavior.registerClass('AjaxControlToolkit.CollapsiblePanelBehavior', Sys.UI.Behavior);

if (typeof(Sys) !== 'undefined') { Sys.Application.notifyScriptLoaded(); }
