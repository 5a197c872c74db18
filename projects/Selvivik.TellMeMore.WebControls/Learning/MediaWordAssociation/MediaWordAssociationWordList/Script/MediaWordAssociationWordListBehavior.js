// Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociation.MediaWordAssociationWordList.Script
// .MediaWordAssociationWordListBehavior.js: client control of MediaWordAssociationWordList, registered as
// Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior; not in the first commit, written from
// the control. The words are the radio buttons of its list (wordListID, a RadioButtonList whose values are the word
// indexes); the chosen index is kept in the hidden field hWordItemID, which the control reads back (AnswerIndex), and
// handed to the sub-activity (subActivityID: onWordSelected). mark(index, css) shows a correction on a word.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior.callBaseMethod(this, 'initialize');
        var list = $get(this._wordListID);
        if (list) $addHandler(list, 'click', Function.createDelegate(this, this._onClick));
    },

    getRadios: function() {
        var list = $get(this._wordListID);
        var inputs = list ? list.getElementsByTagName('input') : [], radios = [];
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].type == 'radio') radios.push(inputs[i]);
        }
        return radios;
    },

    _onClick: function(e) {
        var radio = e.target;
        if (!radio || radio.type != 'radio' || radio.disabled) return;
        var hidden = $get(this._hWordItemID);
        if (hidden) hidden.value = radio.value;
        var subActivity = this._subActivityID ? $find(this._subActivityID) : null;
        if (subActivity && subActivity.onWordSelected) subActivity.onWordSelected(parseInt(radio.value, 10));
    },

    getSelectedIndex: function() {
        var radios = this.getRadios();
        for (var i = 0; i < radios.length; i++) {
            if (radios[i].checked) return parseInt(radios[i].value, 10);
        }
        return -1;
    },

    // The label (or the radio) of a word gets the class of a correction; null css clears the marks.
    mark: function(index, css) {
        var radios = this.getRadios();
        for (var i = 0; i < radios.length; i++) {
            var label = radios[i].nextSibling && radios[i].nextSibling.tagName == 'LABEL' ? radios[i].nextSibling : radios[i];
            if (css == null || String(radios[i].value) == String(index)) {
                label.className = css || '';
                if (css) radios[i].checked = true;
            }
        }
    },

    setEnabled: function(enabled) {
        var radios = this.getRadios();
        for (var i = 0; i < radios.length; i++) radios[i].disabled = !enabled;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior, ['displayType',
    'wordListID', 'hWordItemID', 'subActivityID']);
Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.MediaWordAssociationWordListBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
