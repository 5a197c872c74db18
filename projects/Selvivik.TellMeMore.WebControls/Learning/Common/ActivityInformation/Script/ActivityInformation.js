// Selvivik.TellMeMore.WebControls.Learning.Common.ActivityInformation.Script.ActivityInformation.js: client control of
// ActivityInformation, registered as Selvivik.TellMeMore.WebControls.ActivityInformation; not in the first commit,
// written from the control and its template. updateTracking(tracking) takes the Tracking of a sub-activity answer
// (ActivityTrackingResponse: CorrectionPercentText, Completed, UserHasIncorrectAnswer): once the activity is completed
// it shows the corrected state (stateImageId, stateTitleId) and the score (percentId), as the server shows it after a
// reload (SetStatus), and highlights the next button; the progress bar's cursor stands at activityPosition percent.
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.ActivityInformation = function(element) {
    Selvivik.TellMeMore.WebControls.ActivityInformation.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.ActivityInformation.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.ActivityInformation.callBaseMethod(this, 'initialize');
        var vernier = $get(this._vernierId);
        if (vernier && this._activityPosition != null) vernier.style.left = this._activityPosition + '%';
    },

    _setText: function(id, text) {
        var element = $get(id);
        if (element) element.innerHTML = text == null ? '' : text;
        return element;
    },

    updateTracking: function(tracking) {
        if (!tracking) return;
        if (tracking.CorrectionPercentText != null) {
            this._correctionPercentText = tracking.CorrectionPercentText;
            var percent = this._setText(this._percentId, tracking.CorrectionPercentText);
            if (percent && percent.parentNode) percent.parentNode.style.visibility = 'visible';
        }
        if (tracking.Completed) {
            var image = $get(this._stateImageId);
            if (image) image.className = this._correctedStateCss || '';
            this._setText(this._stateTitleId, this._correctedStateTitle);
            var next = $get(this._nextButtonId);
            if (next && this._freeModeNextButtonHighlightCss && this._navigationMode == 'Free') {
                Sys.UI.DomElement.addCssClass(next, this._freeModeNextButtonHighlightCss);
            }
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.ActivityInformation, ['freeModeNextButtonHighlightCss',
    'doneStateCss', 'undoneStateCss', 'correctedStateCss', 'stateImageId', 'nextButtonId', 'stateTitleId',
    'undoneStateTitle', 'doneStateTitle', 'correctedStateTitle', 'progressBarId', 'vernierId', 'percentTitleId', 'percentId',
    'correctionPercentText', 'activityPosition', 'navigationMode', 'isNoWrongAnswerActivity']);
Selvivik.TellMeMore.WebControls.ActivityInformation.registerClass('Selvivik.TellMeMore.WebControls.ActivityInformation', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
