// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.PronunciationSentence.PronunciationSentenceSubActivity.js: client control of
// PronunciationSentenceSubActivityControl, registered as Selvivik.Web.WebControls.PronunciationSentenceSubActivity; not in the first commit, written
// from the control and its processor. The pupil records with the page's speech recognition (SpeechRecognitionBehavior1,
// which this sub-activity joins as its activity): a recognition (score, index, bad word, curves) is sent to the
// processor (recoChangedEventName: the score, the bad word's index, the recording's history index and the target score) and its curves drawn beside the model's (soundCurveCtlId); a recording that ends in error
// (no recognition engine: a device of the desktop window) shows the microphone error of the speech recognition message
// box (speechRecoMessageBoxId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.PronunciationSentenceSubActivity = function(element) {
    Selvivik.Web.WebControls.PronunciationSentenceSubActivity.initializeBase(this, [element]);
    this._history = 0;
};

Selvivik.Web.WebControls.PronunciationSentenceSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.PronunciationSentenceSubActivity.callBaseMethod(this, 'initialize');
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var reco = $find('SpeechRecognitionBehavior1');
            if (reco) reco.set_ActivityBehaviorId(this.get_id());
        }));
    },

    onRecognition: function(index, score, badWordIndex, curves) {
        this._history = Math.min(this._history + 1, this._maxHistoryCount || 99);
        var history = this._history;
        this.callback(this._recoChangedEventName, this._recoArguments(index, score, badWordIndex, history), function(result) {
            var curvesBox = this.$(this._soundCurveCtlId);
            if (curvesBox && typeof(sc_draw_generic) == 'function') sc_draw_generic('SoundCurvesUser', '', curves, score >= this._targetScore ? this._goodCurveColor : this._naturalCurveColor);
        });
    },

    // The arguments of recoChangedEventName, in the order the processor reads them.
    _recoArguments: function(index, score, badWordIndex, history) {
        return [score, badWordIndex, history, this._targetScore];
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.PronunciationSentenceSubActivity, ['activityInformationAreaId', 'recoId', 'soundCurveCtlId', 'sentenceBoxCtlId', 'naturalCurveColor', 'goodCurveColor', 'targetScore', 'recoChangedEventName', 'maxHistoryCount', 'speechRecoMessageBoxId']);
Selvivik.Web.WebControls.PronunciationSentenceSubActivity.registerClass('Selvivik.Web.WebControls.PronunciationSentenceSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

// The word's and the phoneme's pronunciation (WordPronunciationSubActivityControl, registered as Selvivik.Web.WebControls
// .WordPronunciationSubActivity; PronunciationPhonemeSubActivityControl, registered as Selvivik.Web.WebControls
// .PronunciationPhonemeSubActivity) work the same way; only the arguments their processors read differ: the word's the
// score, the recognized index, the recording's history index, the sub-activity's index and the target score; the phoneme's
// the score, the tries, the recording's history index, the word's index, the chosen box and the target score. This file
// is embedded under their resource names (…WordPronunciation.WordPronunciationSubActivity.js,
// …PronunciationPhoneme.PronunciationPhonemeSubActivity.js) too. The phoneme's recording is in its second step: the step
// tabs and the continue buttons show their step (divStepOne1, divStepTwo2), its screen helper (divscreenHelper1/2) and
// catchphrase, the tabs swapping the classes the control gives them (selected, unselected).
Selvivik.Web.WebControls.WordPronunciationSubActivity = function(element) {
    Selvivik.Web.WebControls.WordPronunciationSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.WordPronunciationSubActivity.prototype = {
    _recoArguments: function(index, score, badWordIndex, history) {
        return [score, index, history, this.getSubActivityDataIndex(), this._targetScore];
    }
};
Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordPronunciationSubActivity, ['soundPlayerInsertScript', 'instructionLabelId', 'sentenceBoxID', 'headerToolbarID', 'graphData', 'audio', 'instructionConstantContent', 'recoThreshold']);
Selvivik.Web.WebControls.WordPronunciationSubActivity.registerClass('Selvivik.Web.WebControls.WordPronunciationSubActivity', Selvivik.Web.WebControls.PronunciationSentenceSubActivity);

Selvivik.Web.WebControls.PronunciationPhonemeSubActivity = function(element) {
    Selvivik.Web.WebControls.PronunciationPhonemeSubActivity.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.PronunciationPhonemeSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.PronunciationPhonemeSubActivity.callBaseMethod(this, 'initialize');
        var one = this.$(this._tmmInstructionStepOneId), two = this.$(this._tmmInstructionStepTwoId);
        this._tabClasses = [one ? one.className : '', two ? two.className : ''];
        this.onButtonClick(this._tmmInstructionStepOneId, function() { this.showStep(1); });
        var ids = [this._tmmInstructionStepTwoId, this._tmmContinueToStepTwoleftId, this._tmmContinueToStepTwoId, this._tmmContinueToStepTworightId];
        for (var i = 0; i < ids.length; i++) this.onButtonClick(ids[i], function() { this.showStep(2); });
    },

    showStep: function(step) {
        var one = this.$(this._tmmInstructionStepOneId), two = this.$(this._tmmInstructionStepTwoId), label = this.$(this._lblInstructionsId);
        if (one) one.className = this._tabClasses[step - 1];
        if (two) two.className = this._tabClasses[2 - step];
        if (label) label.innerHTML = step == 1 ? this._instructionStepOneContent : this._instructionStepTwoContent;
        $get('divStepOne1').style.display = $get('divscreenHelper1').style.display = step == 1 ? 'block' : 'none';
        $get('divStepTwo2').style.display = $get('divscreenHelper2').style.display = step == 2 ? 'block' : 'none';
    },

    _recoArguments: function(index, score, badWordIndex, history) {
        return [score, history, history, String(index), index, this._targetScore];
    }
};
Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.PronunciationPhonemeSubActivity, ['tmmToolbarID', 'tmmInstructionStepOneId', 'tmmInstructionStepTwoId', 'tmmContinueToStepTwoId', 'tmmContinueToStepTwoleftId', 'tmmContinueToStepTworightId', 'lblInstructionsId', 'instructionStepOneContent', 'instructionStepTwoContent', 'videoControlBarId', 'ipaChar', 'ipaCharColor', 'tmmPhoneticWordChooseBoxId', 'tmmPhoneticWordBoxId', 'phoneticWordChooseBoxChangeGetHistory', 'tmmPhoneticWordChooseBoxList', 'mediumReference', 'activityInformation', 'videoComponent', 'videoControlWidth', 'videoControlHeight']);
Selvivik.Web.WebControls.PronunciationPhonemeSubActivity.registerClass('Selvivik.Web.WebControls.PronunciationPhonemeSubActivity', Selvivik.Web.WebControls.PronunciationSentenceSubActivity);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
