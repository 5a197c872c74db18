// Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerAnimationExtender.Script.AnswerAnimationBehavior.js: client
// behaviour of AnswerAnimationExtender (on a dialogue's answer list), registered as Selvivik.TellMeMore.WebControls
// .Learning.AnswerAnimationBehavior; not in the first commit, written from the extender. animateAnswer() (the script
// that the extender's Start registers, or the sub-activity once it has the computer's answer) brings in the pupil's
// answer (answerId), raises answerAnimationFinished, then brings in the computer's answer (computerAnswerId) and
// raises computerAnswerAnimationFinished; each element fades in from transparent.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior.prototype = {
    // Fades an element in over a few steps, then runs done.
    _fadeIn: function(element, done) {
        if (!element) {
            done();
            return;
        }
        var step = 0;
        element.style.visibility = 'visible';
        element.style.opacity = '0';
        var timer = window.setInterval(function() {
            step++;
            element.style.opacity = String(step / 5);
            if (step >= 5) {
                window.clearInterval(timer);
                element.style.opacity = '';
                done();
            }
        }, 60);
    },

    _raise: function(name) {
        var handler = this.get_events().getHandler(name);
        if (handler) handler(this, { answerId: this._answerId, computerAnswerId: this._computerAnswerId });
    },

    animateAnswer: function() {
        var self = this;
        this._fadeIn($get(this._answerId), function() {
            self._raise('answerAnimationFinished');
            self._fadeIn($get(self._computerAnswerId), function() {
                self._raise('computerAnswerAnimationFinished');
            });
        });
    },

    add_answerAnimationFinished: function(handler) { this.get_events().addHandler('answerAnimationFinished', handler); },
    remove_answerAnimationFinished: function(handler) { this.get_events().removeHandler('answerAnimationFinished', handler); },
    add_computerAnswerAnimationFinished: function(handler) { this.get_events().addHandler('computerAnswerAnimationFinished', handler); },
    remove_computerAnswerAnimationFinished: function(handler) { this.get_events().removeHandler('computerAnswerAnimationFinished', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior, ['answerId', 'computerAnswerId']);
Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior.registerClass('Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
