/*
 * Serves ASP.NET Ajax callbacks. The posted form names an assembly, a type and an event, and the
 * handler loads that type by reflection, checks that it implements ICallbackProcessor, creates it
 * and lets it handle the event with the posted argument and environment string. ProcessRequest
 * must store the argument through RaiseCallbackEvent before GetCallbackResult reads it from the
 * shared _eventArgument field. The reply is the processor's Response as JSON behind an 's' prefix,
 * or an error CallbackResponse behind an 'e' prefix. Several lookup failures instead give an empty
 * reply with no prefix.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using Selvivik.Utility;
using System.Globalization;
using Selvivik.TellMeMore.UserStateStorage;
namespace Selvivik.Web
{
    /// <summary>
    /// 回调句柄
    /// </summary>
    public class CallbackHandler : IHttpHandler, ICallbackEventHandler, IRequiresSessionState
    {       
        //Ajax回调传入的事件参数
        private const string CALLBACK_EVENT_ARGUMENT_REQUEST_KEY = "__CALLBACKPARAM";
        //Ajax回调传入事件名称
        private const string CALLBACK_EVENT_NAME_REQUEST_KEY = "__CALLBACKEVENTNAME";
        //处理回调的处理器类型名称
        private const string PROCESSOR_TYPE_REQUEST_KEY = "__PROCESSORTYPE";
        //处理回调的处理器所在的程序集的名称
        private const string PROCESSOR_ASSEMBLY_REQUEST_KEY = "__PROCESSORASSEMBLY";
        //环境变量的传输Key
        private const string ENVIRONMENT_PARAMETER_REQUEST_KEY = "__ENVIRONMENTPARAMETER";
        /// <summary>
        /// The leading character lets the client tell a success payload from an error payload
        /// before it parses the JSON that follows.
        /// </summary>
        private const string SUCESS_RESPONSE_FORMAT="s{0}";
        private const string ERROR_RESPONSE_FORMAT = "e{0}";
        private const string NOT_FIND_PROCESSOR_MESSAGE_FORMAT = "Can not find call back processor : {0}";
        private const string THE_KEY_OF_AWOKEN_USER_STATE_STORAGE = "__awokenUserStateStorage";
        private const string WAKE_UP_SESSION_KEY = "__wakeUpSessionKey"; 
        //事件参数
       private string _eventArgument ;

        #region IHttpHandler Members
       /// <summary>
       /// 是否可重用的
       /// </summary>
        public bool IsReusable { get { return true; } }
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            //接受Ajax回调回来的回调事件参数
            this.RaiseCallbackEvent(context.Request.Form[CALLBACK_EVENT_ARGUMENT_REQUEST_KEY]);

            // The argument has to be stored first, because GetCallbackResult reads it from the
            // field rather than taking it as a parameter.
            context.Response.Write(GetCallbackResult());
        }

        #endregion

        #region ICallbackEventHandler Members
        public string GetCallbackResult()
        {           
            // Declared outside the try so the catch block can still call OnError on a created
            // processor and report the event name when a later step throws.
            ICallbackProcessor processor = null;
            JavaScriptSerializer commandSerializer = new JavaScriptSerializer();          
            string processEventName = string.Empty;
            //处理事件所返回的运行结果
            try
            {
                // Without a session the request gets an empty reply, since the steps below use the
                // session and its SessionID.
                if (System.Web.HttpContext.Current.Session == null)
                {
                    return string.Empty;
                }
                // Written on every callback that has a session, before any check that can return
                // early.
                System.Web.HttpContext.Current.Session[WAKE_UP_SESSION_KEY] = WAKE_UP_SESSION_KEY;
                //取得事件名称
                string eventName = System.Web.HttpContext.Current.Request.Form[CALLBACK_EVENT_NAME_REQUEST_KEY];
                if (string.IsNullOrEmpty(eventName))
                {
                    return string.Empty;
                }

                // Stores 0 under the awoken-user-state key for this session id; this only happens
                // once an event name is present.
                UserStateStorageManager.SetObject(HttpContext.Current.Session.SessionID, THE_KEY_OF_AWOKEN_USER_STATE_STORAGE, 0);

                string processorType = System.Web.HttpContext.Current.Request.Form[PROCESSOR_TYPE_REQUEST_KEY];
                string processorAssembly = System.Web.HttpContext.Current.Request.Form[PROCESSOR_ASSEMBLY_REQUEST_KEY];
                // This is the same form value as eventName, kept in the outer variable so the
                // error response can echo it.
                processEventName = HttpContext.Current.Request.Form[CALLBACK_EVENT_NAME_REQUEST_KEY];
                System.Reflection.Assembly mediaPlayerFactoryAssemlby = UtilityFunction.GetAssembly(processorAssembly);
                if (mediaPlayerFactoryAssemlby == null)
                {
                    return string.Empty;
                }
                Type processorClass = mediaPlayerFactoryAssemlby.GetType(processorType);
                // Rejects a missing type and any type that does not implement ICallbackProcessor
                // before an instance is created.
                if (processorClass == null || !typeof(ICallbackProcessor).IsAssignableFrom(processorClass))
                {
                    return string.Empty;
                }
                processor = mediaPlayerFactoryAssemlby.CreateInstance(processorType) as ICallbackProcessor;
                if (processor == null)
                {
                    return string.Empty;
                }
                // The event name goes on the response so the client gets it back in the JSON, and
                // is also set on the processor further down.
                processor.Response.RequestEventName = processEventName;
                processor.InitializeCulture(System.Web.HttpContext.Current);
                string environment = System.Web.HttpContext.Current.Request.Form[ENVIRONMENT_PARAMETER_REQUEST_KEY];
                Log.LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "Receive Call Back: processorType {0},processorAssembly {1},eventName {2},eventArgument {3},enArg {4}", processorType, processorAssembly, processEventName, _eventArgument, environment));
                string[] enArgs=null;
                // The environment field is split on '|', so "a|b" gives two entries. An absent or
                // empty field passes null, for which CallbackProcess returns a null
                // EnvironmentArgument.
                if (!string.IsNullOrEmpty(environment))
                    enArgs=environment.Split('|');
                EnvironmentArgument enArg = processor.GetEnvironmentArgument(enArgs);
                processor.RequestEventName = processEventName;         
                processor.ProcessCallback(enArg, processEventName, _eventArgument);
                
                return string.Format(CultureInfo.InvariantCulture, SUCESS_RESPONSE_FORMAT, commandSerializer.Serialize(processor.Response));                
            }
            catch (Exception ex)
            {
                CallbackResponse errorResponse = new CallbackResponse();
                // Anything thrown while logging or inside the processor's OnError is swallowed, so
                // an error reply is still written.
                try
                {
                    //打印异常堆栈

                    Selvivik.Log.LogUIFactory.Current.Error(ex);
                    //如果是InnerException,取得最底层的异常，尽量取得More User-Friendly的异常消息
                    Exception tempEx = ex;
                    // Walks to the innermost exception. For ex wrapping A wrapping B, the loop
                    // stops with tempEx at A and the check below moves it to B. An exception with
                    // no inner one is used as it is.
                    for (Exception innerEx = ex; innerEx.InnerException != null; innerEx = innerEx.InnerException)
                    {
                        tempEx = innerEx;
                    }
                    if (tempEx.InnerException != null)
                    {
                        tempEx = tempEx.InnerException;
                    }

                    errorResponse.Error = true;
                    errorResponse.ExceptionMessage = tempEx.Message;
                    errorResponse.Result = string.Empty;
                    errorResponse.RequestEventName = processEventName;
                    if (processor != null)
                    {
                        processor.OnError(ex);
                    }

                }
                //不管如何 都继续处理错误 
                catch
                {

                }
                // Whatever failed, the client gets the 'e' prefix and the JSON error object, with
                // Error true and Result empty.
                return string.Format(CultureInfo.InvariantCulture, ERROR_RESPONSE_FORMAT, commandSerializer.Serialize(errorResponse));
            }
        }

        /// <summary>
        /// 回调事件
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaiseCallbackEvent(string eventArgument)
        {
            this._eventArgument = eventArgument;
        }
        #endregion
    }
}
