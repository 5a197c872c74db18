// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueExpressionWithoutRecoSubActivity.js:
// client control of DialogueExpressionWithoutRecoSubActivityControl, registered as Selvivik.Web.WebControls
// .DialogueExpressionWithoutRecoSubActivity; not in the first commit, written from the control and
// DialogueExpressionWithoutRecoSubActivityProcessor. The pupil says his line by clicking one of the answers: its sounds
// are played and getSolution is sent with the sub-activity's index and the answer's index; the processor records that
// answer (corrected and tracked: the first answer is the right one) and answers with the computer's reply to it, which
// ends the turn.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity = function(element) {
    Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity.prototype = {
    onAnswerSelected: function(index) {
        if (this._finished) return;
        var list = this.getList();
        this.finish();
        list.playAudio(list.getAudios(index));
        this.getSolution([this.getSubActivityDataIndex(), index], function(result) {
            this.showReply(index, this.parse(result));
        });
    }
};

Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity.registerClass('Selvivik.Web.WebControls.DialogueExpressionWithoutRecoSubActivity', Selvivik.Web.WebControls.DialogueSubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
