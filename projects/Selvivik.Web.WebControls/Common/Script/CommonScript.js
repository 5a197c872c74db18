// Selvivik.Web.WebControls.Common.Script.CommonScript.js: loaded by the master page (DefaultMasterPage.OnPreRender)
// for "the client-side functions"; not in the first commit. It holds the page functions that the code and markup of
// the first commit call and that nothing else defines.

// Removes the handlers added with $addHandler from an element and from all its child elements (the footer's legal
// information menu, on unload).
function clearHandlersIncludeChildNode(element) {
    if (!element) {
        return;
    }
    $clearHandlers(element);
    var children = element.getElementsByTagName('*');
    for (var i = 0; i < children.length; i++) {
        $clearHandlers(children[i]);
    }
}

// Moves the focus to the next key box once this one is full (the licence boxes of WelcomeNeedActivation; the
// activation key pages write their own).
function gotoNext(e, nextId) {
    var source = e.target || e.srcElement;
    var key = e.keyCode || e.which;
    if (key == 9 || key == 16) {
        return;
    }
    if (source.maxLength > 0 && source.value.length >= source.maxLength) {
        var next = document.getElementById(nextId);
        if (next && next != source) {
            next.focus();
            next.select();
        }
    }
}

// The key press handler of AccountCreation's name box: Enter validates the name through the page's Ok button
// (btnOk beside txtUserName) instead of submitting the form without it.
function Validate(e) {
    var key = e.keyCode || e.which;
    if (key != 13) {
        return true;
    }
    var source = e.target || e.srcElement;
    var button = document.getElementById(source.id.replace(/txtUserName$/, 'btnOk'));
    if (e.preventDefault) {
        e.preventDefault();
    }
    if (button && button.href && button.href.indexOf('javascript:') == 0) {
        eval(decodeURIComponent(button.href.substr('javascript:'.length)));
    }
    return false;
}

// The course language radio buttons of LanguageChoice: keeps the chosen discipline id in the hidden field, makes the
// Ok button post back, and shows the discipline's description (its "description" attribute) in the bubble.
function OnLanguageSelect(e, hiddenFieldId, buttonClientId, buttonUniqueId, bubbleId) {
    var source = e.target || e.srcElement;
    var hiddenField = document.getElementById(hiddenFieldId);
    if (hiddenField) {
        hiddenField.value = source.value;
    }
    var button = document.getElementById(buttonClientId);
    if (button) {
        button.removeAttribute('disabled');
        button.href = "javascript:__doPostBack('" + buttonUniqueId + "','');";
        button.className = button.className.replace('validerDisable', 'validerButton');
    }
    var bubble = $find(bubbleId);
    if (bubble) {
        bubble.showText(source.getAttribute('description') || '', source);
    }
}

// Trace of the desktop window's calls (SetScoreFromTmmBrowser).
function __trace(message) {
    if (window.console && window.console.log) {
        window.console.log(message);
    }
}

// Runs a function once, when the page (and its components) has loaded, or at once when it already has.
function addPageLoadOnce(action) {
    if (Sys.Application.get_isInitialized()) {
        action();
        return;
    }
    var handler = function() {
        Sys.Application.remove_load(handler);
        action();
    };
    Sys.Application.add_load(handler);
}

// Runs a page script's function (named by its script block's id, SequenceUserControl.ascx) once the page has loaded.
function addPageLoad(key, action) {
    addPageLoadOnce(action);
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
