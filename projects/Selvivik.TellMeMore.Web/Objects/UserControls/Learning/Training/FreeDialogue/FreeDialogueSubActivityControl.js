// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.FreeDialogue.FreeDialogueSubActivityControl.js: client
// control of FreeDialogueSubActivityControl, registered as Selvivik.Web.WebControls.FreeDialogueSubActivityControl; not
// in the first commit, written from the control, its markup and FreeDialogueSubActivityProcessor. The situation
// (contextEventName: ContextEntity Text, AudioMedium) opens at the start when enableDisplayContextDefault says so and
// with the context button (contextDropDownControlId). The dialogue starts with firstDialogueEventName (the
// sub-activity's index, item 0): a DialogueItem (SubActivityIndex, DialogueItemIndex, Questions, Vocabulary,
// Suggestions, HasSuggestionByMachineCheck) whose messages (ActorReplyResource) are shown, the narrator's (ActorType 13,
// OverSender) in the voice-over, the last character's in the interlocutor and its balloon (speechBallonFlag), and
// played in turn by the player (audioControlId), which plays them again on request; the suggestions are listed,
// unfolded when the processor says the pupil needs them. The pupil answers by speaking: the page's speech recognition
// (SpeechRecognitionBehavior1) gets the patterns (Vocabulary, "!---!" between them, and the empty pattern last) and
// hands its result to onRecognition, sent as recoChangedEventName (sub-activity index, item index, pattern index or
// emptyPatternFlag, recoThreshold, sound id, score), which answers the next DialogueItem; a recording that ends in error
// (no recognition engine: a device of the desktop window) shows the microphone error of the message box
// (speechRecoMessageBoxId). A message IsTheLastSentence ends the dialogue: its script (scriptEventName, ScriptItems)
// is shown in the script container (scriptContainerId) with the script's instruction, and read item by item with the
// script's player (scriptAudioControlId).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.FreeDialogueSubActivityControl = function(element) {
    Selvivik.Web.WebControls.FreeDialogueSubActivityControl.initializeBase(this, [element]);
    this._scriptIndex = -1;
};

Selvivik.Web.WebControls.FreeDialogueSubActivityControl.OverSender = 13;
Selvivik.Web.WebControls.FreeDialogueSubActivityControl.VocabularySeparator = '!---!';

