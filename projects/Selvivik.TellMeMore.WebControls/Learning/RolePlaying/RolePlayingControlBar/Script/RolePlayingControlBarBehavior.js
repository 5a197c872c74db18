// Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBar.Script.RolePlayingControlBarBehavior.js:
// client behaviour of RolePlayingControlBarExtender (on a RolePlayingControlBar, whose script resource names it too);
// not in the first commit, written from the controls. The bar holds the video player of a dubbing role play
// (subRolePlayingActivityID): play(url, from, to) plays the film between two times (milliseconds) and tells the
// sub-activity when the part has played (onPartPlayed); stop() stops it.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RolePlaying');

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior.initializeBase(this, [element]);
    this._timer = null;
};

Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior.prototype = {
    getVideo: function() {
        return this.get_element().getElementsByTagName('video')[0] || null;
    },

    play: function(url, from, to) {
        var video = this.getVideo();
        if (!video) return;
        if (url && video.getAttribute('src') != url) video.src = url;
        this.stop();
        try {
            video.currentTime = (from || 0) / 1000;
        } catch (e) {
        }
        var played = video.play();
        if (played && played['catch']) played['catch'](function() { });
        if (to > from) {
            this._timer = window.setTimeout(Function.createDelegate(this, function() {
                this._timer = null;
                video.pause();
                var subActivity = $find(this._subRolePlayingActivityID);
                if (subActivity && subActivity.onPartPlayed) subActivity.onPartPlayed();
            }), to - from);
        }
    },

    stop: function() {
        if (this._timer) {
            window.clearTimeout(this._timer);
            this._timer = null;
        }
        var video = this.getVideo();
        if (video) video.pause();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior, ['subRolePlayingActivityID']);
Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
