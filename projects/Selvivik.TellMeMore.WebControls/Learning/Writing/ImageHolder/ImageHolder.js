// Selvivik.TellMeMore.WebControls.Learning.Writing.ImageHolder.ImageHolder.js: client control of ImageHolder, the
// picture a writing activity describes; not in the first commit, written from the control. A click on the picture
// shows it enlarged (class "enlarged") or back at its size.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ImageHolder = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ImageHolder.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ImageHolder.prototype = {
    set_id: function(id) {
    },

    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ImageHolder.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, function() {
            Sys.UI.DomElement.toggleCssClass(this.get_element(), 'enlarged');
        }));
    }
};

Selvivik.TellMeMore.WebControls.Learning.ImageHolder.registerClass('Selvivik.TellMeMore.WebControls.Learning.ImageHolder', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
