// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingVideoSupport.RolePlayingVideoSupportSubActivity.js:
// client control of RolePlayingVideoSupportSubActivity, registered as Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity;
// not in the first commit, written from the control and RolePlayingVideoSupportSubActivityProcessor. The film
// (questionVideoRef) plays in the page's video player put before videoplayerid; the "display" and "hidden" buttons
// switch between the film (VideoSupport) and the script (ScriptList). A paragraph consulted from the script
// (ScriptListItem) is sent to the processor, which tracks the consultation of that paragraph's index (eventArguments[0]),
// and the film plays from the paragraph's start.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity = function(element) {
    Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity.callBaseMethod(this, 'initialize');
        if (typeof(vp_insert) == 'function' && this._videoplayerid) {
            var video = vp_insert(this._rolePlayingVideoSupportPlay, this._videoplayerid, 354, 316);
            if (video && this._questionVideoRef) {
                video.controls = true;
                video.src = this._questionVideoRef;
            }
        }
        var show = $get('display'), hide = $get('hidden');
        if (show) $addHandler(show, 'click', Function.createDelegate(this, function(e) { e.preventDefault(); this.showScript(true); }));
        if (hide) $addHandler(hide, 'click', Function.createDelegate(this, function(e) { e.preventDefault(); this.showScript(false); }));
    },

    getVideo: function() {
        return typeof(vp_get) == 'function' ? vp_get(this._videoplayerid) : null;
    },

    showScript: function(visible) {
        var film = $get('VideoSupport'), script = $get('ScriptList');
        if (film) film.style.display = visible ? 'none' : 'block';
        if (script) script.style.display = visible ? 'block' : 'none';
        var video = this.getVideo();
        if (visible && video) video.pause();
    },

    // A paragraph consulted: tracked by the processor, played in the film from its start (milliseconds).
    consult: function(index, startTime) {
        this.callback('consult', [index]);
        var video = this.getVideo();
        if (video) {
            this.showScript(false);
            try {
                video.currentTime = (startTime || 0) / 1000;
            } catch (e) {
            }
            var played = video.play();
            if (played && played['catch']) played['catch'](function() { });
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity, ['videoplayerid',
    'videoContainerId', 'scriptTime', 'scriptText', 'activityInfoId', 'questionVideoRef', 'rolePlayingVideoSupportPlay',
    'rolePlayingVideoSupportPlayId']);
Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity.registerClass('Selvivik.Web.WebControls.RolePlayingVideoSupportSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
