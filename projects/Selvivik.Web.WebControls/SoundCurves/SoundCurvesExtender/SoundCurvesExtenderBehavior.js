// Selvivik.Web.WebControls.SoundCurves.SoundCurvesExtender.SoundCurvesExtenderBehavior.js: client behaviour of
// SoundCurvesExtender, registered as Selvivik.Web.WebControls.SoundCurvesExtenderBehavior; not in the first commit,
// written from the extender. Its start-up script inserts the model and user curves into their containers
// (sc_insert_generic(file, containerId, objectId, behaviorId, width, height)) and draws a curve
// (sc_draw_generic(objectId, basic, wave, color)); the extender's Flash object is replaced by a canvas that draws the
// curve's points (the numbers of "basic" and "wave", the pitch and the wave).
Type.registerNamespace('Selvivik.Web.WebControls');

function sc_insert_generic(file, containerId, objectId, behaviorId, width, height) {
    var container = document.getElementById(containerId);
    if (!container || document.getElementById(objectId)) return;
    var canvas = document.createElement('canvas');
    canvas.id = objectId;
    canvas.width = width;
    canvas.height = height;
    container.appendChild(canvas);
}

function sc_draw_generic(objectId, basic, wave, color) {
    var canvas = document.getElementById(objectId);
    if (!canvas || !canvas.getContext) return;
    var context = canvas.getContext('2d');
    context.clearRect(0, 0, canvas.width, canvas.height);
    var curves = [wave, basic];
    for (var c = 0; c < curves.length; c++) {
        var values = [], parts = (curves[c] || '').split(/[^0-9.\-]+/), max = 0, i;
        for (i = 0; i < parts.length; i++) {
            if (parts[i] !== '') values.push(parseFloat(parts[i]));
        }
        if (values.length < 2) continue;
        for (i = 0; i < values.length; i++) max = Math.max(max, Math.abs(values[i]));
        context.strokeStyle = color ? (color.charAt(0) == '#' || isNaN(parseInt(color, 16)) ? color : '#' + color) : '#336699';
        context.globalAlpha = c == 0 ? 0.4 : 1;
        context.beginPath();
        for (i = 0; i < values.length; i++) {
            var x = i * canvas.width / (values.length - 1);
            var y = canvas.height / 2 - (max ? values[i] / max : 0) * canvas.height / 2;
            if (i == 0) context.moveTo(x, y); else context.lineTo(x, y);
        }
        context.stroke();
    }
    context.globalAlpha = 1;
}

// sc_defile(duration): the handler the pronunciation pages give their model's answer box before it plays
// (ClientEventHandler "sc_defile", the defile duration of the curves' data, in ms): a cursor runs over the model curve
// for that time.
function sc_defile(duration) {
    var canvas = document.getElementById('SoundCurvesModel');
    if (!canvas) return;
    var cursor = document.getElementById('SoundCurvesModelCursor');
    if (!cursor) {
        cursor = document.createElement('div');
        cursor.id = 'SoundCurvesModelCursor';
        cursor.style.cssText = 'position:absolute;width:1px;background:#c00;';
        canvas.parentNode.style.position = 'relative';
        canvas.parentNode.appendChild(cursor);
    }
    cursor.style.top = canvas.offsetTop + 'px';
    cursor.style.height = canvas.height + 'px';
    var start = new Date().getTime(), total = parseFloat(duration) || 0;
    var step = function() {
        var done = total > 0 ? Math.min(1, (new Date().getTime() - start) / total) : 1;
        cursor.style.left = (canvas.offsetLeft + done * canvas.width) + 'px';
        if (done < 1) window.setTimeout(step, 40);
    };
    step();
}

Selvivik.Web.WebControls.SoundCurvesExtenderBehavior = function(element) {
    Selvivik.Web.WebControls.SoundCurvesExtenderBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.SoundCurvesExtenderBehavior.prototype = {
    // Draws the model curve, or a user curve the page gives (a recording's curves).
    drawModel: function() {
        sc_draw_generic(this._modelObjectId, this._basic, this._wave, this._color);
    },

    drawUser: function(basic, wave, color) {
        sc_draw_generic(this._userObjectId, basic, wave, color || this._color);
    },

    // The graph's play button (SoundCurvesGraph.PlayHistorySound): the speech recognition plays the sound again.
    playHistorySound: function() {
        var speech = $find('SpeechRecognitionBehavior1');
        if (speech) speech.playHistorySound();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.SoundCurvesExtenderBehavior, ['basic', 'wave', 'color', 'userObjectId', 'modelObjectId']);
Selvivik.Web.WebControls.SoundCurvesExtenderBehavior.registerClass('Selvivik.Web.WebControls.SoundCurvesExtenderBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
