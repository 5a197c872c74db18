/*
 * Abstract base for callback processors. The callback handler creates a subclass, calls
 * InitializeCulture, asks it for an environment argument and then calls ProcessCallback,
 * serializing Response afterwards and calling OnError if any of that throws.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Selvivik.Web
{
    /// <summary>
    /// 抽象基类，为ProjectWeb中进行对应客户器明确的交互提供一个模式化的机制
    /// </summary>
    [Serializable]
    public abstract class CallbackProcess:ICallbackProcessor
    {
        public const string AsyncGetClientControlHtmlEventName="AsyncGetClientControlHtml";
        /// <summary>
        /// 初始化程序Culture 
        /// </summary>
        public abstract void InitializeCulture(HttpContext context);


        #region ICallbackProcessor Members
        /// <summary>
        /// Every instance starts with its own empty CallbackResponse, so subclasses can fill it
        /// without creating one.
        /// </summary>
        private ICallbackResponse _response = new CallbackResponse();
        public ICallbackResponse Response { get { return _response; } protected set { _response = value; } }

        public string RequestEventName { get; set; }

        /// <summary>
        /// 处理回调
        /// </summary>
        public abstract void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument);
 



        #endregion





        #region ICallbackProcessor Members


        /// <summary>
        /// Returns null for a null or empty array. Otherwise it returns a new, empty
        /// EnvironmentArgument that ignores the array contents, unless a subclass overrides this.
        /// </summary>
        public virtual EnvironmentArgument GetEnvironmentArgument(string[] environment)
        {
            if (environment == null||environment.Length==0)
            {
                return null;
            }
            return new EnvironmentArgument();
        }

        #endregion

        #region ICallbackProcessor Members


        public virtual void OnError(Exception ex)
        {
        }

        #endregion
    }
}
