// Selvivik.TellMeMore.WebControls.Learning.AudioAndPDAExports.ExportButton.Script.ExportButton.js: client control of
// ExportButton; not in the first commit, written from the control. Its click opens its menu (popupMenuExport) and
// marks the button; the menu's audio and PDA items call exportAudio and exportPDA, which open the export dialogue in
// its own window: the Loader page (appRootPath + TellMeMore/Learning/Loader.aspx) loading the export control of the
// mode (modeType: FreeMode, FreeModeTheme: AudioAndPDAExports/FreeModeAudio; GuidedMode, GuidedModeLesson:
// AudioAndPDAExports/GuidedModeAudioAndPDA) with the export type (t: ExportType Pda 1, Audio 2) and the item to export
// (sid: exportItemId).
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ExportButton = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ExportButton.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.ExportButton.prototype = {
    // The control sends its ClientID as "id" too (AjaxId), which a control takes from its element.
    set_id: function(id) {
    },

    _isFreeMode: function() {
        var mode = this._modeType;
        return mode === 0 || mode === 1 || mode == 'FreeMode' || mode == 'FreeModeTheme';
    },

    // The arrow clicked: the button shows that its menu is open until the menu closes.
    _onClickArrow: function() {
        var element = this.get_element();
        Sys.UI.DomElement.addCssClass(element, 'selected');
        var menu = $find(this._menuBehaviorId);
        if (menu && !this._menuHandler) {
            this._menuHandler = function() { Sys.UI.DomElement.removeCssClass(element, 'selected'); };
            menu.add_menuHidden(this._menuHandler);
        }
    },

    getDialogueUrl: function(exportType) {
        var control = this._isFreeMode() ? 'AudioAndPDAExports/FreeModeAudio' : 'AudioAndPDAExports/GuidedModeAudioAndPDA';
        return (this._appRootPath || '') + 'TellMeMore/Learning/Loader.aspx?cl=1&cp=' + encodeURIComponent(control)
            + '&t=' + exportType + '&sid=' + encodeURIComponent(this._exportItemId || '');
    },

    _open: function(exportType) {
        this.exportWindow = window.open(this.getDialogueUrl(exportType), 'tmmExport', 'width=760,height=560,resizable=yes,scrollbars=yes');
        return this.exportWindow;
    },

    exportAudio: function() {
        return this._open(2);
    },

    exportPDA: function() {
        return this._open(1);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ExportButton, ['modeType', 'exportItemId', 'appRootPath', 'menuBehaviorId']);
Selvivik.TellMeMore.WebControls.Learning.ExportButton.registerClass('Selvivik.TellMeMore.WebControls.Learning.ExportButton', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
