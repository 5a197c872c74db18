// Selvivik.Web.WebControls.MediumPlayer.MediumPlayerExtenderBehavior.js: client behaviour of MediumPlayerExtender,
// registered as Selvivik.Web.WebControls.MediumPlayerExtenderBehavior; not in the first commit, written from the
// extender. It plays sound and video with the HTML audio and video elements of its target (the target itself, or the
// first audio/video element in it, or one it adds) and posts the extender's events back to it (eventId) as
// RaisePostBackEvent reads them, each only when the server listens to it: "rp" video ready to play (rpEvent), "sp"
// video started (spEvent), "fp" video finished (fpEvent), "fs" sound finished (fsEvent).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MediumPlayerExtenderBehavior = function(element) {
    Selvivik.Web.WebControls.MediumPlayerExtenderBehavior.initializeBase(this, [element]);
    this._media = null;
};

Selvivik.Web.WebControls.MediumPlayerExtenderBehavior.prototype = {
    _post: function(code, registered) {
        if (registered && this._eventId) __doPostBack(this._eventId, code);
    },

    // The audio or video element that plays, made when the target holds none.
    getMedia: function(isVideo) {
        var target = this.get_element();
        var tag = isVideo ? 'video' : 'audio';
        if (target.tagName && target.tagName.toLowerCase() == tag) return target;
        var found = target.getElementsByTagName ? target.getElementsByTagName(tag) : [];
        if (found.length) return found[0];
        var media = document.createElement(tag);
        if (isVideo) media.controls = true;
        if (target.appendChild && target.tagName) target.appendChild(media);
        var self = this;
        if (isVideo) {
            media.addEventListener('canplay', function() { self._post('rp', self._rpEvent); });
            media.addEventListener('play', function() { self._post('sp', self._spEvent); });
            media.addEventListener('ended', function() { self._post('fp', self._fpEvent); });
        } else {
            media.addEventListener('ended', function() { self._post('fs', self._fsEvent); });
        }
        return media;
    },

    playSound: function(url) {
        this.stop();
        this._media = this.getMedia(false);
        this._media.src = url;
        this._media.play();
    },

    playVideo: function(url) {
        this.stop();
        this._media = this.getMedia(true);
        this._media.src = url;
        this._media.play();
    },

    stop: function() {
        if (this._media) {
            this._media.pause();
            this._media.currentTime = 0;
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MediumPlayerExtenderBehavior, ['eventId', 'rpEvent', 'spEvent', 'fpEvent', 'fsEvent']);
Selvivik.Web.WebControls.MediumPlayerExtenderBehavior.registerClass('Selvivik.Web.WebControls.MediumPlayerExtenderBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
