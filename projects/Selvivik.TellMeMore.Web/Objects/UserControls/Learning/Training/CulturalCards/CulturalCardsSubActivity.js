// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.CulturalCards.CulturalCardsSubActivity.js: client
// control of CulturalCardsSubActivity, registered as Selvivik.Web.WebControls.CulturalCardsSubActivity; not in the first
// commit, written from the control and CulturalCardsSubActivityProcessor. The card has a summary and a complete tab
// (summaryCardsId, completeCardsId, with their texts scriptSummaryTextId, scriptCompleteTextId): the tab chosen shows
// its text, takes the current class (currentOption / unCurrentOption) and is sent to the processor
// (tabSelectedEventName, the tab's index: 0 summary, 1 complete), which keeps it; the tab's sound (summarySound,
// completeSound) plays with the page's sound player where the card has sound; the theme button (showThemeMenuId) opens
// the themes menu (themeMenuClientId), whose items open the other cards; the more-information button
// (moreInfoButtonID) shows or hides the script header (displayUpClass / displayDownClass).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.CulturalCardsSubActivity = function(element) {
    Selvivik.Web.WebControls.CulturalCardsSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.CulturalCardsSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.CulturalCardsSubActivity.callBaseMethod(this, 'initialize');
        var self = this;
        var tabs = [this._summaryCardsId, this._completeCardsId];
        for (var i = 0; i < tabs.length; i++) {
            var tab = this.$(tabs[i]);
            if (tab) $addHandler(tab, 'click', Function.createCallback(function(e, index) { e.preventDefault(); self.selectTab(index); }, i));
        }
        var theme = this.$(this._showThemeMenuId);
        if (theme && this._themeMenuClientId) {
            $addHandler(theme, 'click', function(e) {
                e.preventDefault();
                Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(self._themeMenuClientId);
            });
        }
        var more = this.$(this._moreInfoButtonID);
        if (more) {
            $addHandler(more, 'click', function(e) {
                e.preventDefault();
                var header = self.$(self._scriptHeaderId);
                if (!header) return;
                var up = header.style.display != 'none';
                header.style.display = up ? 'none' : 'block';
                more.className = up ? self._displayDownClass : self._displayUpClass;
            });
        }
        this._showTab(this._currentCardType == 1 || this._currentCardType == 'Complete' ? 1 : 0);
    },

    _showTab: function(index) {
        var tabs = [this._summaryCardsId, this._completeCardsId], texts = [this._scriptSummaryTextId, this._scriptCompleteTextId];
        for (var i = 0; i < tabs.length; i++) {
            var tab = this.$(tabs[i]), text = this.$(texts[i]);
            if (tab) tab.className = i == index ? this._currentOption : this._unCurrentOption;
            if (text) text.style.display = i == index ? 'block' : 'none';
        }
        this._tab = index;
    },

    // the toolbar's text translation item (the activity control names it): the card's texts change language
    // (cultrualCardsTranslateInformation: each text and, under the name ending in T, its counterpart), the hidden
    // field keeping the language shown for the postbacks (true: the interface language)
    _doTranslation: function() {
        var hidden = this.$(this._isInterfaceLanguageHiddenID), texts = this._cultrualCardsTranslateInformation;
        if (typeof(texts) == 'string') texts = Sys.Serialization.JavaScriptSerializer.deserialize(texts || '{}');
        // the activity control shows the interface language first
        this._courseShown = !this._courseShown;
        var suffix = this._courseShown ? 'T' : '';
        if (hidden) hidden.value = this._courseShown ? 'false' : 'true';
        var fields = { ImageTitle: this._imageTitleId, ThemeTitle: this._themeTitleId, CulturalCardTitle: this._culturalCardTitleId,
            SummaryInformation: this._scriptSummaryTextId, DetailInformation: this._scriptCompleteTextId };
        for (var name in fields) {
            var element = this.$(fields[name]);
            if (element && texts && texts[name + suffix] != null) element.innerHTML = texts[name + suffix];
        }
    },

    selectTab: function(index) {
        this._showTab(index);
        this.callback(this._tabSelectedEventName, [index]);
        var sound = index == 0 ? this._summarySound : this._completeSound;
        if (this._hasSound && sound && typeof(sp_play) == 'function') sp_play(sound);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.CulturalCardsSubActivity, ['showThemeMenuId', 'headerToolBarID',
    'moreInfoButtonID', 'isInterfaceLanguageHiddenID', 'currentCardType', 'hasSound', 'displayUpClass', 'displayDownClass',
    'currentOption', 'unCurrentOption', 'imageTitleId', 'themeTitleId', 'culturalCardTitleId', 'summaryCardsId',
    'completeCardsId', 'scriptHeaderId', 'scriptSummaryTextId', 'scriptCompleteTextId', 'selectedThemeLabelId',
    'mediumImageReference', 'summarySound', 'completeSound', 'cultrualCardsTranslateInformation', 'themeMenuClientId',
    'themeMenuTClientId', 'tabSelectedEventName', 'activityInformationClientId', 'videoControlId']);
Selvivik.Web.WebControls.CulturalCardsSubActivity.registerClass('Selvivik.Web.WebControls.CulturalCardsSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
