// Selvivik.TellMeMore.Web.Objects.UserControls.SystemManagement.UserOptions.UserOptions.js: client control of
// UserOptionsUserControl, registered as Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions; not in the
// first commit, written from the control. Each option is saved through the callback extender (callbackExtenderId, a
// BasePageBehavior of UserOptionsProcessor) with the arguments "OptionsType name|value"; the processor answers
// {type, value} and the option's label shows the new value. The save buttons start inactive: a new name, or another
// item of an option's radio buttons, makes them work. An option's content shows while its
// collapsible panel is expanded. The tunnel (discovery) mode button switches the mode.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.SystemManagement');

Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions = function(element) {
    Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.initializeBase(this, [element]);
    this._activeButtons = {};
};

Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.prototype = {
    // The option containers, the collapsible panels and the callback extender may be created after this control
    // (their descriptors come in later script blocks of the page): it joins them once the page has run them.
    initialize: function() {
        Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.callBaseMethod(this, 'initialize');
        window.setTimeout(Function.createDelegate(this, this._join), 0);
    },

    _join: function() {
        var userName = document.getElementsByName('username')[0];
        if (userName) {
            $addHandler(userName, 'keyup', Function.createDelegate(this, function() {
                this._activate(this._userNameSaveButtonId, userName.value.length > 0);
            }));
        }
        this._onSave(this._userNameSaveButtonId, function() { return ['UserName', userName ? userName.value : '']; }, this._userNameLabelId, this._cpeUserNameId);
        this._onSave(this._speechRecoSaveButtonId, function() { return ['SpeechReco', $find(this._speechRecoLevelContainerId).get_selectedIndex()]; }, this._speechRecoLevelLabelId, this._cpeSpeechRecoId);
        this._onSave(this._rulesSaveButtonId, function() { return ['Rules', $find(this._rulesContainerId).get_selectedIndex()]; }, this._rulesLabelId, this._cpeRulesId);
        this._followPanel(this._cpeUserNameId, this._userNameContentId);
        this._followPanel(this._cpeSpeechRecoId, this._speechRecoContentId);
        this._followPanel(this._cpeRulesId, this._rulesContentId);
        this._followPanel(this._cpeInterfaceLanguageId, this._interfaceLanguageContentId);
        this._onChange(this._speechRecoLevelContainerId, this._speechRecoSaveButtonId);
        this._onChange(this._rulesContainerId, this._rulesSaveButtonId);
        this._onChange(this._interfaceLanguageContainerId, this._interfaceLanguageSaveButtonId);
        var tunnelModeButton = $get(this._tunnelModeSaveButtonId);
        if (tunnelModeButton) {
            $addHandler(tunnelModeButton, 'click', Function.createDelegate(this, this._switchTunnelMode));
        }
    },

    // Makes an option's save button work (or not); the interface language's button keeps its own link.
    _activate: function(buttonId, active) {
        this._activeButtons[buttonId] = active;
        var button = $get(buttonId);
        if (button) {
            button.className = button.className.replace(/^disabledbuttonIcon$/, 'buttonIcon');
            if (buttonId == this._interfaceLanguageSaveButtonId) {
                return;
            }
            button.disabled = !active;
        }
    },

    // An option's content panel stands in a hidden list item that shows while the panel is expanded.
    _followPanel: function(panelId, contentId) {
        var panel = $find(panelId);
        var content = $get(contentId);
        if (panel && content) {
            panel.add_propertyChanged(function() {
                content.parentNode.style.display = panel.get_collapsed() ? 'none' : '';
            });
        }
    },

    _onChange: function(containerId, buttonId) {
        var container = $find(containerId);
        if (container) {
            container.add_selectedIndexChanged(Function.createDelegate(this, function() { this._activate(buttonId, true); }));
        }
    },

    _onSave: function(buttonId, getArguments, labelId, panelId) {
        var button = $get(buttonId);
        if (!button) {
            return;
        }
        $addHandler(button, 'click', Function.createDelegate(this, function(e) {
            e.preventDefault();
            if (!this._activeButtons[buttonId]) {
                return;
            }
            this._save(getArguments.call(this), Function.createDelegate(this, function(result) {
                $get(labelId).innerHTML = result.value;
                this._activate(buttonId, false);
                var panel = $find(panelId);
                if (panel && panel.collapsePanel) {
                    panel.collapsePanel();
                }
            }));
        }));
    },

    _save: function(eventArguments, onSaved) {
        $find(this._callbackExtenderId).callback('UpdateOptions', eventArguments, function(response) {
            if (response && response.Result && typeof(response.Result.value) !== 'undefined') {
                onSaved(response.Result);
            }
        });
    },

    _switchTunnelMode: function(e) {
        e.preventDefault();
        var discoveryMode = !this._discoveryMode;
        $find(this._callbackExtenderId).callback('UpdateOptions', ['TunnelMode', discoveryMode], Function.createDelegate(this, function() {
            this._discoveryMode = discoveryMode;
            $get(this._tunnelModeSaveButtonId).getElementsByTagName('span')[0].innerHTML =
                discoveryMode ? this._tunnelModeSaveButtonAltText : this._tunnelModeSaveButtonText;
        }));
    }
};

(function(type, names) {
    for (var i = 0; i < names.length; i++) {
        (function(name) {
            type.prototype['get_' + name] = function() { return this['_' + name]; };
            type.prototype['set_' + name] = function(value) { this['_' + name] = value; };
        })(names[i]);
    }
})(Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions, ['callbackExtenderId', 'cpeUserNameId',
    'userNameHeaderId', 'userNameContentId', 'userNameSaveButtonId', 'userNameLabelId', 'cpeSpeechRecoId',
    'speechRecoHeaderId', 'speechRecoContentId', 'speechRecoSaveButtonId', 'speechRecoLevelContainerId',
    'speechRecoLevelLabelId', 'speechRecoStatusContainerId', 'cpeRulesId', 'rulesHeaderId', 'rulesContentId',
    'rulesSaveButtonId', 'rulesContainerId', 'rulesLabelId', 'cpeInterfaceLanguageId', 'interfaceLanguageHeaderId',
    'interfaceLanguageContentId', 'interfaceLanguageSaveButtonId', 'interfaceLanguageContainerId',
    'interfaceLanguageSwitchId', 'tunnelModeSaveButtonId', 'tunnelModeSaveButtonText', 'tunnelModeSaveButtonAltText',
    'discoveryMode']);
Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.registerClass('Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
