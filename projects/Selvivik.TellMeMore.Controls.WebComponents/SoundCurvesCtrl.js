// Selvivik.TellMeMore.Controls.WebComponents.SoundCurvesCtrl.js: the sound curves of a recording (SoundCurvesCtrl,
// registered by ScriptUtility.RegisterSoundCurvesScriptResource); not in the first commit, written from the control
// and the curves the recognition engine gives (SignalModule.GetWaveCurves: the points of the wave as numbers). It
// draws them in a canvas: Selvivik.TellMeMore.Controls.WebComponents.SoundCurves.draw(container, curves[, colour]).
// Registered too with the page's client script resources, before the AJAX library: its namespace is made plainly.
(function(names) { for (var i = 0, o = window; i < names.length; i++) o = o[names[i]] = o[names[i]] || {}; })(['Selvivik', 'TellMeMore', 'Controls', 'WebComponents']);

Selvivik.TellMeMore.Controls.WebComponents.SoundCurves = {
    parse: function(curves) {
        var values = [];
        var parts = (curves || '').split(/[^0-9.\-]+/);
        for (var i = 0; i < parts.length; i++) {
            if (parts[i] !== '') values.push(parseFloat(parts[i]));
        }
        return values;
    },

    draw: function(container, curves, colour) {
        if (!container) return null;
        var values = this.parse(curves);
        var canvas = container.getElementsByTagName('canvas')[0];
        if (!canvas) {
            canvas = document.createElement('canvas');
            canvas.width = container.clientWidth || 200;
            canvas.height = container.clientHeight || 100;
            container.appendChild(canvas);
        }
        var context = canvas.getContext('2d');
        context.clearRect(0, 0, canvas.width, canvas.height);
        if (values.length < 2) return canvas;
        var max = 0;
        for (var i = 0; i < values.length; i++) max = Math.max(max, Math.abs(values[i]));
        context.strokeStyle = colour || '#336699';
        context.beginPath();
        for (var j = 0; j < values.length; j++) {
            var x = j * canvas.width / (values.length - 1);
            var y = canvas.height / 2 - (max ? values[j] / max : 0) * canvas.height / 2;
            if (j == 0) context.moveTo(x, y); else context.lineTo(x, y);
        }
        context.stroke();
        return canvas;
    }
};

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
