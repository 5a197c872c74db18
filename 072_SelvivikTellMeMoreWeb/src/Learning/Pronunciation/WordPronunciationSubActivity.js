// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordPronunciation.WordPronunciationSubActivity.js: client control of
// WordPronunciationSubActivityControl, registered as Selvivik.Web.WebControls.WordPronunciationSubActivity; not in the first commit, written
// from the control and its processor. The pupil records with the page's speech recognition (SpeechRecognitionBehavior1,
// which this sub-activity joins as its activity): a recognition (score, index, bad word, curves) is sent to the
// processor (recoChangedEventName: the score, the recognized index, the recording's history index, the bad word's index and the target score) and its curves drawn beside the model's (soundCurveCtlId); a recording that ends in error
// (no recognition engine: a device of the desktop window) shows the microphone error of the speech recognition message
// box (speechRecoMessageBoxId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WordPronunciationSubActivity = function(element) {
    Selvivik.Web.WebControls.WordPronunciationSubActivity.initializeBase(this, [element]);
    this._history = 0;
};

Selvivik.Web.WebControls.WordPronunciationSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WordPronunciationSubActivity.callBaseMethod(this, 'initialize');
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var reco = $find('SpeechRecognitionBehavior1');
            if (reco) reco.set_ActivityBehaviorId(this.get_id());
        }));
    },

    onRecognition: function(index, score, badWordIndex, curves) {
        this._history = Math.min(this._history + 1, this._maxHistoryCount || 99);
        var history = this._history;
        this.callback(this._recoChangedEventName, [score, index, history, badWordIndex, this._targetScore], function(result) {
            var curvesBox = this.$(this._soundCurveCtlId);
            if (curvesBox && typeof(sc_draw_generic) == 'function') sc_draw_generic('SoundCurvesUser', '', curves, score >= this._targetScore ? this._goodCurveColor : this._naturalCurveColor);
        });
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordPronunciationSubActivity, ['soundPlayerInsertScript', 'instructionLabelId', 'sentenceBoxID', 'headerToolbarID', 'speechRecoMessageBoxId', 'graphData', 'audio', 'instructionConstantContent', 'recoId', 'soundCurveCtlId', 'activityInformationAreaId', 'naturalCurveColor', 'goodCurveColor', 'targetScore', 'recoThreshold', 'recoChangedEventName', 'maxHistoryCount']);
Selvivik.Web.WebControls.WordPronunciationSubActivity.registerClass('Selvivik.Web.WebControls.WordPronunciationSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
