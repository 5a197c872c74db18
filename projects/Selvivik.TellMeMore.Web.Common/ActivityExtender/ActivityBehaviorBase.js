// Selvivik.TellMeMore.Web.Common.ActivityExtender.ActivityBehaviorBase.js: client behaviour of ActivityExtender,
// registered as Selvivik.Web.WebControls.ActivityBehaviorBase; not in the first commit, written from the extender.
// It posts the activity's moves back to the extender (RaisePostBackEvent: "goToNext", "nextSubActivity|n"), opens the
// links of the words (linkWindowUrl?openerid=pageHistoryId&linkownerid=…&linkid=…, read back by TrainingPageControl
// .LoadLinkActivity), shows the activity id when showActivityId is set, and hands each sub-activity response
// (ActivityCallbackResponse) to the toolbar (Tags), the activity information (Tracking) and the next buttons.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ActivityBehaviorBase = function(element) {
    Selvivik.Web.WebControls.ActivityBehaviorBase.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.ActivityBehaviorBase.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ActivityBehaviorBase.callBaseMethod(this, 'initialize');
        if (this._showActivityId && this._activityIdElementId) {
            var element = $get(this._activityIdElementId);
            if (element) element.innerHTML = this._activityId;
        }
        this._linkList = this._parse(this._links) || [];
        this._linkOwnerList = this._parse(this._linkOwners) || [];
    },

    _parse: function(text) {
        if (!text) return null;
        return typeof(text) == 'string' ? Sys.Serialization.JavaScriptSerializer.deserialize(text) : text;
    },

    postBack: function(argument) {
        __doPostBack(this._uniqueId, argument);
    },

    goToNext: function() {
        this.postBack(this._nextEventName);
    },

    nextSubActivity: function(index) {
        this.postBack(this._nextSubAcitvityEventName + '|' + index);
    },

    // Opens the link of an owner (a word, a sentence, the activity) in the link window.
    openLink: function(linkOwnerId, linkId) {
        if (!this._linkWindowUrl) return;
        // A link's ActivityId comes in the page's links as a SelvivikId ({ Value: … }); the link window looks it up by value.
        if (linkId && linkId.Value !== undefined) linkId = linkId.Value;
        var url = this._linkWindowUrl + (this._linkWindowUrl.indexOf('?') < 0 ? '?' : '&')
            + this._openerUrlKey + '=' + encodeURIComponent(this._pageHistoryId)
            + '&' + this._linkOwnerIdUrlKey + '=' + encodeURIComponent(linkOwnerId)
            + '&' + this._linkIdUrlKey + '=' + encodeURIComponent(linkId);
        window.open(url, this._linkIframeId);
    },

    getLinks: function(linkOwnerId) {
        for (var i = 0; i < this._linkOwnerList.length; i++) {
            if (this._linkOwnerList[i] == linkOwnerId) return this._linkList[i];
        }
        return null;
    },

    // The components of the page of a client type (the toolbar, the activity information, the next button).
    _components: function(typeName) {
        var type = Type.parse(typeName);
        var found = [];
        if (!type) return found;
        var components = Sys.Application.getComponents();
        for (var i = 0; i < components.length; i++) {
            if (type.isInstanceOfType(components[i])) found.push(components[i]);
        }
        return found;
    },

    onSubActivityResponse: function(response) {
        if (!response) return;
        if (response.LinkOwners) {
            for (var i = 0; i < response.LinkOwners.length; i++) {
                var at = Array.indexOf(this._linkOwnerList, response.LinkOwners[i]);
                if (at < 0) {
                    this._linkOwnerList.push(response.LinkOwners[i]);
                    this._linkList.push(response.Links[i]);
                } else {
                    this._linkList[at] = response.Links[i];
                }
            }
        }
        var i, list;
        if (response.Tags) {
            list = this._components('Selvivik.Web.WebControls.Toolbar');
            for (i = 0; i < list.length; i++) list[i].updateTags(response.Tags);
        }
        if (response.Tracking) {
            list = this._components('Selvivik.TellMeMore.WebControls.ActivityInformation');
            for (i = 0; i < list.length; i++) list[i].updateTracking(response.Tracking);
        }
        if (response.HighlightNextDifferentTypeActivity && this._nextDifferentActivityFeatureId) {
            var feature = $get(this._nextDifferentActivityFeatureId);
            if (feature) feature.className = this._nextDifferentActivityFeatureHighLightCss;
        }
        list = this._components('Selvivik.TellMeMore.WebControls.ActivityNextButtonBehavior');
        for (i = 0; i < list.length; i++) {
            if (response.Tracking && response.Tracking.Completed) list[i].setHighlight(true);
            if (response.HighlightNextDifferentTypeActivity) list[i].set_highlightNextTypeActivity(true);
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ActivityBehaviorBase, ['openerUrlKey', 'linkIframeId',
    'linkOwnerIdUrlKey', 'linkIdUrlKey', 'nextEventName', 'nextSubAcitvityEventName', 'activityTitleClientId',
    'allSubActivityId', 'showActivityId', 'activityIdElementId', 'activityId', 'nextDifferentActivityFeatureId',
    'nextDifferentActivityFeatureCss', 'nextDifferentActivityFeatureHighLightCss', 'uniqueId', 'links', 'linkOwners',
    'linkWindowUrl', 'pageHistoryId', 'activityControlId']);
Selvivik.Web.WebControls.ActivityBehaviorBase.registerClass('Selvivik.Web.WebControls.ActivityBehaviorBase', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
