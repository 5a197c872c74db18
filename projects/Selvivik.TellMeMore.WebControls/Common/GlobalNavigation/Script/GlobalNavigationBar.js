// Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Script.GlobalNavigationBar.js: client control of
// GlobalNavigationBar (the navigation bar); not in the first commit, written from the control. firstLevelButtons
// holds the buttons as JSON (ClientId, Index, NormalCss, RolloverCss, HighlightCss, HasSecondLevelMenu "True"/"False"),
// secondLevelItems the items of all second-level menus (ClientId, HighlightCss); a menu is the element that holds its
// items, and the menus come in the order of the buttons that have one. A button shows its rollover class and its menu
// under the mouse; the highlighted button (highLightButton, "null" when none) shows the tooltip (tooltipId) when
// showTooltip and its menu when openHighlightMenu; the discovery mode's start and end boxes show when their ids are
// given.
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.GlobalNavigationBar = function(element) {
    Selvivik.TellMeMore.WebControls.GlobalNavigationBar.initializeBase(this, [element]);
    this._buttons = [];
    this._openMenu = null;
    this._hideTimer = null;
};

Selvivik.TellMeMore.WebControls.GlobalNavigationBar.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.GlobalNavigationBar.callBaseMethod(this, 'initialize');
        this._buttons = this._firstLevelButtons ? Sys.Serialization.JavaScriptSerializer.deserialize(this._firstLevelButtons) : [];
        var items = this._secondLevelItems ? Sys.Serialization.JavaScriptSerializer.deserialize(this._secondLevelItems) : [];
        var menus = [];
        for (var i = 0; i < items.length; i++) {
            var item = $get(items[i].ClientId);
            if (!item) {
                continue;
            }
            if (!Array.contains(menus, item.parentNode)) {
                menus.push(item.parentNode);
            }
            if (items[i].HighlightCss) {
                this._hover(item, Function.createCallback(function(e, c) { Sys.UI.DomElement.addCssClass(c.item, c.css); }, { item: item, css: items[i].HighlightCss }),
                    Function.createCallback(function(e, c) { Sys.UI.DomElement.removeCssClass(c.item, c.css); }, { item: item, css: items[i].HighlightCss }));
            }
        }
        for (var i = 0; i < menus.length; i++) {
            menus[i].style.display = 'none';
            this._hover(menus[i], Function.createDelegate(this, this._keepMenu), Function.createDelegate(this, this._hideMenuLater));
        }
        for (var i = 0, m = 0; i < this._buttons.length; i++) {
            var button = this._buttons[i];
            button.element = $get(button.ClientId);
            button.menu = button.HasSecondLevelMenu == 'True' ? menus[m++] : null;
            if (!button.element) {
                continue;
            }
            button.css = button.element.className;
            this._hover(button.element, Function.createCallback(Function.createDelegate(this, this._onButtonOver), button),
                Function.createCallback(Function.createDelegate(this, this._onButtonOut), button));
        }
        var highlighted = this._findButton(this._highLightButton);
        if (highlighted) {
            if (this._showTooltip) {
                this._place($get(this._tooltipId), highlighted.element);
            }
            if (this._openHighlightMenu) {
                this._showMenu(highlighted);
            }
        }
        this.setVisible($get(this._startMessageBoxId), true);
        this.setVisible($get(this._endMessageBoxId), true);
    },

    dispose: function() {
        $clearHandlers(this.get_element());
        Selvivik.TellMeMore.WebControls.GlobalNavigationBar.callBaseMethod(this, 'dispose');
    },

    _hover: function(element, over, out) {
        $addHandler(element, 'mouseover', over);
        $addHandler(element, 'mouseout', out);
    },

    _findButton: function(clientId) {
        for (var i = 0; i < this._buttons.length; i++) {
            if (this._buttons[i].ClientId == clientId && this._buttons[i].element) {
                return this._buttons[i];
            }
        }
        return null;
    },

    _onButtonOver: function(e, button) {
        if (button.ClientId != this._selectedButton && button.RolloverCss) {
            button.element.className = button.RolloverCss;
        }
        this._showMenu(button);
    },

    _onButtonOut: function(e, button) {
        button.element.className = button.css;
        this._hideMenuLater();
    },

    // Shows a button's menu under it, and hides the one that was open.
    _showMenu: function(button) {
        this._keepMenu();
        if (this._openMenu && this._openMenu !== button.menu) {
            this._openMenu.style.display = 'none';
        }
        this._openMenu = button.menu;
        if (button.menu) {
            this._place(button.menu, button.element);
        }
    },

    _place: function(element, below) {
        if (!element) {
            return;
        }
        element.style.display = 'block';
        element.style.position = 'absolute';
        var bounds = Sys.UI.DomElement.getBounds(below);
        var origin = element.offsetParent ? Sys.UI.DomElement.getBounds(element.offsetParent) : { x: 0, y: 0 };
        element.style.left = (bounds.x - origin.x) + 'px';
        element.style.top = (bounds.y + bounds.height - origin.y) + 'px';
    },

    _keepMenu: function() {
        if (this._hideTimer) {
            window.clearTimeout(this._hideTimer);
            this._hideTimer = null;
        }
    },

    _hideMenuLater: function() {
        this._keepMenu();
        this._hideTimer = window.setTimeout(Function.createDelegate(this, function() {
            this._hideTimer = null;
            if (this._openMenu) {
                this._openMenu.style.display = 'none';
                this._openMenu = null;
            }
        }), 300);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.GlobalNavigationBar, ['firstLevelButtons',
    'secondLevelItems', 'selectedButton', 'highLightButton', 'tooltipId', 'showTooltip', 'openHighlightMenu',
    'startMessageBoxId', 'endMessageBoxId']);
Selvivik.TellMeMore.WebControls.GlobalNavigationBar.registerClass('Selvivik.TellMeMore.WebControls.GlobalNavigationBar', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
