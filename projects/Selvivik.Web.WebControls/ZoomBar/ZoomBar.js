// Selvivik.Web.WebControls.ZoomBar.ZoomBar.js: client control of ZoomBar; not in the first commit, written from the
// control. Its parts are the zoom-in and zoom-out buttons, the bar and the slipper ("<id>|ZoomIn", "|ZoomOut", "|Bar",
// "|Slipper", classes zoomIn, zoomOut, bar, slipper with the state class normal, over under the mouse). The level
// goes from 0 to maxLevel (4 unless the owner sets it); the buttons or a click on the bar change it, the slipper
// follows it along the bar, and levelChanged is raised.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ZoomBar = function(element) {
    Selvivik.Web.WebControls.ZoomBar.initializeBase(this, [element]);
    this._level = 0;
    this._maxLevel = 4;
};

Selvivik.Web.WebControls.ZoomBar.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ZoomBar.callBaseMethod(this, 'initialize');
        var id = this.get_element().id;
        this._zoomIn = $get(id + '|ZoomIn');
        this._zoomOut = $get(id + '|ZoomOut');
        this._bar = $get(id + '|Bar');
        this._slipper = $get(id + '|Slipper');
        var parts = [this._zoomIn, this._zoomOut, this._slipper];
        for (var i = 0; i < parts.length; i++) {
            $addHandler(parts[i], 'mouseover', Function.createCallback(function(e, part) { part.className = part.className.replace(' normal', ' over'); }, parts[i]));
            $addHandler(parts[i], 'mouseout', Function.createCallback(function(e, part) { part.className = part.className.replace(' over', ' normal'); }, parts[i]));
        }
        $addHandler(this._zoomIn, 'click', Function.createDelegate(this, this.zoomIn));
        $addHandler(this._zoomOut, 'click', Function.createDelegate(this, this.zoomOut));
        $addHandler(this._bar, 'click', Function.createDelegate(this, this._onBarClick));
        this._update();
    },

    dispose: function() {
        $clearHandlers(this._zoomIn);
        $clearHandlers(this._zoomOut);
        $clearHandlers(this._bar);
        $clearHandlers(this._slipper);
        Selvivik.Web.WebControls.ZoomBar.callBaseMethod(this, 'dispose');
    },

    zoomIn: function() {
        this.set_level(this._level + 1);
    },

    zoomOut: function() {
        this.set_level(this._level - 1);
    },

    _onBarClick: function(e) {
        var bounds = Sys.UI.DomElement.getBounds(this._bar);
        var x = e.clientX + document.documentElement.scrollLeft - bounds.x;
        this.set_level(Math.round(x / Math.max(bounds.width, 1) * this._maxLevel));
    },

    // Places the slipper along the bar for the level.
    _update: function() {
        if (this._slipper && this._bar) {
            var bar = Sys.UI.DomElement.getBounds(this._bar);
            var slipper = Sys.UI.DomElement.getBounds(this._slipper);
            this._slipper.style.position = 'absolute';
            Sys.UI.DomElement.setLocation(this._slipper,
                this._bar.offsetLeft + Math.round((bar.width - slipper.width) * this._level / Math.max(this._maxLevel, 1)),
                this._bar.offsetTop);
        }
    },

    get_level: function() {
        return this._level;
    },

    set_level: function(value) {
        value = Math.max(0, Math.min(this._maxLevel, value));
        if (value === this._level) {
            return;
        }
        this._level = value;
        if (this.get_isInitialized()) {
            this._update();
            var handler = this.get_events().getHandler('levelChanged');
            if (handler) {
                handler(this, Sys.EventArgs.Empty);
            }
        }
    },

    get_maxLevel: function() { return this._maxLevel; },
    set_maxLevel: function(value) { this._maxLevel = value; },
    add_levelChanged: function(handler) { this.get_events().addHandler('levelChanged', handler); },
    remove_levelChanged: function(handler) { this.get_events().removeHandler('levelChanged', handler); }
};

Selvivik.Web.WebControls.ZoomBar.registerClass('Selvivik.Web.WebControls.ZoomBar', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
