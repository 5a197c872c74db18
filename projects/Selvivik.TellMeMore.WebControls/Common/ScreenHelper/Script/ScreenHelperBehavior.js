// Selvivik.TellMeMore.WebControls.Common.ScreenHelper.Script.ScreenHelperBehavior.js: client behaviour of
// ScreenHelperExtender (in ScreenHelperControl, the screen help); not in the first commit, written from the
// extender. displayHelpInfoWindow() opens the help panel (informationPanelId) over a screen locker
// (screenLockerAreaClass), fadeoutHelpWindow() closes it; the help's important words (GenerateImportantWord: an
// anchor whose attrTargetId attribute names an area of the screen) highlight their area with a highlighter
// (hightLighterDivClass) under the mouse (highLightRelationalArea) and drop it after (recoverRelationalArea).
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.ScreenHelperBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.ScreenHelperBehavior.initializeBase(this, [element]);
    this._locker = null;
    this._highlighter = null;
};

Selvivik.TellMeMore.WebControls.ScreenHelperBehavior.prototype = {
    _cover: function(cssClass, bounds) {
        var div = document.createElement('div');
        div.className = cssClass || '';
        div.style.position = 'absolute';
        div.style.left = bounds.x + 'px';
        div.style.top = bounds.y + 'px';
        div.style.width = bounds.width + 'px';
        div.style.height = bounds.height + 'px';
        document.body.appendChild(div);
        return div;
    },

    _remove: function(div) {
        if (div && div.parentNode) {
            div.parentNode.removeChild(div);
        }
        return null;
    },

    displayHelpInfoWindow: function() {
        var panel = $get(this._informationPanelId);
        if (!panel) {
            return;
        }
        this._locker = this._remove(this._locker);
        this._locker = this._cover(this._screenLockerAreaClass, { x: 0, y: 0,
            width: document.documentElement.scrollWidth, height: document.documentElement.scrollHeight });
        this._locker.style.zIndex = 900;
        panel.style.zIndex = 901;
        panel.style.display = 'block';
    },

    fadeoutHelpWindow: function() {
        this.recoverRelationalArea();
        var panel = $get(this._informationPanelId);
        if (panel) {
            panel.style.display = 'none';
        }
        this._locker = this._remove(this._locker);
    },

    highLightRelationalArea: function(e) {
        var source = e.target || e.srcElement;
        for (; source && source.getAttribute && !source.getAttribute(this._attrTargetId); source = source.parentNode) {
        }
        var area = source && source.getAttribute ? $get(source.getAttribute(this._attrTargetId)) : null;
        this.recoverRelationalArea();
        if (area) {
            this._highlighter = this._cover(this._hightLighterDivClass, Sys.UI.DomElement.getBounds(area));
            this._highlighter.style.zIndex = 902;
        }
    },

    recoverRelationalArea: function() {
        this._highlighter = this._remove(this._highlighter);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.ScreenHelperBehavior, ['attrTargetId', 'subActivityId',
    'hightLighterDivClass', 'flyoutAreaClass', 'screenLockerAreaClass', 'screenLockerItemClass', 'helpWindowId',
    'informationPanelId', 'helperButtonId']);
Selvivik.TellMeMore.WebControls.ScreenHelperBehavior.registerClass('Selvivik.TellMeMore.WebControls.ScreenHelperBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
