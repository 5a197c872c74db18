// Selvivik.Web.WebControls.ClientPropertyMap.ClientPropertyMap.js: client control of ClientPropertyMap; not in the
// first commit, written from the control. settings lists the mapped properties (cid: client id, cpr: client property,
// type: 0 a script object's method, 1 an HTML element's property path, readOnly, spr: server property, sv: server
// value, unid: server control's UniqueID; strings URL-encoded). A writable mapping gets the server value on the
// element at the start; before each postback the field parameterId carries every client value back as
// "unid:spr,value.spr,value|..." (parts URL-encoded), which ClientPropertyMap.GetValues reads.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ClientPropertyMap = function(element) {
    Selvivik.Web.WebControls.ClientPropertyMap.initializeBase(this, [element]);
    this._mappings = [];
    this._postBack = null;
};

Selvivik.Web.WebControls.ClientPropertyMap.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ClientPropertyMap.callBaseMethod(this, 'initialize');
        this._mappings = this._settings ? eval('(' + this._settings + ')') : [];
        for (var i = 0; i < this._mappings.length; i++) {
            var m = this._mappings[i];
            for (var name in m) {
                if (typeof(m[name]) == 'string') {
                    m[name] = decodeURIComponent(m[name].replace(/\+/g, ' '));
                }
            }
            if (!m.readOnly && m.type == 1) {
                this._setPath($get(m.cid), m.cpr, m.sv);
            }
        }
        // Every postback (a form submit or __doPostBack) first writes the client values.
        var map = this;
        var postBack = window.__doPostBack;
        if (postBack) {
            window.__doPostBack = function(target, argument) {
                map.save();
                postBack(target, argument);
            };
        }
        if (window.theForm) {
            $addHandler(window.theForm, 'submit', Function.createDelegate(this, this.save));
        }
    },

    _setPath: function(target, path, value) {
        var names = path.split('.');
        for (var i = 0; target && i < names.length - 1; i++) {
            target = target[names[i]];
        }
        if (target) {
            target[names[names.length - 1]] = value;
        }
    },

    _value: function(m) {
        if (m.type == 1) {
            var target = $get(m.cid);
            var names = m.cpr.split('.');
            for (var i = 0; target != null && i < names.length; i++) {
                target = target[names[i]];
            }
            return target;
        }
        var component = $find(m.cid);
        return component && typeof(component[m.cpr]) == 'function' ? component[m.cpr]() : null;
    },

    _encode: function(value) {
        return encodeURIComponent(value == null ? '' : String(value)).replace(/\./g, '%2E');
    },

    // Writes the client values into the posted field.
    save: function() {
        var byControl = {};
        for (var i = 0; i < this._mappings.length; i++) {
            var m = this._mappings[i];
            byControl[m.unid] = (byControl[m.unid] || '') + this._encode(m.spr) + ',' + this._encode(this._value(m)) + '.';
        }
        var parts = [];
        for (var unid in byControl) {
            parts.push(this._encode(unid) + ':' + byControl[unid]);
        }
        var field = document.getElementsByName(this._parameterId)[0];
        if (!field && window.theForm) {
            field = document.createElement('input');
            field.type = 'hidden';
            field.name = this._parameterId;
            window.theForm.appendChild(field);
        }
        if (field) {
            field.value = parts.join('|');
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ClientPropertyMap, ['settings', 'parameterId']);
Selvivik.Web.WebControls.ClientPropertyMap.registerClass('Selvivik.Web.WebControls.ClientPropertyMap', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
