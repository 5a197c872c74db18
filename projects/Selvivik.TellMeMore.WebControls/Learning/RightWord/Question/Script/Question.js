// Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.Script.Question.js: client control of Question (a
// sentence with one blank between its left and right parts, see its template), registered as
// Selvivik.TellMeMore.WebControls.Learning.RightWord.Question; not in the first commit, written from the control.
// setAnswer(text, state) writes the word into the blank with the class of its state: 'good' (goodAnswerCss), 'bad'
// (badAnswerCss), 'solution' (solutionAnswerCss) or none (normalAnswerCss).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.Question = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.prototype = {
    // The blank: the inner span of the second part of the template.
    _getBlank: function() {
        var parts = this.get_element().childNodes;
        return parts.length > 1 && parts[1].firstChild ? parts[1].firstChild : null;
    },

    setAnswer: function(text, state) {
        var blank = this._getBlank();
        if (!blank) return;
        blank.innerHTML = '';
        blank.appendChild(document.createTextNode(text == null ? '' : text));
        var css = { good: this._goodAnswerCss, bad: this._badAnswerCss, solution: this._solutionAnswerCss }[state] || this._normalAnswerCss;
        blank.className = css || '';
        if (state) Sys.UI.DomElement.addCssClass(blank, state);
        this._answer = text;
        this.__state = state;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.Question, ['leftPart', 'rightPart',
    'answer', '_state', 'answerCss', 'normalAnswerCss', 'goodAnswerCss', 'badAnswerCss', 'solutionAnswerCss', 'fontWidth']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.Question.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.Question', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
