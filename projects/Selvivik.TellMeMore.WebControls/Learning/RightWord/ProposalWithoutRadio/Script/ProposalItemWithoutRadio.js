// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalWithoutRadio.Script.ProposalItemWithoutRadio.js: client
// control of ProposalItemWithoutRadio (a proposal shown as its text alone, see its template: the right word with
// recognition, where the proposal is said, not clicked), registered as
// Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio; not in the first commit, written from the
// control. A correction marks the proposal and its text (initialCss, goodCss, badCss, solutionCss).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio.prototype = {
    mark: function(state) {
        Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio.callBaseMethod(this, 'mark', [state]);
        var text = $get(this._radioTextId);
        if (text) text.className = (state && this['_' + state + 'Css']) || this._initialCss || '';
    },

    getText: function() {
        var text = $get(this._radioTextId);
        return text ? (text.textContent || text.innerText || '') : '';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio, ['initialCss',
    'badCss', 'goodCss', 'normalCss', 'solutionCss', 'finishedCss', 'evenDisableSelectedCss', 'oddDisableSelectedCss', 'radioTextId']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalItemWithoutRadio', Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
