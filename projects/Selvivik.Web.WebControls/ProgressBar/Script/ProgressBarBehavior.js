// Selvivik.Web.WebControls.ProgressBar.Script.ProgressBarBehavior.js: client behaviour of ProgressBarExtender,
// registered as Selvivik.Web.WebControls.ProgressBarBehavior; not in the first commit, written from the extender. It
// fills the progress bar (progressBarId, a ProgressBarControl) to degree (a fraction, as the control's PercentValue, or
// a percentage above 1) by the background position of its image, as the control renders it; setDegree changes it.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ProgressBarBehavior = function(element) {
    Selvivik.Web.WebControls.ProgressBarBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.ProgressBarBehavior.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ProgressBarBehavior.callBaseMethod(this, 'initialize');
        this.setDegree(this._degree);
    },

    setDegree: function(degree) {
        this._degree = degree;
        var bar = this._progressBarId ? $get(this._progressBarId) : null;
        var value = parseFloat(degree);
        if (!bar || isNaN(value)) return;
        value = Math.max(0, Math.min(100, Math.floor(value <= 1 ? value * 100 : value)));
        var image = bar.firstChild || bar;
        image.style.backgroundPosition = (100 - value) + '% 100%';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ProgressBarBehavior, ['progressBarId', 'degree']);
Selvivik.Web.WebControls.ProgressBarBehavior.registerClass('Selvivik.Web.WebControls.ProgressBarBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
