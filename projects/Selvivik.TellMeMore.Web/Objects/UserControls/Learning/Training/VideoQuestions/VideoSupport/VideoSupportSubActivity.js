// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.VideoQuestions.VideoSupport.VideoSupportSubActivity.js:
// client control of VideoSupportSubActivity (a video with its script), registered as
// Selvivik.Web.WebControls.VideoSupportSubActivity; not in the first commit, written from the control and
// VideoSupportSubActivityProcessor. The control gives, one entry per section: scriptText ([{"i": html}], the text of
// section i with its synchronized parts in divs numbered 0, 1 …), scriptTextTranslate (its translation), scriptTime
// ([{Time: [{time}]}], the start of each synchronized part) and scriptSectionTime ([{time}], the start of each
// section); indexSub is the number of sections. While the video (vp_insert's player, "<id>_video") plays, the section
// under way is shown with its translation and the part under way gets the hightlightCss class; each section reached
// is sent once as a "consultSubActivity" event with its index and indexSub, which the processor tracks as consulted.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.VideoSupportSubActivity = function(element) {
    Selvivik.Web.WebControls.VideoSupportSubActivity.initializeBase(this, [element]);
    this._section = -1;
    this._consulted = {};
};

Selvivik.Web.WebControls.VideoSupportSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.VideoSupportSubActivity.callBaseMethod(this, 'initialize');
        this._texts = this._parse(this._scriptText);
        this._translations = this._parse(this._scriptTextTranslate);
        this._times = this._parse(this._scriptTime);
        this._sectionTimes = this._parse(this._scriptSectionTime);
        var element = this.$(this.get_id());
        if (element) {
            this._textElement = document.createElement('div');
            this._textElement.className = 'script';
            this._translationElement = document.createElement('div');
            this._translationElement.className = 'translation';
            element.appendChild(this._textElement);
            element.appendChild(this._translationElement);
        }
        var start = parseInt(this._indexparagraph, 10);
        this.showSection(this._islink && !isNaN(start) ? start : 0);
        Sys.Application.add_load(Function.createDelegate(this, this._attachVideo));
    },

    // The control's data are JavaScript literals ({'time':'0'}, trailing commas): read as such.
    _parse: function(text) {
        if (!text) return [];
        try {
            return eval('(' + text + ')') || [];
        } catch (e) {
            return [];
        }
    },

    _attachVideo: function() {
        var video = this.$(this.get_id() + '_video');
        if (!video || this._video) return;
        this._video = video;
        $addHandler(video, 'timeupdate', Function.createDelegate(this, this._onTime));
    },

    _entry: function(list, index) {
        var entry = list[index];
        return entry ? entry[index] : '';
    },

    _onTime: function() {
        var now = this._video.currentTime, section = 0, i;
        for (i = 0; i < this._sectionTimes.length; i++) {
            if (this._sectionTimes[i] && parseFloat(this._sectionTimes[i].time) <= now) section = i;
        }
        if (section != this._section) this.showSection(section);
        var times = this._times[section] ? this._times[section].Time : [], part = -1;
        for (i = 0; times && i < times.length; i++) {
            if (times[i] && parseFloat(times[i].time) <= now) part = i;
        }
        this.highlight(part);
    },

    // Shows section index (its text and translation) and tracks it as consulted.
    showSection: function(index) {
        if (index < 0 || index >= this._texts.length) return;
        this._section = index;
        if (this._textElement) this._textElement.innerHTML = this._entry(this._texts, index);
        if (this._translationElement) this._translationElement.innerHTML = this._entry(this._translations, index);
        if (!this._consulted[index]) {
            this._consulted[index] = true;
            this.callback('consultSubActivity', [index, this._indexSub], null);
        }
    },

    highlight: function(part) {
        if (!this._textElement) return;
        var divs = this._textElement.getElementsByTagName('div');
        for (var i = 0; i < divs.length; i++) {
            if (divs[i].id == String(part)) {
                Sys.UI.DomElement.addCssClass(divs[i], this._hightlightCss);
            } else {
                Sys.UI.DomElement.removeCssClass(divs[i], this._hightlightCss);
            }
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.VideoSupportSubActivity, ['hightlightCss',
    'scriptTextTranslate', 'scriptText', 'scriptTime', 'scriptSectionTime', 'allVideoSupport', 'helpOnWordContent',
    'islink', 'indexparagraph', 'activityInfoId', 'indexSub']);
Selvivik.Web.WebControls.VideoSupportSubActivity.registerClass('Selvivik.Web.WebControls.VideoSupportSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
