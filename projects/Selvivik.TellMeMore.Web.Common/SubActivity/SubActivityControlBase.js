// Selvivik.TellMeMore.Web.Common.SubActivity.SubActivityControlBase.js: the client base of every sub-activity control
// (SubActivityControlBase<TSubActivity>), registered as Selvivik.Web.WebControls.SubActivityControlBase; not in the
// first commit, written from its server control. The control renders no element of its own (its Render writes only
// its content), so the client object is a component named by its id (the control's ClientID): the element that its
// markup gives that id, or the "id" property that some controls send. Each event goes to
// CallbackHandler.ashx (Selvivik.Web.WebControls.sendCallback of BehaviorBase.js) for the control's processor, with
// the environment SubActivityCallbackProcessor.GetEnvironmentArgument reads: userId|trackingId|activityId|
// translationLanguage|pageHistoryId (URL-encoded)|hostClientId (the ClientID under which the control stores the
// processor's state). The answer is an ActivityCallbackResponse (Result, Tracking, Tags, Links, Error,
// ExceptionMessage); an error sends the page to exceptionPageUrl ("…?em=") with the message. The heartbeat is sent
// every heartbeatInterval milliseconds.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.SubActivityControlBase = function(element) {
    Selvivik.Web.WebControls.SubActivityControlBase.initializeBase(this);
    this._heartbeatTimer = null;
    if (element && element.id) this.set_id(element.id);
};

