// Selvivik.TellMeMore.WebControls.Learning.SentencePractice.ActivityExtender.SentencePracticeActivityExtender.js: client behaviour of
// SentencePracticeActivityExtender, registered as Selvivik.Web.WebControls.SentencePracticeActivityExtender; not in the first
// commit, written from the extender. It is the GrammarPracticeActivityExtender (whose script the extender requires): the
// elements that open the grammar sheets open the activity's first link in the link window.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.SentencePracticeActivityExtender = function(element) {
    Selvivik.Web.WebControls.SentencePracticeActivityExtender.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.SentencePracticeActivityExtender.registerClass('Selvivik.Web.WebControls.SentencePracticeActivityExtender', Selvivik.Web.WebControls.GrammarPracticeActivityExtender);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
