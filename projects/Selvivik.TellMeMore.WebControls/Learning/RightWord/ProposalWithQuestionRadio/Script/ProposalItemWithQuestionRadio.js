// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithQuestionRadio.Script.ProposalItemWithQuestionRadio.js: client control of
// ProposalItemWithQuestionRadio (a proposal of a one-choice question, with its radio button and label), registered as
// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio; not in the first commit, written from the
// control. Clicking the input chooses the proposal through its group; the input shows whether it is selected.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.callBaseMethod(this, 'initialize');
        var input = $get(this.__radioId);
        if (input) $addHandler(input, 'click', Function.createDelegate(this, this.choose));
    },

    select: function(selected) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.callBaseMethod(this, 'select', [selected]);
        var input = $get(this.__radioId);
        if (input) input.checked = selected;
    },

    setEnable: function(enable) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.callBaseMethod(this, 'setEnable', [enable]);
        var input = $get(this.__radioId);
        if (input) input.disabled = !enable;
    },

    getText: function() {
        var text = $get(this._radioTextId);
        return text ? (text.textContent || text.innerText || '') : '';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio, ['itemLiCss', 'enableRadioCss', 'disableRadioCss', 'enableRadioTextCss', 'disableRadioTextCss', 'selectRadioTextCss',
    'unselectRadioTextCss', 'initialCss', 'badCss', 'goodCss', 'normalCss', 'solutionCss', 'finishedCss', 'rightCss', '_radioId', 'radioTextId']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithQuestionRadio', Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
