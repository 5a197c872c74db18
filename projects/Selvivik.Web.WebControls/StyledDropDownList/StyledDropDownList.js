// Selvivik.Web.WebControls.StyledDropDownList.StyledDropDownList.js: client control of StyledDropDownList; not in the
// first commit, written from the control. The server renders an empty div and sends the items as JSON (items: Text,
// Value); the list shows the chosen text (text) and opens its items in a pop-up (popupMenuCssClass) on a click. The
// box and its text take the state classes the control names (normal, rollover, highlighted when open, selected,
// disabled). Choosing an item raises selectedIndexChanged and, with autoPostBack, posts back to the list (uniqueId)
// with "index|value|text", which the control's RaisePostBackEvent reads.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.StyledDropDownList = function(element) {
    Selvivik.Web.WebControls.StyledDropDownList.initializeBase(this, [element]);
    this._itemList = [];
    this._selectedIndex = -1;
    this._textElement = null;
    this._popup = null;
    this._mouseDownHandler = null;
};

Selvivik.Web.WebControls.StyledDropDownList.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.StyledDropDownList.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        this._itemList = this._items ? Sys.Serialization.JavaScriptSerializer.deserialize(this._items) : [];
        for (var i = 0; i < this._itemList.length; i++) {
            if (this._itemList[i].Text == this._text) {
                this._selectedIndex = i;
            }
        }
        this._textElement = document.createElement('span');
        element.appendChild(this._textElement);
        this._popup = document.createElement('ul');
        this._popup.className = this._popupMenuCssClass || '';
        this._popup.style.display = 'none';
        this._popup.style.position = 'absolute';
        for (var i = 0; i < this._itemList.length; i++) {
            var li = document.createElement('li');
            li.innerHTML = this._itemList[i].Text;
            $addHandler(li, 'click', Function.createCallback(Function.createDelegate(this, this._onItemClick), i));
            this._popup.appendChild(li);
        }
        document.body.appendChild(this._popup);
        $addHandler(element, 'click', Function.createDelegate(this, this._onClick));
        $addHandler(element, 'mouseover', Function.createDelegate(this, function() { this._setState('rollover'); }));
        $addHandler(element, 'mouseout', Function.createDelegate(this, function() { this._setState(this._popup.style.display == 'none' ? 'normal' : 'highlighted'); }));
        this._mouseDownHandler = Function.createDelegate(this, this._onDocumentMouseDown);
        $addHandler(document, 'mousedown', this._mouseDownHandler);
        this._setState('normal');
    },

    dispose: function() {
        if (this._mouseDownHandler) {
            $removeHandler(document, 'mousedown', this._mouseDownHandler);
            this._mouseDownHandler = null;
        }
        $clearHandlers(this.get_element());
        Selvivik.Web.WebControls.StyledDropDownList.callBaseMethod(this, 'dispose');
    },

    // The box's and its text's classes for a state: normal, rollover, highlighted, selected; disabled overrides.
    _setState: function(state) {
        if (!this._isEnabled) {
            state = 'disabled';
        }
        this.get_element().className = this['_' + state + 'StateCssClass'] || '';
        this._textElement.className = this['_' + state + 'StateTextCssClass'] || '';
        this._textElement.innerHTML = this._selectedIndex >= 0 ? this._itemList[this._selectedIndex].Text : (this._text || '');
    },

    _onClick: function() {
        if (!this._isEnabled) {
            return;
        }
        if (this._popup.style.display == 'none') {
            var bounds = Sys.UI.DomElement.getBounds(this.get_element());
            this._popup.style.display = 'block';
            Sys.UI.DomElement.setLocation(this._popup, bounds.x, bounds.y + bounds.height);
            this._setState('highlighted');
        } else {
            this._close();
        }
    },

    _close: function() {
        this._popup.style.display = 'none';
        this._setState(this._selectedIndex >= 0 ? 'selected' : 'normal');
    },

    _onDocumentMouseDown: function(e) {
        for (var target = e.target; target; target = target.parentNode) {
            if (target === this._popup || target === this.get_element()) {
                return;
            }
        }
        if (this._popup.style.display != 'none') {
            this._close();
        }
    },

    _onItemClick: function(e, index) {
        this._selectedIndex = index;
        this._close();
        var handler = this.get_events().getHandler('selectedIndexChanged');
        if (handler) {
            handler(this, Sys.EventArgs.Empty);
        }
        if (this._autoPostBack) {
            var item = this._itemList[index];
            __doPostBack(this._uniqueId, index + '|' + item.Value + '|' + item.Text);
        }
    },

    get_selectedIndex: function() { return this._selectedIndex; },
    get_selectedItem: function() { return this._selectedIndex >= 0 ? this._itemList[this._selectedIndex] : null; },
    add_selectedIndexChanged: function(handler) { this.get_events().addHandler('selectedIndexChanged', handler); },
    remove_selectedIndexChanged: function(handler) { this.get_events().removeHandler('selectedIndexChanged', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.StyledDropDownList, ['normalStateCssClass',
    'highlightedStateCssClass', 'selectedStateCssClass', 'rolloverStateCssClass', 'disabledStateCssClass',
    'normalStateTextCssClass', 'highlightedStateTextCssClass', 'selectedStateTextCssClass', 'rolloverStateTextCssClass',
    'disabledStateTextCssClass', 'popupMenuCssClass', 'isEnabled', 'items', 'uniqueId', 'autoPostBack', 'text']);
Selvivik.Web.WebControls.StyledDropDownList.registerClass('Selvivik.Web.WebControls.StyledDropDownList', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
