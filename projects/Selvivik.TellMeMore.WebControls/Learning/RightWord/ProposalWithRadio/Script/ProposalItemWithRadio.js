// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithRadio.Script.ProposalItemWithRadio.js: client control
// of ProposalItemWithRadio (a proposal with a radio button and its label, see its template), registered as
// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio; not in the first commit, written from the
// control. Clicking the radio chooses the proposal; a disabled proposal's radio is disabled.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.callBaseMethod(this, 'initialize');
        var radio = $get(this.__radioId);
        if (radio) {
            $addHandler(radio, 'click', Function.createDelegate(this, this.choose));
        }
    },

    select: function(selected) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.callBaseMethod(this, 'select', [selected]);
        var radio = $get(this.__radioId);
        if (radio) radio.checked = selected;
    },

    setEnable: function(enable) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.callBaseMethod(this, 'setEnable', [enable]);
        var radio = $get(this.__radioId);
        if (radio) radio.disabled = !enable;
    },

    getText: function() {
        var text = $get(this._radioTextId);
        return text ? (text.textContent || text.innerText || '') : '';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio, ['enableRadioCss',
    'disableRadioCss', 'enableRadioTextCss', 'disableRadioTextCss', 'initialCss', 'badCss', 'goodCss', 'normalCss',
    'solutionCss', 'finishedCss', '_radioId', 'radioTextId']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithRadio', Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
