// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithCheck.Script.ProposalItemWithCheckBehavior.js: client control of
// ProposalItemWithCheck (a proposal of a several-choice question, with its check box and label), registered as
// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior; not in the first commit, written from the
// control. Clicking the input chooses the proposal through its group; the input shows whether it is selected.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.callBaseMethod(this, 'initialize');
        var input = $get(this._radioID);
        if (input) $addHandler(input, 'click', Function.createDelegate(this, this.choose));
    },

    select: function(selected) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.callBaseMethod(this, 'select', [selected]);
        var input = $get(this._radioID);
        if (input) input.checked = selected;
    },

    setEnable: function(enable) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.callBaseMethod(this, 'setEnable', [enable]);
        var input = $get(this._radioID);
        if (input) input.disabled = !enable;
    },

    getText: function() {
        var text = $get(this._radioTextID);
        return text ? (text.textContent || text.innerText || '') : '';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior, ['itemLiCss', 'fatherControlID', 'fatherActivityID', 'enableRadioCss', 'disableRadioCss', 'enableRadioTextCss', 'disableRadioTextCss',
    'selectRadioTextCss', 'unselectRadioTextCss', 'initialCss', 'badCss', 'goodCss', 'normalCss', 'solutionCss', 'finishedCss', 'rightCss',
    'radioID', 'radioTextID']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithCheckBehavior', Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
