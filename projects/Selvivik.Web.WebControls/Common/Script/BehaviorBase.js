// Selvivik.Web.WebControls.Common.Script.BehaviorBase.js: the client base of every extender (AjaxExtenderControlBase),
// registered as Selvivik.Web.WebControls.BehaviorBase; not in the first commit, written from its server control. It
// holds the callback processor the extender names (processorAssembly, processorType: ICallbackProcessorHost) and posts
// callbacks to Selvivik.Web.CallbackHandler (CallbackHandler.ashx, mapped in web.config) with the request fields it
// reads: __CALLBACKEVENTNAME, __CALLBACKPARAM (arguments URL-encoded and joined by '|'), __PROCESSORTYPE,
// __PROCESSORASSEMBLY and __ENVIRONMENTPARAMETER. The handler answers 's' or 'e' followed by the processor's response
// in JSON (Result, Tags, Error, ExceptionMessage, RequestEventName), or nothing.
Type.registerNamespace('Selvivik.Web.WebControls');

// ClientEventHandler's handlers are script text "method.newDelegate(scope, [arguments])()": defined when the page has none.
if (!Function.prototype.newDelegate) {
    Function.prototype.newDelegate = function(scope, args) {
        var method = this;
        return function() { return method.apply(scope, args || []); };
    };
}

// Adds get_name/set_name accessors over the field _name for each name, as $create sets the script descriptor's
// properties through them.
Selvivik.Web.WebControls.addProperties = function(type, names) {
    for (var i = 0; i < names.length; i++) {
        (function(name) {
            type.prototype['get_' + name] = function() { return this['_' + name]; };
            type.prototype['set_' + name] = function(value) { this['_' + name] = value; };
        })(names[i]);
    }
};

// The handler's address, beside ScriptResource.axd at the root of the application.
Selvivik.Web.WebControls.getCallbackUrl = function() {
    var scripts = document.getElementsByTagName('script');
    for (var i = 0; i < scripts.length; i++) {
        var src = scripts[i].getAttribute('src');
        var at = src ? src.indexOf('ScriptResource.axd') : -1;
        if (at >= 0) {
            return src.substr(0, at) + 'CallbackHandler.ashx';
        }
    }
    return 'CallbackHandler.ashx';
};

// Posts one callback; onSuccess(response) gets the processor's response, onError(response) the error response (or
// null when the request failed). An empty answer (no session, no processor) calls neither.
Selvivik.Web.WebControls.sendCallback = function(processorAssembly, processorType, environment, eventName, eventArguments, onSuccess, onError) {
    var args = eventArguments == null ? [] : (eventArguments instanceof Array ? eventArguments : [eventArguments]);
    var encoded = [];
    for (var i = 0; i < args.length; i++) {
        encoded.push(encodeURIComponent(args[i] == null ? '' : String(args[i])));
    }
    var body = '__CALLBACKEVENTNAME=' + encodeURIComponent(eventName)
        + '&__CALLBACKPARAM=' + encodeURIComponent(encoded.join('|'))
        + '&__PROCESSORTYPE=' + encodeURIComponent(processorType || '')
        + '&__PROCESSORASSEMBLY=' + encodeURIComponent(processorAssembly || '')
        + '&__ENVIRONMENTPARAMETER=' + encodeURIComponent(environment || '');
    var request = new Sys.Net.WebRequest();
    request.set_url(Selvivik.Web.WebControls.getCallbackUrl());
    request.set_httpVerb('POST');
    request.set_body(body);
    request.get_headers()['Content-Type'] = 'application/x-www-form-urlencoded; charset=utf-8';
    request.add_completed(function(executor) {
        if (!executor.get_responseAvailable() || executor.get_statusCode() != 200) {
            if (onError) onError(null);
            return;
        }
        var text = executor.get_responseData();
        if (!text) {
            return;
        }
        var response = Sys.Serialization.JavaScriptSerializer.deserialize(text.substr(1));
        if (text.charAt(0) == 's') {
            if (onSuccess) onSuccess(response);
        } else if (onError) {
            onError(response);
        }
    });
    request.invoke();
};

// An extender whose target control is not on the page ($get gives null) keeps a detached element.
Selvivik.Web.WebControls.BehaviorBase = function(element) {
    Selvivik.Web.WebControls.BehaviorBase.initializeBase(this, [element || document.createElement('span')]);
    this._processorAssembly = null;
    this._processorType = null;
};

Selvivik.Web.WebControls.BehaviorBase.prototype = {
    // The environment sent with each callback; extenders with page state override it.
    getEnvironment: function() {
        return '';
    },

    callback: function(eventName, eventArguments, onSuccess, onError) {
        Selvivik.Web.WebControls.sendCallback(this._processorAssembly, this._processorType, this.getEnvironment(),
            eventName, eventArguments,
            onSuccess ? Function.createDelegate(this, onSuccess) : null,
            onError ? Function.createDelegate(this, onError) : null);
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.BehaviorBase, ['processorAssembly', 'processorType']);
Selvivik.Web.WebControls.BehaviorBase.registerClass('Selvivik.Web.WebControls.BehaviorBase', Sys.UI.Behavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
