// Selvivik.TellMeMore.WebControls.Common.Tooltip.Script.TooltipBehavior.js: client behaviour of TooltipExtender (in
// TooltipControl); not in the first commit, written from the extender. An element of the page that carries the
// tooltip attributes TooltipControl.SetTooltip writes (attrTooltipTitle, attrTooltipText, attrTooltipClass, and
// attrTooltipDelayTime in milliseconds) shows them, under the mouse, in the tooltip (tooltipItemId) with its title
// and text areas (titleElementId, textElementId).
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.TooltipBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.TooltipBehavior.initializeBase(this, [element]);
    this._timer = null;
    this._overHandler = null;
    this._outHandler = null;
};

Selvivik.TellMeMore.WebControls.TooltipBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.TooltipBehavior.callBaseMethod(this, 'initialize');
        this._overHandler = Function.createDelegate(this, this._onOver);
        this._outHandler = Function.createDelegate(this, this._onOut);
        $addHandler(document, 'mouseover', this._overHandler);
        $addHandler(document, 'mouseout', this._outHandler);
    },

    dispose: function() {
        if (this._overHandler) {
            $removeHandler(document, 'mouseover', this._overHandler);
            $removeHandler(document, 'mouseout', this._outHandler);
            this._overHandler = null;
        }
        Selvivik.TellMeMore.WebControls.TooltipBehavior.callBaseMethod(this, 'dispose');
    },

    // The nearest element at or above the target that carries a tooltip.
    _owner: function(target) {
        for (; target && target.getAttribute; target = target.parentNode) {
            if (target.getAttribute(this._attrTooltipText) || target.getAttribute(this._attrTooltipTitle)) {
                return target;
            }
        }
        return null;
    },

    _onOver: function(e) {
        var owner = this._owner(e.target);
        if (!owner) {
            return;
        }
        var x = e.clientX + document.documentElement.scrollLeft + 12;
        var y = e.clientY + document.documentElement.scrollTop + 12;
        var delay = parseInt(owner.getAttribute(this._attrTooltipDelayTime), 10) || 0;
        this._clear();
        this._timer = window.setTimeout(Function.createDelegate(this, function() {
            var tooltip = $get(this._tooltipItemId);
            if (!tooltip) {
                return;
            }
            var title = $get(this._titleElementId), text = $get(this._textElementId);
            if (title) title.innerHTML = owner.getAttribute(this._attrTooltipTitle) || '';
            if (text) text.innerHTML = owner.getAttribute(this._attrTooltipText) || '';
            var cssClass = owner.getAttribute(this._attrTooltipClass);
            if (cssClass) {
                tooltip.className = cssClass;
            }
            tooltip.style.position = 'absolute';
            tooltip.style.display = 'block';
            Sys.UI.DomElement.setLocation(tooltip, x, y);
        }), delay);
    },

    _onOut: function(e) {
        if (this._owner(e.target)) {
            this._clear();
            var tooltip = $get(this._tooltipItemId);
            if (tooltip) {
                tooltip.style.display = 'none';
            }
        }
    },

    _clear: function() {
        if (this._timer) {
            window.clearTimeout(this._timer);
            this._timer = null;
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.TooltipBehavior, ['tooltipItemId', 'titleElementId',
    'textElementId', 'attrTooltipClass', 'attrTooltipText', 'attrTooltipTitle', 'attrTooltipDelayTime']);
Selvivik.TellMeMore.WebControls.TooltipBehavior.registerClass('Selvivik.TellMeMore.WebControls.TooltipBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
