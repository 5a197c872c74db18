// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.AudioAndPDAExports.Script.GuidedModeAudioAndPDA.js:
// client controls of the export dialogues that the Loader page loads (ExportsBaseScriptUserControl):
// GuidedModeAudioAndPDA (the sequences of the level, checkboxes of GuidedModeDataList), FreeModeAudio (the topics of
// the thematic workshop) and PDA (the PDA export of the sequences posted as "ids"); not in the first commit, written
// from the controls and LoaderProcessor. The export starts through the page's extender (pageExtenderId) with the
// LoaderProcessor events ExportAudioForSequences, ExportAudioForTopics or ExportPDAForSequences ("export", the ids
// joined by ','); its answer "processId;" + Process ("id;state;count;step;maxStep;item|state|step|maxStep|url;…") is
// polled with GetExportProcess ("get", processId) and shown as a progress bar with a stop button (CancelExportProcess)
// until the state is Done; each item's file is then offered for download at downloadBasePath (MediumHandler.ashx)
// followed by the item's URL ("?type=export&processId=…&filename=…").
Type.registerNamespace('Selvivik.Web.WebControls');

// The dialogues are script user controls, whose scripts the page may load before the control bases (BehaviorBase.js):
// they stand on Sys.UI.Control and make their own accessors.
Selvivik.Web.WebControls.addExportProperties = function(type, names) {
    for (var i = 0; i < names.length; i++) {
        (function(name) {
            type.prototype['get_' + name] = function() { return this['_' + name]; };
            type.prototype['set_' + name] = function(value) { this['_' + name] = value; };
        })(names[i]);
    }
};

Selvivik.Web.WebControls.ExportDialogue = function(element) {
    Selvivik.Web.WebControls.ExportDialogue.initializeBase(this, [element]);
    this._timer = null;
    this._processId = null;
};

Selvivik.Web.WebControls.ExportDialogue.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ExportDialogue.callBaseMethod(this, 'initialize');
        var boxes = this._getBoxes();
        for (var i = 0; i < boxes.length; i++) {
            if (this._exportItemId && boxes[i].value == this._exportItemId) boxes[i].checked = true;
        }
    },

    dispose: function() {
        if (this._timer) window.clearTimeout(this._timer);
        Selvivik.Web.WebControls.ExportDialogue.callBaseMethod(this, 'dispose');
    },

    _getBoxes: function() {
        var inputs = this.get_element().getElementsByTagName('input'), boxes = [];
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].type == 'checkbox' && inputs[i].value && inputs[i].value != 'on') boxes.push(inputs[i]);
        }
        return boxes;
    },

    getSelectedIds: function() {
        var boxes = this._getBoxes(), ids = [];
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].checked) ids.push(boxes[i].value);
        }
        return ids;
    },

    _getExtender: function() {
        var extender = $find(this._pageExtenderId);
        if (extender) return extender;
        var components = Sys.Application.getComponents();
        for (var i = 0; i < components.length; i++) {
            if (Selvivik.Web.WebControls.BasePageBehavior && Selvivik.Web.WebControls.BasePageBehavior.isInstanceOfType(components[i])) return components[i];
        }
        return null;
    },

    // The area of the dialogue that shows the export's progress, warning and download links.
    _getPanel: function() {
        if (!this._panel) {
            this._panel = document.createElement('div');
            this._panel.className = 'exportProgress';
            this.get_element().appendChild(this._panel);
        }
        return this._panel;
    },

    _showWarning: function() {
        this._getPanel().innerHTML = '';
        var warning = document.createElement('div');
        warning.className = 'warning';
        warning.appendChild(document.createTextNode(this._warningText || ''));
        this._getPanel().appendChild(warning);
    },

    startExport: function(eventName, ids) {
        if (!ids || ids.length == 0 || this._processId) {
            if (!this._processId) this._showWarning();
            return;
        }
        var extender = this._getExtender();
        if (!extender) return;
        extender.callback(eventName, ['export', ids.join(',')], Function.createDelegate(this, this._onProcess));
    },

    _onProcess: function(response) {
        var parts = (response && response.Result ? response.Result : '').split(';');
        this._processId = parts[0];
        var process = { state: parts[2], step: parseInt(parts[4], 10) || 0, maxStep: parseInt(parts[5], 10) || 0, items: [] };
        for (var i = 6; i < parts.length; i++) {
            var item = parts[i].split('|');
            process.items.push({ id: item[0], state: item[1], url: item[4] });
        }
        this._show(process);
        if (process.state == 'Done' || process.state == '2' || process.state == 'Canceled' || process.state == '4') {
            return;
        }
        this._timer = window.setTimeout(Function.createDelegate(this, function() {
            this._timer = null;
            this._getExtender().callback('GetExportProcess', ['get', this._processId], Function.createDelegate(this, this._onProcess));
        }), 1000);
    },

    _show: function(process) {
        var panel = this._getPanel();
        panel.innerHTML = '';
        var done = process.state == 'Done' || process.state == '2';
        var bar = document.createElement('progress');
        bar.max = process.maxStep || 1;
        bar.value = done ? bar.max : Math.min(process.step, bar.max);
        panel.appendChild(bar);
        if (!done) {
            var stop = document.createElement('a');
            stop.href = 'javascript:void(0)';
            stop.className = 'button stopExport';
            stop.appendChild(document.createTextNode(this._stopButtonText || ''));
            $addHandler(stop, 'click', Function.createDelegate(this, this.stopExport));
            panel.appendChild(stop);
            return;
        }
        if (this._pdaSuccessText) {
            var title = document.createElement('div');
            title.appendChild(document.createTextNode(this._pdaSuccessText));
            panel.appendChild(title);
        }
        for (var i = 0; i < process.items.length; i++) {
            if (!process.items[i].url) continue;
            var url = process.items[i].url;
            var link = document.createElement('a');
            link.className = 'download';
            link.href = /^(https?:|\/)/.test(url) ? url : url.charAt(0) == '?' ? this._downloadBasePath + url : this._downloadBasePath + '?processid=' + encodeURIComponent(this._processId) + '&type=export&filename=' + encodeURIComponent(url);
            link.appendChild(document.createTextNode(this._downloadLinkText || url));
            panel.appendChild(link);
        }
    },

    stopExport: function() {
        if (this._timer) {
            window.clearTimeout(this._timer);
            this._timer = null;
        }
        // the dialogue closes once the cancel is answered: a window closed before aborts the callback
        if (this._processId) {
            this._getExtender().callback('CancelExportProcess', ['get', this._processId], Function.createDelegate(this, this.closeDialogue));
        }
    },

    closeDialogue: function() {
        if (window.opener) {
            window.close();
        } else {
            this.get_element().style.display = 'none';
        }
    }
};

