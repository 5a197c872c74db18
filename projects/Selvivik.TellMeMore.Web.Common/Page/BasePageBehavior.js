// Selvivik.TellMeMore.Web.Common.Page.BasePageBehavior.js: client behaviour of BasePageExtender, registered as
// Selvivik.Web.WebControls.BasePageBehavior; not in the first commit, written from the extender. Its callbacks go to
// the extender's processor (a BasePageCallbackProcessor) with the environment "history point key|host id" that
// BasePageCallbackProcessor.GetEnvironmentArgument reads: pageHistoryId, then this behaviour's id (the extender's
// ClientID, under which the extender stores the processor's state). The master page's heartbeat calls
// callback('heartbeat', null, null) on it every minute. A failed callback sends the page to exceptionPageUrl, where
// the processor's OnError has cached the exception.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.BasePageBehavior = function(element) {
    Selvivik.Web.WebControls.BasePageBehavior.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.BasePageBehavior.prototype = {
    getEnvironment: function() {
        return (this._pageHistoryId || '') + '|' + this.get_id();
    },

    callback: function(eventName, eventArguments, onSuccess, onError) {
        var exceptionPageUrl = this._exceptionPageUrl;
        Selvivik.Web.WebControls.BasePageBehavior.callBaseMethod(this, 'callback', [eventName, eventArguments, onSuccess,
            onError || function(response) {
                if (response && exceptionPageUrl) {
                    window.location.href = exceptionPageUrl;
                }
            }]);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.BasePageBehavior, ['pageHistoryId', 'exceptionPageUrl', 'siteTheme', 'cssType']);
Selvivik.Web.WebControls.BasePageBehavior.registerClass('Selvivik.Web.WebControls.BasePageBehavior', Selvivik.Web.WebControls.BehaviorBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
