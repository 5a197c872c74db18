// Selvivik.Web.WebControls.SoftKeyboard.Script.SoftKeyboard.js: client control of SoftKeyboard, registered as
// Selvivik.Web.WebControls.SoftKeyboard; not in the first commit, written from the control. The keys are the <i>
// elements of the keyboard's markup: the control's own element, or for a shared keyboard (shareKb) the element of the
// first one (kbBaseId), or kbHtml written into the element. The keyboard shows while its input (inputId) has the focus
// (or always when autoHide is off); a key clicked is typed into the input at the caret, between the events
// onInputting (args: { key }, which may set cancel) and onInputted.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.SoftKeyboard = function(element) {
    Selvivik.Web.WebControls.SoftKeyboard.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.SoftKeyboard.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.SoftKeyboard.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        if (this._kbHtml && !this._shareKb) {
            element.innerHTML = this._kbHtml;
        } else if (this._shareKb && this._kbBaseId && this._kbBaseId != element.id && !element.getElementsByTagName('i').length) {
            var base = $get(this._kbBaseId);
            if (base) element.innerHTML = base.innerHTML;
        }
        element.style.visibility = '';
        // the button pressed on a key must not take the focus away from the input
        $addHandler(element, 'mousedown', function(e) { e.preventDefault(); });
        $addHandler(element, 'click', Function.createDelegate(this, this._onClick));
        var input = this.getInput();
        if (input && this._autoHide !== false) {
            $addHandler(input, 'focus', Function.createDelegate(this, this.show));
            // hidden a moment after the input loses the focus, so that a click that took it (on a button below the
            // keyboard) lands before the page moves up
            $addHandler(input, 'blur', Function.createDelegate(this, function() {
                window.setTimeout(Function.createDelegate(this, this.hide), 300);
            }));
        } else {
            this.show();
        }
    },

    getInput: function() {
        return this._inputId ? $get(this._inputId) : null;
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    },

    _onClick: function(e) {
        var key = e.target;
        if (!key || key.tagName != 'I') return;
        this.type(key.textContent || key.innerText);
    },

    // Types a character into the input at its caret.
    type: function(text) {
        var args = { key: text, cancel: false };
        var handler = this.get_events().getHandler('onInputting');
        if (handler) handler(this, args);
        if (args.cancel) return;
        var input = this.getInput();
        if (input) {
            var start = input.selectionStart != null ? input.selectionStart : input.value.length;
            var end = input.selectionEnd != null ? input.selectionEnd : start;
            input.value = input.value.substr(0, start) + text + input.value.substr(end);
            input.selectionStart = input.selectionEnd = start + text.length;
            input.focus();
            // told to the input as typing is, so that what waits for the pupil's text (validate made active) sees it
            input.dispatchEvent(new Event('input'));
        }
        handler = this.get_events().getHandler('onInputted');
        if (handler) handler(this, args);
    },

    add_onInputting: function(handler) { this.get_events().addHandler('onInputting', handler); },
    remove_onInputting: function(handler) { this.get_events().removeHandler('onInputting', handler); },
    add_onInputted: function(handler) { this.get_events().addHandler('onInputted', handler); },
    remove_onInputted: function(handler) { this.get_events().removeHandler('onInputted', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.SoftKeyboard, ['inputId', 'positionId', 'kbBaseId',
    'displayMode', 'autoHide', 'autoHighlight', 'showCloseButton', 'kbHtml', 'shareKb', 'maxRowKeysCount', 'isAverageLayout']);
Selvivik.Web.WebControls.SoftKeyboard.registerClass('Selvivik.Web.WebControls.SoftKeyboard', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
