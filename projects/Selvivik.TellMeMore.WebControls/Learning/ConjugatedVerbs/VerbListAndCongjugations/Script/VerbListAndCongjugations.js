// Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.VerbListAndCongjugations.Script.VerbListAndCongjugations.js:
// client control of VerbListAndCongjugations; not in the first commit, written from the control. A verb of the list
// (verbItemIdArray; its id in the item's "VerbValue" attribute, as the control renders it) clicked asks its conjugations
// through the conjugated verbs control (conjugatedVerbsControlId); the list is rebuilt from the verbs a level or a
// search gives (showVerbs) and the conjugations shown in conjugationsId (showConjugations); the moods and tenses menu
// shows one tense or all (ShowDetailConjugations, ShowSelectedItemText, as ConjugatedVerbControl).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations.callBaseMethod(this, 'initialize');
        if (Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses) Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.initDropDown(this);
        var ids = this._verbItemIdArray ? this._verbItemIdArray.split(',') : [];
        for (var i = 0; i < ids.length; i++) this._bindItem($get(ids[i]));
    },

    _bindItem: function(item) {
        if (!item) return;
        $addHandler(item, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            this._select(item);
            var control = $find(this._conjugatedVerbsControlId);
            if (control) control.verbChanged(item.getAttribute('VerbValue'));
        }));
    },

    _select: function(item) {
        var list = $get(this._verbListId), items = list ? list.children : [];
        for (var i = 0; i < items.length; i++) items[i].className = items[i] == item ? this._verbItemSelectedCss : this._verbItemAlternativeCss;
    },

    showVerbs: function(verbs, verbIds) {
        var list = $get(this._verbListId);
        if (!list) return;
        list.innerHTML = '';
        var texts = verbs ? verbs.split(',') : [], ids = verbIds ? verbIds.split(',') : [];
        for (var i = 0; i < texts.length; i++) {
            var item = document.createElement('li');
            item.setAttribute('VerbValue', ids[i]);
            item.className = i == 0 ? this._verbItemSelectedCss : this._verbItemAlternativeCss;
            item.appendChild(document.createTextNode(texts[i]));
            list.appendChild(item);
            this._bindItem(item);
        }
        var first = $get(this._searchResultTextFirstId);
        if (first && this._searchResultText) first.innerHTML = this._searchResultText.replace('{0}', texts.length);
    },

    showConjugations: function(html) {
        var conjugations = $get(this._conjugationsId), area = this.get_element().querySelector('.conjugate');
        if (!conjugations && area && html != null) {
            // no verb was shown at first: the conjugations' list is made where the control renders it
            conjugations = document.createElement('dl');
            conjugations.id = this._conjugationsId;
            conjugations.className = 'conjugations';
            area.appendChild(conjugations);
        }
        // no verb (null): no conjugations, as the control renders none without its verb
        if (conjugations) conjugations.innerHTML = html || '';
    },

    ShowDetailConjugations: function(tenseId) {
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.showTense(this, String(tenseId));
    },

    ShowSelectedItemText: function(text) {
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.showText(this, text);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations, ['searchResultText',
    'defaultMoodAndTenseText', 'conjugatedVerbsControlId', 'dropdownMenuId', 'searchResultTextFirstId', 'searchResultTextSecondId',
    'currentSelectVerbId', 'verbItemIdArray', 'conjugationsId', 'popupMenuId', 'tenseIdArray', 'verbItemSelectedCss',
    'verbItemAlternativeCss', 'verbListId', 'dropMenuNormalCss', 'dropMenuRolloverCss', 'dropMenuSelectedCss', 'colonText']);
Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations.registerClass('Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
