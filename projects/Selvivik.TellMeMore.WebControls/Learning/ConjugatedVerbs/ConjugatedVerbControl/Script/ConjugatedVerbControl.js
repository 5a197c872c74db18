// Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.ConjugatedVerbControl.Script.ConjugatedVerbControl.js:
// client control of ConjugatedVerbControl (the conjugation of one verb); not in the first commit, written from the
// control. Its drop-down (dropdownMenuId) opens the moods and tenses menu (popupMenuId), whose items call
// ShowDetailConjugations(tenseId) (-1: every tense) and ShowSelectedItemText(text): the tense blocks (tenseIdArray)
// other than the one chosen are hidden, and the drop-down shows the choice.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses = {
    initDropDown: function(control) {
        var dropDown = $get(control._dropdownMenuId);
        if (!dropDown) return;
        $addHandler(dropDown, 'click', function(e) {
            e.preventDefault();
            Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(control._popupMenuId);
            dropDown.className = control._dropMenuSelectedCss || dropDown.className;
        });
    },

    showTense: function(control, tenseId) {
        var ids = control._tenseIdArray ? control._tenseIdArray.split(',') : [];
        for (var i = 0; i < ids.length; i++) {
            var block = $get(ids[i]);
            // a bare mood id shows the mood's tenses, a "mood_tense" key that tense
            if (block) block.style.display = tenseId == '-1' || ids[i] == tenseId || (tenseId.indexOf('_') < 0 && ids[i].indexOf(tenseId + '_') == 0) ? '' : 'none';
        }
    },

    showText: function(control, text) {
        var dropDown = $get(control._dropdownMenuId);
        if (!dropDown) return;
        var span = dropDown.getElementsByTagName('span')[0] || dropDown;
        span.innerHTML = text;
        dropDown.className = control._dropMenuNormalCss || dropDown.className;
    }
};

Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl.callBaseMethod(this, 'initialize');
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.initDropDown(this);
    },

    ShowDetailConjugations: function(tenseId) {
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.showTense(this, String(tenseId));
    },

    ShowSelectedItemText: function(text) {
        Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbTenses.showText(this, text);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl, ['dropdownMenuId', 'popupMenuId',
    'tenseIdArray', 'dropMenuNormalCss', 'dropMenuRolloverCss', 'dropMenuSelectedCss']);
Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
