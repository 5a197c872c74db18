/*
 * Hooks application-wide events. Startup configures logging and script references once, and every
 * unhandled error is cached so the error page can display it. Every request ends by closing the
 * pooled SQL CE connection. The session, begin-request, authenticate and end handlers are present
 * but do nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.LanguageRules;
using Selvivik.Log;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Global functions.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // The <log4net> section of web.config, read once for the whole site (Selvivik.Log).
            log4net.Config.XmlConfigurator.Configure();

            // init Script
            JavaScriptResourceConfiguration.InitializeScriptReferences();
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // Call method to centralize the exception handling in global.asax
            

            CommonUtility.CacheLatestException(Server.GetLastError());
        }

        protected void Application_EndRequest(object source, EventArgs e)
        {
            // Need to close the current connection of the pool for every ednrequest, prevent locks on the sdb file
            SqlCeConnectionPool.CloseConnection();
        }

        protected void Session_End(object sender, EventArgs e)
        {
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
