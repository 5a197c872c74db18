// Selvivik.Web.WebControls.PopupMenu.PopupMenu.js: client control of PopupMenu; not in the first commit, written from
// the control. The server renders an empty hidden div and a hidden anchor (pdfLinkProxyId) and sends the items as JSON
// (jsonItems: PopupMenuItem with Text, Value, CssClass, IconCssClass, HighlightCssClass, IconUrl, IsLink, LinkHref,
// LinkTarget, LinkRelationship, IsSeparator, Visible, IsHide, Disable, UsePostBack, ClientClickedJSFunction,
// IsKeepingMenuOnClick, ElementAttributes, Items). A click on a post-back item posts back to serverId with the path of
// its indexes ("menu|2|0", whose first part PopupMenu.FindItem skips). Pages open a menu through
// $popupMenuManagerInstance().showMenu(id[, x, y]); the menu raises menuHidden when it closes.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.PopupMenu = function(element) {
    Selvivik.Web.WebControls.PopupMenu.initializeBase(this, [element]);
    this._jsonItems = '[]';
    this._items = [];
    this._mouseDownHandler = null;
};

Selvivik.Web.WebControls.PopupMenu.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.PopupMenu.callBaseMethod(this, 'initialize');
        this._items = this._jsonItems ? Sys.Serialization.JavaScriptSerializer.deserialize(this._jsonItems) : [];
        var element = this.get_element();
        element.innerHTML = '';
        element.appendChild(this._buildList(this._items, 'menu'));
        // Positioned in the page's coordinates, outside the layout it is rendered in.
        document.body.appendChild(element);
        element.style.position = 'absolute';
        element.style.zIndex = 1000;
        this._mouseDownHandler = Function.createDelegate(this, this._onDocumentMouseDown);
        $addHandler(document, 'mousedown', this._mouseDownHandler);
        Selvivik.Web.WebControls.PopupMenuManager.instance().register(this);
    },

    dispose: function() {
        if (this._mouseDownHandler) {
            $removeHandler(document, 'mousedown', this._mouseDownHandler);
            this._mouseDownHandler = null;
        }
        Selvivik.Web.WebControls.PopupMenu.callBaseMethod(this, 'dispose');
    },

    _buildList: function(items, path) {
        var list = document.createElement('ul');
        for (var i = 0; i < items.length; i++) {
            var item = items[i];
            if (item.IsHide) {
                continue;
            }
            var li = document.createElement('li');
            if (item.IsSeparator) {
                li.className = 'separator';
                list.appendChild(li);
                continue;
            }
            li.className = item.CssClass || '';
            var link = document.createElement('a');
            link.href = 'javascript:void(0);';
            if (item.IconCssClass || item.IconUrl) {
                var icon = document.createElement('span');
                icon.className = item.IconCssClass || '';
                if (item.IconUrl) {
                    icon.style.backgroundImage = 'url(' + item.IconUrl + ')';
                }
                link.appendChild(icon);
            }
            var text = document.createElement('span');
            text.innerHTML = item.Text || '';
            link.appendChild(text);
            var attributes = item.ElementAttributes || [];
            for (var j = 0; j < attributes.length; j++) {
                link.setAttribute(attributes[j].Key, attributes[j].Value);
            }
            if (item.Disable) {
                link.className = 'disabled';
            }
            li.appendChild(link);
            var itemPath = path + '|' + i;
            if (item.Items && item.Items.length > 0) {
                var sub = this._buildList(item.Items, itemPath);
                sub.style.display = 'none';
                li.appendChild(sub);
                $addHandler(li, 'mouseover', Function.createCallback(function(e, s) { s.style.display = 'block'; }, sub));
                $addHandler(li, 'mouseout', Function.createCallback(function(e, s) { s.style.display = 'none'; }, sub));
            }
            if (item.HighlightCssClass) {
                $addHandler(li, 'mouseover', Function.createCallback(function(e, c) { Sys.UI.DomElement.addCssClass(c.li, c.css); }, { li: li, css: item.HighlightCssClass }));
                $addHandler(li, 'mouseout', Function.createCallback(function(e, c) { Sys.UI.DomElement.removeCssClass(c.li, c.css); }, { li: li, css: item.HighlightCssClass }));
            }
            $addHandler(link, 'click', Function.createCallback(Function.createDelegate(this, this._onItemClick), { item: item, path: itemPath }));
            list.appendChild(li);
        }
        return list;
    },

    _onItemClick: function(e, context) {
        e.preventDefault();
        var item = context.item;
        if (item.Disable || (item.Items && item.Items.length > 0)) {
            return;
        }
        if (!item.IsKeepingMenuOnClick) {
            this.hide();
        }
        if (item.ClientClickedJSFunction) {
            eval(item.ClientClickedJSFunction);
        }
        if (item.IsLink && item.LinkHref) {
            // The hidden anchor opens the link the way the page's own links do (target, rel).
            var proxy = document.getElementById(this._pdfLinkProxyId);
            if (proxy) {
                proxy.href = item.LinkHref;
                proxy.target = item.LinkTarget || '_self';
                if (item.LinkRelationship) {
                    proxy.rel = item.LinkRelationship;
                }
                proxy.click();
            } else {
                window.open(item.LinkHref, item.LinkTarget || '_self');
            }
        } else if (item.UsePostBack) {
            __doPostBack(this._serverId, context.path);
        }
    },

    _onDocumentMouseDown: function(e) {
        if (!this.get_visible()) {
            return;
        }
        for (var target = e.target; target; target = target.parentNode) {
            if (target === this.get_element()) {
                return;
            }
        }
        this.hide();
    },

    get_visible: function() {
        return this.get_element().style.display != 'none';
    },

    // Shows the menu at the absolute position it was given, beside its aim element (relativeAimId, by
    // relativeBerthPosition: LeftBottom, RightTop, LeftTop, RightBottom, Left, Below, AboveRightAlign, Bottom), at the
    // mouse, or at x, y.
    show: function(x, y, e) {
        var element = this.get_element();
        element.style.display = 'block';
        if (this._isKeepingRawPosition) {
            return;
        }
        var left = x || 0, top = y || 0;
        var aim = this._relativeAimId ? document.getElementById(this._relativeAimId) : null;
        if (this._isAbsolutePosition && this._absolutePositionX >= 0) {
            left = this._absolutePositionX;
            top = this._absolutePositionY;
        } else if (this._anchorByMouse && e) {
            left = e.clientX + document.documentElement.scrollLeft;
            top = e.clientY + document.documentElement.scrollTop;
        } else if (aim) {
            var b = Sys.UI.DomElement.getBounds(aim);
            var m = Sys.UI.DomElement.getBounds(element);
            switch (this._relativeBerthPosition) {
                case 1: left = b.x + b.width; top = b.y; break;
                case 2: left = b.x; top = b.y - m.height; break;
                case 3: left = b.x + b.width; top = b.y + b.height; break;
                case 4: left = b.x - m.width; top = b.y; break;
                case 6: left = b.x + b.width - m.width; top = b.y - m.height; break;
                default: left = b.x; top = b.y + b.height; break;
            }
            if (this._isSettingMinWidthReferAim) {
                element.style.minWidth = b.width + 'px';
            }
        }
        element.style.left = left + 'px';
        element.style.top = top + 'px';
    },

    hide: function() {
        if (!this.get_visible()) {
            return;
        }
        this.get_element().style.display = 'none';
        var handler = this.get_events().getHandler('menuHidden');
        if (handler) {
            handler(this, Sys.EventArgs.Empty);
        }
    },

    add_menuHidden: function(handler) {
        this.get_events().addHandler('menuHidden', handler);
    },

    remove_menuHidden: function(handler) {
        this.get_events().removeHandler('menuHidden', handler);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.PopupMenu, ['jsonItems', 'serverId', 'pdfLinkProxyId',
    'isAbsolutePosition', 'absolutePositionX', 'absolutePositionY', 'anchorByMouse', 'relativeBerthPosition',
    'relativeAimId', 'isSettingMinWidthReferAim', 'cssClass', 'isKeepingRawPosition']);
