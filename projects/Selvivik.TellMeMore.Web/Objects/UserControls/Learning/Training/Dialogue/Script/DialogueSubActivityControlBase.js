// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dialogue.Script.DialogueSubActivityControlBase.js: the
// client base of the dialogues (DialogueSubActivityControlBase, DialogueSpeechRecoSubActivityControlBase), registered as
// Selvivik.Web.WebControls.DialogueSubActivityControlBase; not in the first commit, written from the dialogue controls
// and DialogueSubActivityCallbackProcessor. At its start it runs the control's video script (vpInsertAndSet), writes its
// instruction and enables its answer list (answerListBoxId), whose onClientSelected tells it the answer the pupil
// clicks (onAnswerSelected). The processors answer with the chosen item's class (itemSelectedCss) and, for the answer that
// lets the dialogue go on, the computer's reply (DialogueSubActivityCallbackProcessor.SetGoodAnswerInfo: index, text,
// audio, itemCss, textCss, nextIndex): showReply adds it under the answer, the answer animation (animationExtenderId)
// brings both in, the reply is heard and the turn is over (the activity's next button goes on). The animation's events
// name the page functions onAnswerAnimationFinished and onComputerAnswerAnimationFinished, which hand them to the
// dialogue sub-activity of the animated list. A recording that ends in error shows the speech recognition message box's
// microphone error (speechRecoMessageBoxId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.DialogueSubActivityControlBase = function(element) {
    Selvivik.Web.WebControls.DialogueSubActivityControlBase.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.DialogueSubActivityControlBase.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.DialogueSubActivityControlBase.callBaseMethod(this, 'initialize');
        if (this._vpInsertAndSet) window.eval(this._vpInsertAndSet);
        var instruction = this.$(this._instructionLabelId);
        if (instruction && this._instructionText) instruction.innerHTML = this._instructionText;
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var list = this.getList();
            if (!list || this._listening) return;
            this._listening = true;
            list.add_onClientSelected(Function.createDelegate(this, function(sender, args) {
                this.onAnswerSelected(args.index);
            }));
            if (!this._finished) list.setEnabled(true);
        }));
    },

    getList: function() {
        return $find(this._answerListBoxId);
    },

    // The processor's Result: a JSON text (after the base's empty result) or an object.
    parse: function(result) {
        if (typeof(result) != 'string') return result || {};
        return result ? Sys.Serialization.JavaScriptSerializer.deserialize(result) : {};
    },

    // Shows a corrected answer: its class, and the computer's reply when the processor gives one.
    showReply: function(index, result) {
        var list = this.getList();
        if (!list) return;
        if (result.itemSelectedCss) list.setItemCss(index, result.itemSelectedCss);
        if (typeof(result.text) == 'undefined') return;
        list.showText(result.index);
        this._replyAudio = result.audio;
        list.showComputerAnswer(result.index, result.text, result.audio, result.itemCss, result.textCss);
        this.finish();
        var animation = $find(this._animationExtenderId);
        if (animation) {
            animation.set_answerId('ea_' + result.index);
            animation.set_computerAnswerId('ec_' + result.index);
            animation.animateAnswer();
        }
    },

    // The turn is over: no more answers nor buttons.
    finish: function() {
        this._finished = true;
        var list = this.getList();
        if (list) list.setEnabled(false);
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    onComputerAnswerAnimationFinished: function() {
        var list = this.getList();
        if (list && this._replyAudio) list.playAudio(this._replyAudio);
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.DialogueSubActivityControlBase, ['subActivityDataIndex',
    'videoPlayerExtenderId', 'audioPlayerExtenderId', 'answerListBoxId', 'animationExtenderId', 'messageLabelId',
    'messageText', 'instructionLabelId', 'instructionText', 'correctionButtonId', 'solutionButtonId', 'activityInfoId',
    'vpInsertAndSet', 'speechRecoMessageBoxId', 'recoThreshold', 'recoVocabulary']);
Selvivik.Web.WebControls.DialogueSubActivityControlBase.registerClass('Selvivik.Web.WebControls.DialogueSubActivityControlBase', Selvivik.Web.WebControls.SubActivityControlBase);

// The answer animation's events (AnswerAnimationExtender.OnClientAnswerAnimationFinished and
// OnClientComputerAnswerAnimationFinished of the dialogue templates), handed to the sub-activity of the animated list.
function dialogue_animationSubActivity(sender) {
    var listId = sender && sender.get_element ? sender.get_element().id : null, components = Sys.Application.getComponents();
    for (var i = 0; listId && i < components.length; i++) {
        if (components[i]._answerListBoxId == listId && components[i] instanceof Selvivik.Web.WebControls.DialogueSubActivityControlBase) return components[i];
    }
    return null;
}

function onAnswerAnimationFinished(sender, args) {
    var subActivity = dialogue_animationSubActivity(sender);
    if (subActivity && subActivity.onAnswerAnimationFinished) subActivity.onAnswerAnimationFinished(args);
}

function onComputerAnswerAnimationFinished(sender, args) {
    var subActivity = dialogue_animationSubActivity(sender);
    if (subActivity && subActivity.onComputerAnswerAnimationFinished) subActivity.onComputerAnswerAnimationFinished(args);
}

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
