// Selvivik.Web.WebControls.SoftKeyboard.Script.PracticeSoftKeyboard.js: client control of PracticeSoftKeyboard,
// registered as Selvivik.Web.WebControls.PracticeSoftKeyboard; not in the first commit, written from the control. A
// floating SoftKeyboard (DisplayMode.Floating) that types into the input it is given (setInput), for the practice
// exercises whose several inputs share one keyboard, and stands below that input.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.PracticeSoftKeyboard = function(element) {
    Selvivik.Web.WebControls.PracticeSoftKeyboard.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.PracticeSoftKeyboard.prototype = {
    setInput: function(input) {
        this._inputId = input ? input.id : null;
        if (!input) {
            this.hide();
            return;
        }
        var element = this.get_element();
        var bounds = Sys.UI.DomElement.getBounds(input);
        element.style.position = 'absolute';
        element.style.left = bounds.x + 'px';
        element.style.top = (bounds.y + bounds.height) + 'px';
        this.show();
    }
};

Selvivik.Web.WebControls.PracticeSoftKeyboard.registerClass('Selvivik.Web.WebControls.PracticeSoftKeyboard', Selvivik.Web.WebControls.SoftKeyboard);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