Selvivik.Web.WebControls.PopupMenu.registerClass('Selvivik.Web.WebControls.PopupMenu', Selvivik.Web.WebControls.ControlBase);

// The page's menus: one menu shows at a time.
Selvivik.Web.WebControls.PopupMenuManager = function() {
    this._menus = {};
};

Selvivik.Web.WebControls.PopupMenuManager.prototype = {
    register: function(menu) {
        this._menus[menu.get_id()] = menu;
    },

    showMenu: function(id, x, y) {
        var menu = $find(id);
        if (!menu) {
            return;
        }
        for (var other in this._menus) {
            if (other != id && this._menus[other].get_visible()) {
                this._menus[other].hide();
            }
        }
        menu.show(x, y, window.event);
    },

    hideMenu: function(id) {
        var menu = $find(id);
        if (menu) {
            menu.hide();
        }
    }
};

Selvivik.Web.WebControls.PopupMenuManager.registerClass('Selvivik.Web.WebControls.PopupMenuManager');

Selvivik.Web.WebControls.PopupMenuManager.instance = function() {
    if (!Selvivik.Web.WebControls.PopupMenuManager._instance) {
        Selvivik.Web.WebControls.PopupMenuManager._instance = new Selvivik.Web.WebControls.PopupMenuManager();
    }
    return Selvivik.Web.WebControls.PopupMenuManager._instance;
};

var $popupMenuManagerInstance = Selvivik.Web.WebControls.PopupMenuManager.instance;

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
