// Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.Script.AnswerListBox.js: client control of AnswerListBox
// (the answers of a dialogue, see its item templates), registered as Selvivik.TellMeMore.WebControls.Learning.Dialogue
// .AnswerListBox; not in the first commit, written from the control. Each answer is the item "ea_<n>" (its value the
// answer's index, its audios the locutions' sound addresses joined by separator "*"). A click on an enabled item selects
// it: the item is marked and onClientSelected is raised (the dialogue sub-activity listens to it). A click on an item's audio button plays its sounds, one after the other, with the audio player
// extender (audioBehaviorId). The sub-activity marks items (setItemCss) and adds the computer's answer under an answer
// ("ec_<n>", showComputerAnswer). doWhileVideoIsPlaying and set_initFirstVideo are called by the dialogue's video script
// (vp_setData): the list is marked playing until the video ends, then the given function runs.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.Dialogue');

Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.initializeBase(this, [element]);
    this._enabled = false;
    this._selectedIndex = -1;
};

Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.callBaseMethod(this, 'initialize');
        $addHandler(this.get_element(), 'click', Function.createDelegate(this, this._onClick));
    },

    getItem: function(index) {
        return $get('ea_' + index);
    },

    getItems: function() {
        var items = [];
        for (var i = 0; this.getItem(i); i++) items.push(this.getItem(i));
        return items;
    },

    _onClick: function(e) {
        var node = e.target, audio = null;
        while (node && node != this.get_element() && !/^ea_\d+$/.test(node.id || '')) {
            if (node.getAttribute && node.getAttribute('isaudio') == 'true') audio = node;
            node = node.parentNode;
        }
        if (!node || node == this.get_element()) return;
        var index = parseInt(node.id.substr(3), 10);
        if (audio) {
            e.preventDefault();
            this.playAudio(this.getAudios(index));
            return;
        }
        this.select(index);
    },

    // The sounds of an answer's locutions (the audios of its box).
    getAudios: function(index) {
        var item = this.getItem(index);
        var box = item ? item.getElementsByTagName('div')[item.getAttribute('withradio') == 'true' ? 1 : 0] : null;
        return box ? box.getAttribute('audios') : '';
    },

    setEnabled: function(enabled) {
        this._enabled = enabled;
        var items = this.getItems();
        for (var i = 0; i < items.length; i++) {
            Sys.UI.DomElement.removeCssClass(items[i], enabled ? 'answerWraperDisable' : 'answerWraper');
            Sys.UI.DomElement.addCssClass(items[i], enabled ? 'answerWraper' : 'answerWraperDisable');
            var radios = items[i].getElementsByTagName('input');
            for (var j = 0; j < radios.length; j++) radios[j].disabled = !enabled;
        }
    },

    // Selects an answer as the pupil does by clicking it.
    select: function(index) {
        var item = this.getItem(index);
        if (!this._enabled || !item) return;
        if (this._selectedIndex >= 0) this.setItemCss(this._selectedIndex, null);
        this._selectedIndex = index;
        this.setItemCss(index, this._cssUserAnswerTextFocused || 'selected');
        var radios = item.getElementsByTagName('input');
        if (radios.length) radios[0].checked = true;
        var handler = this.get_events().getHandler('onClientSelected');
        if (handler) handler(this, { index: index, value: item.getAttribute('value') });
    },

    get_selectedIndex: function() {
        return this._selectedIndex;
    },

    // Gives an item the class of its state (good, bad, solution...), replacing the one given before.
    setItemCss: function(index, css) {
        var item = this.getItem(index);
        if (!item) return;
        if (item._stateCss) Sys.UI.DomElement.removeCssClass(item, item._stateCss);
        item._stateCss = css;
        if (css) Sys.UI.DomElement.addCssClass(item, css);
    },

    // Shows the text an item hides (its answerrep part) in place of its placeholder, when it has one.
    showText: function(index) {
        var item = this.getItem(index);
        if (!item) return;
        var divs = item.getElementsByTagName('div'), replacer = null;
        for (var i = 0; i < divs.length; i++) if (divs[i].getAttribute('answerrep') == 'true') replacer = divs[i];
        var labels = item.getElementsByTagName('label');
        if (replacer && replacer.innerHTML && labels.length) labels[0].innerHTML = replacer.innerHTML;
    },

    // Adds (or fills) the computer's answer under the answer of that index.
    showComputerAnswer: function(index, text, audios, itemCss, textCss) {
        var item = this.getItem(index), answer = $get('ec_' + index);
        if (!item) return null;
        if (!answer) {
            answer = document.createElement('div');
            answer.id = 'ec_' + index;
            item.parentNode.insertBefore(answer, item.nextSibling);
        }
        answer.className = itemCss || '';
        answer.setAttribute('audios', audios || '');
        answer.innerHTML = '<div class="r_b"><b istext="true"><label class="' + (textCss || '') + '">' + (text || '') + '</label></b></div>';
        return answer;
    },

    // Plays the sounds of a "*"-separated list one after the other.
    playAudio: function(audios) {
        var urls = (audios || '').split(this._separator || '*'), player = this._audioBehaviorId ? $find(this._audioBehaviorId) : null;
        var queue = [];
        for (var i = 0; i < urls.length; i++) if (urls[i]) queue.push(urls[i]);
        if (!player || !queue.length) return;
        var handler = this.get_events().getHandler('onBeforePlay');
        if (handler) handler(this, { audios: audios });
        var media = player.getMedia(false), self = this;
        var next = function() {
            if (!queue.length) {
                media.removeEventListener('ended', next);
                var played = self.get_events().getHandler('onPlayed');
                if (played) played(self, { audios: audios });
                return;
            }
            player.playSound(queue.shift());
            var playing = self.get_events().getHandler('onPlaying');
            if (playing) playing(self, { audios: audios });
        };
        media.addEventListener('ended', next);
        next();
    },

    doWhileVideoIsPlaying: function() {
        var element = this.get_element(), video = $get(this._videoControlBarId + '_video');
        Sys.UI.DomElement.addCssClass(element, 'playing');
        if (!video) return;
        var self = this, done = function() {
            video.removeEventListener('ended', done);
            video.removeEventListener('error', done);
            Sys.UI.DomElement.removeCssClass(element, 'playing');
            if (self._initFirstVideo) {
                var run = self._initFirstVideo;
                self._initFirstVideo = null;
                run();
            }
        };
        video.addEventListener('ended', done);
        video.addEventListener('error', done);
    },

    add_onClientSelected: function(handler) { this.get_events().addHandler('onClientSelected', handler); },
    remove_onClientSelected: function(handler) { this.get_events().removeHandler('onClientSelected', handler); },
    add_onBeforePlay: function(handler) { this.get_events().addHandler('onBeforePlay', handler); },
    remove_onBeforePlay: function(handler) { this.get_events().removeHandler('onBeforePlay', handler); },
    add_onPlaying: function(handler) { this.get_events().addHandler('onPlaying', handler); },
    remove_onPlaying: function(handler) { this.get_events().removeHandler('onPlaying', handler); },
    add_onPlayed: function(handler) { this.get_events().addHandler('onPlayed', handler); },
    remove_onPlayed: function(handler) { this.get_events().removeHandler('onPlayed', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox, ['groupName',
    'goodAnswerIndex', 'nextQuestionIndex', 'selectedItemId', 'computerAnswerItemId', 'audioBehaviorId', 'blurSelectedItem',
    'isAnswerFocusedWhenPlaying', 'enableItemPostBack', 'uniqueId', 'separator', 'locutionsSeparator', 'cssAudioMenu',
    'cssUserAnswerItem', 'cssUserAnswerText', 'cssUserAnswerTextFocused', 'answerAudios', 'noneComputerAnswerText',
    'computerAnswerAudios', 'subActivityId', 'isForActivityWithReco', 'helpSentenceListen', 'helpSentencePronunciation',
    'helpCurrentLocutionListen', 'helpCurrentLocutionPronunciation', 'helpAllLocutionsListen', 'activityExtenderId',
    'pronunciationAimControlId', 'isForDialogue', 'toolbarId', 'audioSelectedNeeded', 'videoControlBarId', 'initFirstVideo']);
Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.registerClass('Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
