// Selvivik.Web.WebControls.Common.Script.PopupContainer.js: the popup container script that WelcomeNeedActivation
// registers; not in the first commit, written from its callers. A page shown in a popup frame closes it through
// PopupObject.destroyPopup() (ExceptionInformation's "close this window" link).
var PopupObject = window.PopupObject || {
    destroyPopup: function () {
        var frame = window.frameElement;
        if (frame && frame.parentNode) {
            frame.parentNode.removeChild(frame);
        }
    }
};
