// Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.js: client behaviour of SpeechRecognitionExtender
// (on the SpeechRecognition panel, BehaviorID SpeechRecognitionBehavior1); not in the first commit, written from the
// extender, the panel's markup and the desktop window that carries the recognition engine (TellMeMoreBrowser). The
// engine is a device outside the page: the window listens to the record and stop buttons (RecoButtonRecord,
// RecoButtonStop) and answers through the page functions of RecoDllCtrl.js (dll_StartRecording, dll_DefineSoundLevel,
// dll_RecordingSuccess, dll_RecordingError, dll_RecoManualStop), the ActiveX and Flash components through those of
// RecoActiveXCtrl.js and RecoServerCtrl.js. A recording that no engine starts ends as the window ends a failed one, in
// dll_RecordingError: the panel shows its message (RecoMessage) and the activity (ActivityBehaviorId) is told through
// its onRecordingError, a result through onRecognition(index, score, badWordIndex, curves). With EnableCallback the
// event goes to the panel's server event too ("type;max;val;status;curves", RecoEventType OnResult 0 / OnError 1).
Type.registerNamespace('Selvivik.TellMeMore.Ajax.SpeechRecognition');

Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior = function(element) {
    Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.initializeBase(this, [element]);
    this._state = 'ready';
    this._startTimer = null;
};

Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.callBaseMethod(this, 'initialize');
        var record = $get('RecoButtonRecord'), stop = $get('RecoButtonStop'), close = $get('RecoMessageClose');
        if (record) $addHandler(record, 'click', Function.createDelegate(this, this.record));
        if (stop) $addHandler(stop, 'click', Function.createDelegate(this, this.stop));
        if (close) $addHandler(close, 'click', Function.createDelegate(this, this.hideMessage));
        this.hideMessage();
        this._setState('ready');
    },

    dispose: function() {
        if (this._startTimer) window.clearTimeout(this._startTimer);
        Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.callBaseMethod(this, 'dispose');
    },

    _setState: function(state) {
        this._state = state;
        var text = { inactive: this._InactiveState, ready: this._ReadyState, recording: this._RecordingState, evaluating: this._EvaluatingState }[state];
        var container = $get('RecoTextContainer');
        if (container && text != null) container.innerHTML = text;
        var record = $get('RecoButtonRecord'), stop = $get('RecoButtonStop'), meter = $get('RecoVuMeter');
        if (record) record.className = state == 'ready' ? 'recoButtonRecord' : 'recoButtonRecordDisabled';
        if (stop) stop.className = state == 'recording' ? 'recoButtonStop' : 'recoButtonStopDisabled';
        if (meter) meter.className = state == 'recording' ? 'recoVuMeter' : 'recoVuMeterHidden';
    },

    // Starts a recording: the engine, where there is one, starts on the same click and calls dll_StartRecording.
    record: function() {
        if (this._state != 'ready') return;
        this.hideMessage();
        this._setState('evaluating');
        this._startTimer = window.setTimeout(Function.createDelegate(this, function() {
            this._startTimer = null;
            if (this._state == 'evaluating') this.recordingError();
        }), 1500);
    },

    stop: function() {
        if (this._state == 'recording') this._setState('evaluating');
    },

    // The window has read the recording's number (RecoHistoryId) on the record click: the next one is counted up.
    startRecording: function() {
        var history = $get('RecoHistoryId');
        if (history) history.value = Number(history.value) + 1;
        if (this._startTimer) {
            window.clearTimeout(this._startTimer);
            this._startTimer = null;
        }
        this._setState('recording');
    },

    defineSoundLevel: function(level) {
        var meter = $get('RecoVuMeter');
        if (meter) meter.style.width = Math.max(0, Math.min(100, level)) + '%';
    },

    recordingSuccess: function(index, score, badWordIndex, curves) {
        this._setState('ready');
        var activity = this._ActivityBehaviorId ? $find(this._ActivityBehaviorId) : null;
        if (activity && activity.onRecognition) activity.onRecognition(index, score, badWordIndex, curves);
        this._raise('recognized', { index: index, score: score, badWordIndex: badWordIndex, curves: curves });
        this._serverEvent(0, 100, score, index, curves);
    },

    recordingError: function() {
        this._setState('ready');
        this.showMessage();
        var activity = this._ActivityBehaviorId ? $find(this._ActivityBehaviorId) : null;
        if (activity && activity.onRecordingError) activity.onRecordingError();
        this._raise('recordingError', {});
        this._serverEvent(1, 0, 0, 0, '');
    },

    manualStop: function() {
        this._setState('ready');
    },

    // Plays a recorded attempt again (by its history id; without one, "c": the current sound): the window that carries
    // the engine listens to the clicks of the panel's RecoPlayHistory element and plays the sound its class names.
    playHistorySound: function(index) {
        var element = $get('RecoPlayHistory');
        if (!element) return;
        element.className = index == null ? 'c' : String(index);
        element.click();
    },

    showMessage: function() {
        var message = $get('RecoMessage'), description = $get('RecoMessageDescription');
        if (description) description.innerHTML = this._ManualMode ? this._NothingRecognizedMessageManual : this._NothingRecognizedMessageAutomatic;
        if (message && this._DisplayMessages !== false) message.style.display = 'block';
    },

    hideMessage: function() {
        var message = $get('RecoMessage');
        if (message) message.style.display = 'none';
    },

    _raise: function(name, args) {
        var handler = this.get_events().getHandler(name);
        if (handler) handler(this, args);
    },

    add_recognized: function(handler) { this.get_events().addHandler('recognized', handler); },
    remove_recognized: function(handler) { this.get_events().removeHandler('recognized', handler); },
    add_recordingError: function(handler) { this.get_events().addHandler('recordingError', handler); },
    remove_recordingError: function(handler) { this.get_events().removeHandler('recordingError', handler); },

    _serverEvent: function(type, max, val, status, curves) {
        if (!this._EnableCallback || !this._CallbackID || typeof(WebForm_DoCallback) != 'function') return;
        WebForm_DoCallback(this._CallbackID, [type, max, val, Math.max(0, Math.min(255, status || 0)), (curves || '').replace(/;/g, ',')].join(';'),
            function() { }, null, function() { }, true);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior, ['Vocabulary',
    'VocabularyForSets', 'PulseImage', 'LoadingImage', 'NothingRecognizedMessageManual', 'NothingRecognizedMessageAutomatic',
    'LanguageID', 'Threshold', 'UseTranscriptions', 'PronunciationActivity', 'DisplayMessages', 'ManualMode', 'GenerateCurves',
    'RecoMode', 'ActiveXID', 'CallbackID', 'EnableCallback', 'ActivityBehaviorId', 'InactiveState', 'ReadyState',
    'RecordingState', 'EvaluatingState', 'Tries', 'ClientStateFieldID']);
Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.registerClass('Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior', Sys.UI.Behavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
