// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RolePlaying.RolePlayingDubbing.RolePlayingDubbingSubActivity.js:
// client control of RolePlayingDubbingSubActivity, registered as Selvivik.Web.WebControls.RolePlayingDubbingSubActivity;
// not in the first commit, written from the control and RolePlayingDubbingSubActivityProcessor. The film (videoPath)
// plays in the page's video player (rolePlayingVideoSupportPlayerId); the pupil dubs his character's lines with the
// page's speech recognition (SpeechRecognitionBehavior1, which this sub-activity joins as its activity, with the
// line's vocabulary: recoVocabulary): a recognition of the current line is corrected by the processor
// (correctUserAnswer: the line, the score, the line's index, the target score); a recording that ends in error (no
// recognition engine: a device of the desktop window) shows the microphone error of the message box
// (speechRecoMessageBoxId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.RolePlayingDubbingSubActivity = function(element) {
    Selvivik.Web.WebControls.RolePlayingDubbingSubActivity.initializeBase(this, [element]);
    this._line = 0;
};

Selvivik.Web.WebControls.RolePlayingDubbingSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.RolePlayingDubbingSubActivity.callBaseMethod(this, 'initialize');
        if (typeof(vp_insert) == 'function' && this._rolePlayingVideoSupportPlayerId) {
            var video = vp_insert(this._rolePlayingVideoSupportPlayer, this._rolePlayingVideoSupportPlayerId, 354, 316);
            if (video && this._videoPath) {
                video.controls = true;
                video.src = this._videoPath;
            }
        }
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var reco = $find('SpeechRecognitionBehavior1');
            if (reco) reco.set_ActivityBehaviorId(this.get_id());
        }));
    },

    onRecognition: function(index, score, badWordIndex, curves) {
        var line = this._line;
        this.correctUserAnswer([line, score, line, this._targetScore], function() {
            this._line++;
        });
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.RolePlayingDubbingSubActivity, ['listenshortinstruction',
    'listenlonginstruction', 'characterimage', 'videoPath', 'UserIndex', 'CharacterIndex', 'scriptTimeUser', 'scriptTimeVideo',
    'scriptInfor', 'scriptTextVideo', 'scriptTextUser', 'recoVocabulary', 'recoVocabularyTime', 'targetScore', 'scriptTime',
    'scriptText', 'activityInfoId', 'speechRecoMessageBoxId', 'rolePlayingVideoSupportPlayer', 'rolePlayingVideoSupportPlayerId',
    'instructionId', 'helpOnScreenId']);
Selvivik.Web.WebControls.RolePlayingDubbingSubActivity.registerClass('Selvivik.Web.WebControls.RolePlayingDubbingSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
