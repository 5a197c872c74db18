// Selvivik.TellMeMore.WebControls.Learning.Common.WordHelp.WordHelpExtender.Script.WordHelpBehavior.js: client behaviour
// of WordHelpExtender (the help on the words of an activity), registered as
// Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior; not in the first commit, written from the extender, the
// toolbar that drives it and the word spans LearningUtility.GetSentenceHtml writes (cate, comt, trans, nf, audio, pron,
// conj, xid = "<conjugation id>*<word pronunciation id>", isword; grammar links: isgmr, sid = the link owner, lid).
// The toolbar's menus put it in a mode (setMode: translation, conjugation, grammar, pronunciation, sound); while in a
// mode the words that carry help (cssWordWithHelp, in grammar mode the grammar links) show cssWordWithHelpInMode, and
// a click on the page leaves the mode after doing the mode's help on the word clicked: conjugation and pronunciation
// open the link of the conjugation (pronunciation) id in the link window (the activity extender's openLink), sound plays
// the word's audio, translation shows its translation by the word, grammar opens the grammar link. In the Composite and
// NoFlyingText modes (WordModes) a right click on a word shows the menu (cssMenu) of the help it has.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.initializeBase(this, [element]);
    this._currentMode = null;
    this._popup = null;
};

Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.callBaseMethod(this, 'initialize');
        this._contextMenuHandler = Function.createDelegate(this, this._onContextMenu);
        this._mouseDownHandler = Function.createDelegate(this, this._onMouseDown);
        $addHandler(document, 'contextmenu', this._contextMenuHandler);
        $addHandler(document, 'mousedown', this._mouseDownHandler);
    },

    dispose: function() {
        if (this._contextMenuHandler) {
            $removeHandler(document, 'contextmenu', this._contextMenuHandler);
            $removeHandler(document, 'mousedown', this._mouseDownHandler);
            this._contextMenuHandler = null;
        }
        Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.callBaseMethod(this, 'dispose');
    },

    _words: function(mode) {
        if (!this._cssWordWithHelp) return [];
        var all = document.getElementsByTagName('*'), words = [];
        for (var i = 0; i < all.length; i++) {
            if (mode == 'grammar' ? all[i].getAttribute('isgmr') == 'true' : Sys.UI.DomElement.containsCssClass(all[i], this._cssWordWithHelp)) words.push(all[i]);
        }
        return words;
    },

    // The element around node (or node itself) that has the attribute.
    _find: function(node, attribute) {
        for (; node && node.getAttribute; node = node.parentNode) {
            if (node.getAttribute(attribute) == 'true') return node;
        }
        return null;
    },

    // The grammar link of a word: the one around it or in it.
    _grammarLink: function(node) {
        var link = this._find(node, 'isgmr');
        var spans = link || !node ? [] : node.getElementsByTagName('span');
        for (var i = 0; i < spans.length && !link; i++) {
            if (spans[i].getAttribute('isgmr') == 'true') link = spans[i];
        }
        return link;
    },

    // The help of a mode that applies to a word (a function), or null.
    _help: function(mode, word) {
        var activity = this._activityExtenderId ? $find(this._activityExtenderId) : null;
        var ids = (word.getAttribute('xid') || '*').split('*');
        var self = this, audio = word.getAttribute('audio'), link;
        var open = function(owner) {
            var links = activity ? activity.getLinks(owner) : null;
            return links && links.length && links[0] ? function() { activity.openLink(owner, links[0].ActivityId); } : null;
        };
        switch (mode) {
            case 'conjugation': return word.getAttribute('conj') == 'True' ? open(ids[0]) : null;
            case 'pronunciation': return word.getAttribute('pron') == 'True' ? open(ids[1]) : null;
            case 'sound': return audio ? function() { self._play(audio); } : null;
            case 'translation': return word.getAttribute('trans') ? function() { self._showTranslation(word); } : null;
            case 'grammar':
                link = this._grammarLink(word);
                return link && activity ? function() { activity.openLink(link.getAttribute('sid'), link.getAttribute('lid')); } : null;
        }
        return null;
    },

    _play: function(url) {
        if (typeof(sp_play) == 'function') {
            sp_play(url);
            return;
        }
        if (!this._audio) this._audio = document.body.appendChild(document.createElement('audio'));
        this._audio.setAttribute('src', url);
        var played = this._audio.play();
        if (played && played['catch']) played['catch'](function() { });
    },

    // The popup shown under a word (the translation, the menu), hidden by the next mouse press outside it.
    _show: function(word, content, css) {
        this._hide();
        var popup = this._popup = document.createElement('div');
        popup.className = css || '';
        popup.style.position = 'absolute';
        popup.style.zIndex = 1000;
        popup.appendChild(content);
        var bounds = Sys.UI.DomElement.getBounds(word);
        popup.style.left = bounds.x + 'px';
        popup.style.top = (bounds.y + bounds.height) + 'px';
        document.body.appendChild(popup);
    },

    _hide: function() {
        if (this._popup && this._popup.parentNode) this._popup.parentNode.removeChild(this._popup);
        this._popup = null;
    },

    _onMouseDown: function(e) {
        for (var node = e.target; node; node = node.parentNode) {
            if (node == this._popup) return;
        }
        this._hide();
    },

    _showTranslation: function(word) {
        var text = [word.getAttribute('nf'), word.getAttribute('cate').replace(/^\s+|\s+$/g, ''), word.getAttribute('trans'), word.getAttribute('comt')];
        for (var i = text.length - 1; i >= 0; i--) {
            if (!text[i]) text.splice(i, 1);
        }
        var content = document.createElement('span');
        content.appendChild(document.createTextNode(text.join(' - ')));
        this._show(word, content);
    },

    _onContextMenu: function(e) {
        if (this._disableContextualHelpOnWord || (this._mode != 1 && this._mode != 2)) return;
        var word = this._find(e.target, 'isword');
        if (!word) return;
        var list = document.createElement('ul');
        var entries = [['sound', this._listenText], ['pronunciation', this._pronounceText], ['conjugation', this._conjugateText], ['grammar', this._grammarLinksText]];
        for (var i = 0; i < entries.length; i++) {
            var help = this._help(entries[i][0], word);
            if (!help) continue;
            var item = document.createElement('li'), link = document.createElement('a'), text = document.createElement('span');
            link.href = 'javascript:void(0);';
            text.appendChild(document.createTextNode(entries[i][1] || ''));
            link.appendChild(text);
            item.appendChild(link);
            list.appendChild(item);
            $addHandler(link, 'click', Function.createCallback(Function.createDelegate(this, function(event, context) {
                event.preventDefault();
                this._hide();
                context();
            }), help));
        }
        if (!list.firstChild) return;
        e.preventDefault();
        this._show(word, list, this._cssMenu);
    },

    getMode: function() {
        return this._currentMode;
    },

    setMode: function(mode) {
        if (this._disableContextualHelpOnWord) return;
        var words = this._words(this._currentMode);
        for (var i = 0; i < words.length && this._cssWordWithHelpInMode; i++) {
            Sys.UI.DomElement.removeCssClass(words[i], this._cssWordWithHelpInMode);
        }
        this._currentMode = mode;
        words = mode ? this._words(mode) : [];
        for (i = 0; i < words.length && this._cssWordWithHelpInMode; i++) {
            Sys.UI.DomElement.addCssClass(words[i], this._cssWordWithHelpInMode);
        }
        if (mode && !this._leaveHandler) {
            var self = this;
            // A click does the mode's help on the word clicked, and leaves the mode.
            this._leaveHandler = function(e) {
                var current = self._currentMode;
                var word = current == 'grammar' ? self._grammarLink(e.target) : self._find(e.target, 'isword');
                var help = word ? self._help(current, word) : null;
                if (help) help();
                window.setTimeout(function() { self.setMode(null); }, 0);
            };
            window.setTimeout(function() { $addHandler(document, 'click', self._leaveHandler); }, 0);
        } else if (!mode && this._leaveHandler) {
            $removeHandler(document, 'click', this._leaveHandler);
            this._leaveHandler = null;
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior, ['mode', 'separator', 'cssMenu',
    'cssWordWithHelp', 'cssWordWithHelpInMode', 'listenText', 'pronounceText', 'conjugateText', 'grammarLinksText',
    'activityExtenderId', 'disableContextualHelpOnWord']);
Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
