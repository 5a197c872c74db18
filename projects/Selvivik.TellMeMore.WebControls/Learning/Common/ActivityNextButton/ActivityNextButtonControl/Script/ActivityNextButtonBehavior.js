// Selvivik.TellMeMore.WebControls.Learning.Common.ActivityNextButton.ActivityNextButtonControl.Script
// .ActivityNextButtonBehavior.js: client control of ActivityNextButtonControl, registered as
// Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior; not in the first commit, written from the control. The
// next button itself posts back (its server Click); the arrow calls showNavigationMenu(), which opens the navigation
// menu (next activity, next different activity, next activity to complete) beside the button, its item
// highlightMenuItemIndex marked when highlightNextTypeActivity is set, with the navigation tip. setHighlight(true)
// gives the button and the arrow their highlight classes once the activity is done.
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior.callBaseMethod(this, 'initialize');
        this._showTip(this._highlightNextTypeActivity);
    },

    _showTip: function(visible) {
        var tip = $get(this._navigationTipId);
        if (tip) tip.style.display = visible ? 'block' : 'none';
    },

    set_highlightNextTypeActivity: function(value) {
        this._highlightNextTypeActivity = value;
        if (this.get_isInitialized()) this._showTip(value);
    },

    get_highlightNextTypeActivity: function() {
        return this._highlightNextTypeActivity;
    },

    setHighlight: function(highlight) {
        var button = $get(this._nextButtonClientId), arrow = $get(this._nextButtonArrowClientId);
        if (highlight) {
            if (button && this._nextButtonHighLightCss) Sys.UI.DomElement.addCssClass(button, this._nextButtonHighLightCss);
            if (arrow && this._nextButtonArrowHighLightCss) Sys.UI.DomElement.addCssClass(arrow, this._nextButtonArrowHighLightCss);
        } else {
            if (button && this._nextButtonHighLightCss) Sys.UI.DomElement.removeCssClass(button, this._nextButtonHighLightCss);
            if (arrow && this._nextButtonArrowHighLightCss) Sys.UI.DomElement.removeCssClass(arrow, this._nextButtonArrowHighLightCss);
        }
    },

    showNavigationMenu: function() {
        var menu = $find(this._navigationMenuId);
        if (!menu) return;
        this._showTip(false);
        var element = menu.get_element();
        var items = element.getElementsByTagName('li');
        var index = parseInt(this._highlightMenuItemIndex, 10);
        for (var i = 0; i < items.length; i++) {
            if (this._cssClassOfHighlightMenuItem) Sys.UI.DomElement.removeCssClass(items[i], this._cssClassOfHighlightMenuItem);
        }
        if (this._highlightNextTypeActivity && items[index] && this._cssClassOfHighlightMenuItem) {
            Sys.UI.DomElement.addCssClass(items[index], this._cssClassOfHighlightMenuItem);
        }
        var aim = $get(this._tipTargetControlId) || $get(this._nextButtonClientId);
        var bounds = aim ? Sys.UI.DomElement.getBounds(aim) : { x: 0, y: 0, height: 0 };
        menu.show(bounds.x, bounds.y + bounds.height);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior, ['nextButtonHighLightCss',
    'nextButtonClientId', 'nextButtonArrowHighLightCss', 'nextButtonArrowClientId', 'navigationMenuId', 'navigationTipId',
    'highlightMenuItemIndex', 'tipTargetControlId', 'cssClassOfHighlightMenuItem', 'activityClientId']);
Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior.registerClass('Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