Selvivik.Web.WebControls.addExportProperties(Selvivik.Web.WebControls.ExportDialogue, ['pageExtenderId', 'exportType', 'exportItemId',
    'downloadLinkText', 'downloadBasePath', 'stopButtonText', 'warningText', 'pdaMaxFilesLimit', 'pdaSuccessText', 'ids']);
Selvivik.Web.WebControls.ExportDialogue.registerClass('Selvivik.Web.WebControls.ExportDialogue', Sys.UI.Control);

// The sequences of the guided mode: audio through the callback; PDA on the PDA dialogue, to which the chosen sequences
// are posted (PDA.SequenceIds reads the form's "ids"); no more than pdaMaxFilesLimit sequences go to a PDA.
Selvivik.Web.WebControls.GuidedModeAudioAndPDA = function(element) {
    Selvivik.Web.WebControls.GuidedModeAudioAndPDA.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.GuidedModeAudioAndPDA.prototype = {
    exportAudio: function() {
        this.startExport('ExportAudioForSequences', this.getSelectedIds());
    },

    exportPDA: function() {
        var ids = this.getSelectedIds();
        var limit = parseInt(this._pdaMaxFilesLimit, 10);
        if (ids.length == 0 || (limit > 0 && ids.length > limit)) {
            this._showWarning();
            return;
        }
        var form = document.createElement('form');
        form.method = 'post';
        form.action = location.pathname + '?cl=1&cp=' + encodeURIComponent('AudioAndPDAExports/PDA') + '&t=1';
        var field = document.createElement('input');
        field.type = 'hidden';
        field.name = 'ids';
        field.value = ids.join(',');
        form.appendChild(field);
        document.body.appendChild(form);
        form.submit();
    }
};
Selvivik.Web.WebControls.GuidedModeAudioAndPDA.registerClass('Selvivik.Web.WebControls.GuidedModeAudioAndPDA', Selvivik.Web.WebControls.ExportDialogue);

// The topics of the thematic workshop.
Selvivik.Web.WebControls.FreeModeAudio = function(element) {
    Selvivik.Web.WebControls.FreeModeAudio.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.FreeModeAudio.prototype = {
    exportAudio: function() {
        this.startExport('ExportAudioForTopics', this.getSelectedIds());
    }
};
Selvivik.Web.WebControls.FreeModeAudio.registerClass('Selvivik.Web.WebControls.FreeModeAudio', Selvivik.Web.WebControls.ExportDialogue);

// The PDA export of the posted sequences starts with the dialogue.
Selvivik.Web.WebControls.PDA = function(element) {
    Selvivik.Web.WebControls.PDA.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.PDA.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.PDA.callBaseMethod(this, 'initialize');
        if (this._ids) {
            Sys.Application.add_load(Function.createDelegate(this, function() {
                if (!this._processId) this.startExport('ExportPDAForSequences', this._ids.split(','));
            }));
        }
    }
};
Selvivik.Web.WebControls.PDA.registerClass('Selvivik.Web.WebControls.PDA', Selvivik.Web.WebControls.ExportDialogue);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
