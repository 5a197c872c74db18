// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Glossary.GlossarySubActivity.js: client control of
// GlossarySubActivityControl (glossary and key vocabulary), registered as Selvivik.Web.WebControls.GlossarySubActivity;
// not in the first commit, written from the control and GlossarySubActivityProcessor. The family and level menus
// (their items call setCurrentFamily(id, name) and setCurrentLevel(level, name)) choose the filter: the processor's
// advanced search (family, level) gives the number of words, the letters that have words and whether all can be shown;
// a letter of the alphabet (the list's hover item calls clickLetter) lists the filter's words starting with it (letter
// search: family, level, letter; in free mode, without a level, family and letter); the speed search lists the words
// starting with the text typed; the "all" button lists them all (family, level); key vocabulary lists its words at
// once. Each word (neutralForm, translations, comments, sound) is listed in the vocabulary list, its sound played by
// the page's sound player; the listed words are tracked as consulted by the processor.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.GlossarySubActivity = function(element) {
    Selvivik.Web.WebControls.GlossarySubActivity.initializeBase(this, [element]);
    this._hoverLetter = null;
};

Selvivik.Web.WebControls.GlossarySubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.GlossarySubActivity.callBaseMethod(this, 'initialize');
        this.onButtonClick(this._speedSearchButtonId, this.speedSearch);
        this.onButtonClick(this._advancedSearchButtonId, this.allSearch);
        var self = this;
        this._bindMenu(this._familyButtonId, this._familyMenuId);
        this._bindMenu(this._levelButtonId, this._levelMenuId);
        var letters = this.$(this._lettersPanelId);
        if (letters) {
            $addHandler(letters, 'mouseover', function(e) {
                var target = e.target;
                if (target && target.tagName == 'LI' && target.className != 'hover') self._hoverLetter = target.innerHTML;
            });
            $addHandler(letters, 'click', function(e) {
                var target = e.target;
                if (target && target.tagName == 'LI' && target.className != 'hover') {
                    self._hoverLetter = target.innerHTML;
                    // the all letters' item (its id's index after the bar is empty) lists all the words
                    if (target.id.split('|')[1] === '') self.allSearch(); else self.clickLetter();
                }
            });
        }
        var text = this.$(this._speedSearchTextBoxId);
        if (text) $addHandler(text, 'keydown', function(e) { if (e.keyCode == 13) { e.preventDefault(); self.speedSearch(); } });
        if (this._keyVocabularySearchEventName && !this._familyMenuId) {
            this.callback(this._keyVocabularySearchEventName, [], this._showWords);
        } else {
            this._advancedSearch();
        }
    },

    _bindMenu: function(buttonId, menuId) {
        var button = this.$(buttonId);
        if (button && menuId) {
            $addHandler(button, 'click', function(e) {
                e.preventDefault();
                Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(menuId);
            });
        }
    },

    // free mode has no level menu (the control names it in the glossary mode only; its currentLevelId is then 0)
    _isFreeMode: function() {
        return !this._levelMenuId;
    },

    _filter: function() {
        return this._isFreeMode() ? [this._currentFamilyId] : [this._currentFamilyId, this._currentLevelId];
    },

    setCurrentFamily: function(familyId, name) {
        this._currentFamilyId = familyId;
        var button = this.$(this._familyButtonId);
        if (button) button.innerHTML = '<span>' + name + '</span>';
        this._advancedSearch();
    },

    setCurrentLevel: function(level, name) {
        this._currentLevelId = level;
        var button = this.$(this._levelButtonId);
        if (button) button.innerHTML = '<span>' + name + '</span>';
        this._advancedSearch();
    },

    _advancedSearch: function() {
        this.callback(this._advancedSearchEventName, this._filter(), function(result) {
            if (!result) return;
            var count = this.$(this._initialWordsCountLabelId);
            if (count && this._totalWordsCountTemplate) count.innerHTML = this._totalWordsCountTemplate.replace('{0}', result.totalWords);
            var letters = this.$(this._lettersPanelId), items = letters ? letters.getElementsByTagName('li') : [];
            // the letters, hidden until a filter is chosen (the control keeps their place), are shown
            if (letters) letters.style.visibility = 'visible';
            var availability = result.letterAvailability || [];
            for (var i = 0; i < items.length; i++) {
                // a letter's item id ends with its index in the alphabet, that of its availability ({ Letter, Available });
                // the hover item and the all letters' item have none
                var letter = availability[items[i].id.split('|')[1]];
                if (letter) items[i].className = letter.Available === false ? 'disabled' : '';
            }
            if (result.canDisplayAllWords) this.allSearch();
        });
    },

    clickLetter: function() {
        if (!this._hoverLetter) return;
        this.callback(this._letterSearchEventName, this._filter().concat([this._hoverLetter]), this._showWords);
    },

    speedSearch: function() {
        var text = this.$(this._speedSearchTextBoxId);
        if (text && text.value) this.callback(this._speedSearchEventName, [text.value], this._showWords);
    },

    allSearch: function() {
        // the root family (all families) has an empty id; only the key vocabulary has no family at all
        if (this._currentFamilyId == null) return;
        this.callback(this._allSearchEventName, this._filter(), this._showWords);
    },

    _showWords: function(words) {
        var list = this.$(this._vocabularyListId) || this.$(this._initialListId);
        if (!list) return;
        list.innerHTML = '';
        words = words || [];
        for (var i = 0; i < words.length; i++) {
            var word = words[i], item = document.createElement('div');
            item.className = 'word';
            var form = document.createElement('span');
            form.className = 'neutralForm';
            form.innerHTML = word.neutralForm || '';
            item.appendChild(form);
            if (word.sound) {
                var sound = document.createElement('a');
                sound.className = 'sound';
                sound.href = 'javascript:void(0)';
                $addHandler(sound, 'click', Function.createCallback(function(e, url) { if (typeof(sp_play) == 'function') sp_play(url); }, word.sound));
                item.appendChild(sound);
            }
            var translations = word.translations, text = [];
            if (translations) {
                if (translations instanceof Array) text = translations; else for (var k in translations) text.push(translations[k]);
            }
            var translation = document.createElement('span');
            translation.className = 'translation';
            translation.innerHTML = text.join(', ');
            item.appendChild(translation);
            // the comments by comment type (GlossarySubActivityProcessor.GetJsonWord)
            var notes = [];
            for (var c in word.comments || {}) notes.push(word.comments[c]);
            if (notes.length) {
                var comments = document.createElement('div');
                comments.className = 'comments';
                comments.innerHTML = notes.join('<br/>');
                item.appendChild(comments);
            }
            list.appendChild(item);
        }
        var label = this.$(this._searchConditionLabelId);
        if (label && this._totalWordsCountTemplate) label.innerHTML = this._totalWordsCountTemplate.replace('{0}', words.length);
        if (!words.length && label && this._noResultTemplate) label.innerHTML = this._noResultTemplate;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.GlossarySubActivity, ['isThematicWorkshop', 'spaces', 'modeType',
    'familyMenuId', 'levelMenuId', 'speedSearchTextBoxId', 'speedSearchButtonId', 'familyButtonId', 'levelButtonId',
    'advancedSearchButtonId', 'initialListId', 'vocabularyListId', 'lettersPanelId', 'initialWordsCountLabelId',
    'initialWordsCountTemplate', 'currentFamilyId', 'currentLevelId', 'searchConditionLabelId', 'totalWordsCountTemplate',
    'familyAndLevelTemplate', 'noResultTemplate', 'speedSearchEventName', 'advancedSearchEventName', 'letterSearchEventName',
    'allSearchEventName', 'keyVocabularySearchEventName']);
Selvivik.Web.WebControls.GlossarySubActivity.registerClass('Selvivik.Web.WebControls.GlossarySubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