Selvivik.Web.WebControls.FreeDialogueSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.FreeDialogueSubActivityControl.callBaseMethod(this, 'initialize');
        Sys.Application.add_load(Function.createDelegate(this, this._start));
    },

    _start: function() {
        if (this._started) return;
        this._started = true;
        var menu = $find(this._contextDropDownControlId), audio = $find(this._audioControlId);
        var scriptAudio = $find(this._scriptAudioControlId), script = $find(this._scriptControlId);
        if (menu) menu.add_click(Function.createDelegate(this, this.toggleContext));
        if (audio) audio.add_ended(Function.createDelegate(this, this._onMessagesPlayed));
        if (scriptAudio) {
            scriptAudio.add_play(Function.createDelegate(this, function() { this.playScript(Math.max(this._scriptIndex, 0), true); }));
            scriptAudio.add_pause(Function.createDelegate(this, this._pauseScript));
            scriptAudio.add_stop(Function.createDelegate(this, function() { this._pauseScript(); this._selectScript(-1); }));
            scriptAudio.add_previous(Function.createDelegate(this, function() { this.playScript(Math.max(this._scriptIndex - 1, 0), false); }));
            scriptAudio.add_next(Function.createDelegate(this, function() { this.playScript(this._scriptIndex + 1, false); }));
        }
        if (script) script.add_itemClick(Function.createDelegate(this, function(sender, args) { this.playScript(args.index, false); }));
        if (this._enableDisplayContextDefault) this.showContext();
        this.callback(this._firstDialogueEventName, [this.getSubActivityDataIndex(), 0], this._showDialogue);
    },

    // The situation, asked for once.
    showContext: function() {
        var show = function(context) {
            var control = $find(this._contextControlId), menu = $find(this._contextDropDownControlId);
            if (control) {
                control.setContext(context.Text);
                control.show();
            }
            if (menu) menu.setActive(true);
            if (context.AudioMedium && typeof(sp_play_free_dialog) == 'function') sp_play_free_dialog(context.AudioMedium);
        };
        if (this._context) {
            show.call(this, this._context);
        } else {
            this.callback(this._contextEventName, null, function(context) {
                this._context = context;
                show.call(this, context);
            });
        }
    },

    hideContext: function() {
        var control = $find(this._contextControlId), menu = $find(this._contextDropDownControlId);
        if (control) control.hide();
        if (menu) menu.setActive(false);
    },

    toggleContext: function() {
        var control = $find(this._contextControlId);
        if (control && control.isShown()) this.hideContext(); else this.showContext();
    },

    _showDialogue: function(item) {
        if (!item) return;
        this._item = item;
        var questions = item.Questions || [], sounds = [], voiceover = [], last = null;
        for (var i = 0; i < questions.length; i++) {
            var question = questions[i];
            if (question.IsTheLastSentence) {
                this._ended = true;
                continue;
            }
            if (question.ActorType == Selvivik.Web.WebControls.FreeDialogueSubActivityControl.OverSender) {
                voiceover.push(question.MessageText);
            } else {
                last = question;
            }
            if (question.AudioMedium) sounds.push(question.AudioMedium);
        }
        var voice = $find(this._voiceoverControlId), interlocutor = $find(this._interlocutorControlId);
        var balloon = $find(this._speechBalloonControlId), suggestion = $find(this._suggestionControlId);
        var menu = $find(this._contextDropDownControlId), audio = $find(this._audioControlId);
        if (voice) {
            voice.setText(voiceover.join('<br/>'));
            if (voiceover.length) voice.show(); else voice.hide();
        }
        if (interlocutor && last) {
            interlocutor.setInterlocutor(last.ActorPicture, last.ActorRole, last.ActorFirstName);
            interlocutor.show();
            interlocutor.setActive(true);
        }
        if (balloon) {
            balloon.setText(last ? last.MessageText : '');
            balloon.setVisible(!!(this._speechBallonFlag && last));
        }
        if (suggestion) {
            suggestion.setSuggestions(item.Suggestions || []);
            suggestion.setVisible(!!(item.Suggestions && item.Suggestions.length));
            suggestion.setUnfolded(!!item.HasSuggestionByMachineCheck);
        }
        if (menu) menu.setVisible(true);
        var reco = $find('SpeechRecognitionBehavior1');
        if (reco) reco.set_Vocabulary(item.Vocabulary ? item.Vocabulary + Selvivik.Web.WebControls.FreeDialogueSubActivityControl.VocabularySeparator + this._emptyPattern : this._emptyPattern);
        this._setUserTurn(false);
        if (audio) {
            audio.setSound(sounds);
            audio.setDisplay(sounds.length > 0);
            audio.play();
        }
        if (!sounds.length) this._onMessagesPlayed();
    },

    // Once the messages are played it is the pupil's turn (or the script's, after the last one).
    _onMessagesPlayed: function() {
        var interlocutor = $find(this._interlocutorControlId);
        if (interlocutor) interlocutor.setActive(false);
        if (this._ended) {
            this.showScript();
        } else {
            this._setUserTurn(true);
        }
    },

    _setUserTurn: function(turn) {
        var name = this.$(this._avatarUserNameId);
        if (name) name.className = turn ? this._avatarUserNameHighlightCss : this._avatarUserNameNormalCss;
    },

    // The engine's result: the index of the pattern recognised among the Vocabulary's (the empty pattern last).
    onRecognition: function(index, score, badWordIndex, curves) {
        if (!this._item || this._ended) return;
        var count = this._item.Vocabulary ? this._item.Vocabulary.split(Selvivik.Web.WebControls.FreeDialogueSubActivityControl.VocabularySeparator).length : 0;
        var pattern = index >= 0 && index < count ? index : this._emptyPatternFlag;
        this.callback(this._recoChangedEventName, [this._item.SubActivityIndex, this._item.DialogueItemIndex, pattern,
            this._recoThreshold, '', Math.round(score || 0)], this._showDialogue);
    },

    onRecordingError: function() {
        var box = $find(this._speechRecoMessageBoxId);
        if (box) box.showMicroError();
    },

    // The script of the dialogue, in place of the dialogue.
    showScript: function() {
        this.callback(this._scriptEventName, null, function(items) {
            var script = $find(this._scriptControlId), container = this.$(this._scriptContainerId);
            var dialogue = this.$(this._dialogueContainerId), instruction = this.$(this._instructionId);
            this._scriptItems = items || [];
            if (script) {
                script.setItems(this._scriptItems);
                script.show();
            }
            if (container) container.style.display = 'block';
            if (dialogue) dialogue.style.display = 'none';
            if (instruction && this._scriptInstructionValue) instruction.innerHTML = this._scriptInstructionValue;
            this.hideContext();
            this._selectScript(-1);
        });
    },

    _selectScript: function(index) {
        this._scriptIndex = index;
        var script = $find(this._scriptControlId), scriptAudio = $find(this._scriptAudioControlId);
        if (script) script.select(index);
        if (scriptAudio) scriptAudio.setProgress(index + 1, (this._scriptItems || []).length);
    },

    // Plays the script's item at index; going on (play) plays the next ones after it.
    playScript: function(index, goOn) {
        var items = this._scriptItems || [], scriptAudio = $find(this._scriptAudioControlId);
        if (index >= items.length) {
            this._pauseScript();
            return;
        }
        this._selectScript(index);
        this._scriptGoesOn = goOn;
        if (scriptAudio) scriptAudio.setPlaying(!!goOn);
        if (!items[index].AudioUrl || typeof(sp_play_free_dialog) != 'function') return;
        var audio = sp_play_free_dialog(items[index].AudioUrl);
        if (!this._scriptEndedHandler) {
            this._scriptEndedHandler = Function.createDelegate(this, function() {
                if (this._scriptGoesOn && this._scriptItems) this.playScript(this._scriptIndex + 1, true);
            });
            $addHandler(audio, 'ended', this._scriptEndedHandler);
        }
    },

    _pauseScript: function() {
        this._scriptGoesOn = false;
        if (typeof(sp_pause_free_dialog) == 'function') sp_pause_free_dialog();
        var scriptAudio = $find(this._scriptAudioControlId);
        if (scriptAudio) scriptAudio.setPlaying(false);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.FreeDialogueSubActivityControl, ['audioControlId',
    'contextDropDownControlId', 'contextControlId', 'veilControlId', 'interlocutorControlId', 'suggestionControlId',
    'speechBalloonControlId', 'playContainerId', 'scriptTitleId', 'dialogueContainerId', 'avatarUserNameId',
    'avatarUserNameHighlightCss', 'avatarUserNameNormalCss', 'avatarControlId', 'scriptControlId', 'scriptContainerId',
    'scriptAudioControlId', 'voiceoverControlId', 'activityInfoId', 'instructionId', 'helpOnScreenId',
    'scriptInstructionValue', 'scriptScreenDetailValue', 'recoChangedEventName', 'contextEventName', 'firstDialogueEventName',
    'scriptEventName', 'recoThreshold', 'speechBallonFlag', 'enableDisplayContextDefault', 'speechRecoMessageBoxId',
    'emptyPattern', 'emptyPatternFlag']);
Selvivik.Web.WebControls.FreeDialogueSubActivityControl.registerClass('Selvivik.Web.WebControls.FreeDialogueSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