Selvivik.Web.WebControls.SubActivityControlBase.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.SubActivityControlBase.callBaseMethod(this, 'initialize');
        if (this._heartbeatInterval > 0) {
            this._heartbeatTimer = window.setInterval(Function.createDelegate(this, function() {
                this.callback(this._heartbeatEventName || 'heartbeat', null, null);
            }), this._heartbeatInterval);
        }
    },

    dispose: function() {
        if (this._heartbeatTimer) {
            window.clearInterval(this._heartbeatTimer);
            this._heartbeatTimer = null;
        }
        Selvivik.Web.WebControls.SubActivityControlBase.callBaseMethod(this, 'dispose');
    },

    getEnvironment: function() {
        return [this._userId, this._trackingId, this._activityId, this._translationLanguage,
            encodeURIComponent(this._pageHistoryId || ''), this.get_id()].join('|');
    },

    // Sends one event; onResult(result, response) gets the processor's Result after the activity's page has taken the
    // response (tracking, toolbar tags, links).
    callback: function(eventName, eventArguments, onResult) {
        var self = this;
        Selvivik.Web.WebControls.sendCallback(this._processorAssembly, this._processorType, this.getEnvironment(),
            eventName, eventArguments,
            function(response) {
                var activity = self._activityExtenderId ? $find(self._activityExtenderId) : null;
                if (activity && activity.onSubActivityResponse) {
                    activity.onSubActivityResponse(response);
                }
                if (onResult) onResult.call(self, response.Result, response);
            },
            function(response) {
                if (eventName == (self._heartbeatEventName || 'heartbeat')) return;
                var message = response ? (response.ExceptionMessage || response.Error || '') : '';
                if (self._exceptionPageUrl) {
                    window.location.href = self._exceptionPageUrl + encodeURIComponent(message);
                }
            });
    },

    correctUserAnswer: function(eventArguments, onResult) {
        this.callback(this._correctUserAnswerEventName, eventArguments, onResult);
    },

    getSolution: function(eventArguments, onResult) {
        this.callback(this._getSolutionEventName, eventArguments, onResult);
    },

    // The absolute index of the sub-activity's data: the control's subActivityDataIndex where it gives one, else the
    // number that ends its id (ActivityControl.LoadControls names each control "subActivity" + that index).
    getSubActivityDataIndex: function() {
        if (typeof(this._subActivityDataIndex) != 'undefined' && this._subActivityDataIndex !== null) {
            return this._subActivityDataIndex;
        }
        var match = /(\d+)$/.exec(this.get_id());
        return match ? parseInt(match[1], 10) : this._subActivityControlIndex;
    },

    // Asks the activity to show the next page of sub-activities (or the next activity after the last one).
    goToNext: function() {
        var activity = this._activityExtenderId ? $find(this._activityExtenderId) : null;
        if (activity) activity.goToNext();
    },

    // Helpers of the derived sub-activities: an element of the page, a button (SelvivikButton <a>) made active or not,
    // and a click on it that runs only while it is active. A button that its markup hides (display or visibility) is
    // shown when its click is wired unless it was made inactive before (at the sub-activity's start), else when it is
    // made active (once the pupil has given what it sends); made inactive again, it stays shown.
    $: function(id) {
        return id ? document.getElementById(id) : null;
    },

    setButtonActive: function(id, active) {
        var button = this.$(id);
        if (!button) return;
        button.setAttribute('data-active', active ? '1' : '0');
        if (active) {
            Sys.UI.DomElement.removeCssClass(button, 'disabled');
            button.style.display = button.style.visibility = '';
        } else {
            Sys.UI.DomElement.addCssClass(button, 'disabled');
        }
    },

    onButtonClick: function(id, handler) {
        var button = this.$(id);
        if (!button) return;
        var self = this;
        button.href = 'javascript:void(0)';
        if (button.getAttribute('data-active') != '0') button.style.display = button.style.visibility = '';
        $addHandler(button, 'click', function(e) {
            e.preventDefault();
            if (button.getAttribute('data-active') != '0') handler.call(self, e);
        });
    },

    // Helpers of the sub-activities whose items are dragged (the drag-and-drop extender extenderId): validate starts
    // inactive and solution active, their clicks run correct and showSolution, and once the page has created its
    // components each drop goes to onDropped (onAttached runs then).
    initDragAndDrop: function(extenderId, onDropped, onAttached) {
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, true);
        this.onButtonClick(this._correctionButtonId, this.correct);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        Sys.Application.add_load(Function.createDelegate(this, function() {
            var extender = $find(extenderId);
            if (!extender || this._attached) return;
            this._attached = true;
            extender.add_dropped(Function.createDelegate(this, onDropped));
            if (onAttached) onAttached.call(this);
        }));
    },

    // The end of a dragged sub-activity: nothing more is dragged, validate and solution go off.
    finishDragAndDrop: function(extenderId) {
        this._finished = true;
        var extender = $find(extenderId);
        if (extender) extender.set_enabled(false);
        this.setButtonActive(this._correctionButtonId, false);
        this.setButtonActive(this._solutionButtonId, false);
    },

    // The order that the sub-activities whose words are dragged into places (_panels(true), in order) send: the word
    // index of each place's word ('' for an empty place), joined by '|'.
    getDropOrder: function() {
        var places = this._panels(true), order = [];
        for (var i = 0; i < places.length; i++) {
            var items = places[i].getItemBehaviors();
            order.push(items.length ? items[0].get_destinationIndex() : '');
        }
        return order.join('|');
    },

    // A correction of those sub-activities: goodPosition and badPosition name the words (their indexes; -1 an empty
    // place, _item(index) the word) placed right or wrong, marked good or bad by the words' method setState.
    markPositions: function(result, setState) {
        var lists = { good: result.goodPosition, bad: result.badPosition };
        for (var state in lists) {
            var words = Selvivik.Web.WebControls.DragAndDropBehavior.split(lists[state]);
            for (var i = 0; i < words.length; i++) {
                var item = words[i] !== '' && parseInt(words[i], 10) >= 0 ? this._item(parseInt(words[i], 10)) : null;
                if (item) item[setState](state);
            }
        }
    },

    // Validate of those sub-activities: "s" (all right) ends them with their words marked good, else markPositions.
    correctDrop: function(setState) {
        this.setButtonActive(this._correctionButtonId, false);
        this.correctUserAnswer([this.getSubActivityDataIndex(), this.getDropOrder()], function(result) {
            if (result == 's') {
                this.finishDrop('good', setState);
            } else if (result) {
                this.markPositions(result, setState);
            }
        });
    },

    // The end of those sub-activities: the word in each place marked state by setState, then finishDragAndDrop.
    finishDrop: function(state, setState) {
        var places = this._panels(true);
        for (var i = 0; i < places.length; i++) {
            var items = places[i].getItemBehaviors();
            if (items.length) items[0][setState](state);
        }
        this.finishDragAndDrop(this._extenderId);
    },

    // Marks an element good or bad after a correction, or clears the mark (mark null).
    markElement: function(element, mark) {
        if (!element) return;
        Sys.UI.DomElement.removeCssClass(element, 'good');
        Sys.UI.DomElement.removeCssClass(element, 'bad');
        if (mark) Sys.UI.DomElement.addCssClass(element, mark);
    },

    // True when a correction (a Mistake) found no mistake; MistakeType 0 is NoMistake.
    isGood: function(result) {
        if (result == null) return false;
        if (typeof(result) == 'boolean') return result;
        var type = result.TypeOfMistake;
        return type === 0 || type === 'NoMistake' || type === 1 || type === 'DifferentButNoError' || type === 2 || type === 'DifferentButCorrect';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.SubActivityControlBase, ['processorAssembly', 'processorType',
    'exceptionPageUrl', 'subActivityControlIndex', 'userId', 'trackingId', 'activityId', 'activityExtenderId',
    'heartbeatInterval', 'correctUserAnswerEventName', 'getSolutionEventName', 'heartbeatEventName', 'translationLanguage',
    'pageHistoryId', 'toolbarId']);
Selvivik.Web.WebControls.SubActivityControlBase.registerClass('Selvivik.Web.WebControls.SubActivityControlBase', Sys.Component);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
