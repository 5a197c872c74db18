// Selvivik.Web.WebControls.SoftKeyboard.Script.EnhancedSoftkeyboard.js: client control of EnhancedSoftKeyboard,
// registered as Selvivik.Web.WebControls.EnhancedSoftkeyboard; not in the first commit, written from the control. A
// SoftKeyboard with a title shown above its keys.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.EnhancedSoftkeyboard = function(element) {
    Selvivik.Web.WebControls.EnhancedSoftkeyboard.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.EnhancedSoftkeyboard.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.EnhancedSoftkeyboard.callBaseMethod(this, 'initialize');
        if (this._title) {
            var title = document.createElement('div');
            title.className = 'title';
            title.appendChild(document.createTextNode(this._title));
            var element = this.get_element();
            element.insertBefore(title, element.firstChild);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.EnhancedSoftkeyboard, ['title']);
Selvivik.Web.WebControls.EnhancedSoftkeyboard.registerClass('Selvivik.Web.WebControls.EnhancedSoftkeyboard', Selvivik.Web.WebControls.SoftKeyboard);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
