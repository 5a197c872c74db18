// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VeilControl.VeilControl.js: client control of VeilControl (a
// veil over the free dialogue while it cannot be used), registered as Selvivik.TellMeMore.WebControls.Learning
// .VeilControl; not in the first commit, written from the control and its template. show() and hide() lay and lift
// it; its play button (playButtionId, shown with displayPlay) raises "play".
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.VeilControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.VeilControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.VeilControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.VeilControl.callBaseMethod(this, 'initialize');
        var play = $get(this._playButtionId);
        if (play) $addHandler(play, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            var handler = this.get_events().getHandler('play');
            if (handler) handler(this, Sys.EventArgs.Empty);
        }));
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    },

    add_play: function(handler) { this.get_events().addHandler('play', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.VeilControl, ['playButtionId', 'displayPlay']);
Selvivik.TellMeMore.WebControls.Learning.VeilControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.VeilControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
