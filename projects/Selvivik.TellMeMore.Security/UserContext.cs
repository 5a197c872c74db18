using System;
using System.Security.Principal;
using System.Threading;
using System.Globalization;
using System.ServiceModel;

using System.Web;
using System.Web.Security;

using PublicDomain;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Security
{
    /// <summary>
    /// Static information on the context : current user, culture...
    /// </summary>
    public static class UserContext
    {
        /// <summary>
        /// Gets the current InterfaceCulture from the session or from the current thread culture info.
        /// </summary>
        /// <value>The interface culture.</value>
        public static string InterfaceCulture
        {
            // When the session has no value, the current thread culture name is stored and
            // returned. SetSession is called without checking for HttpContext, so it throws when
            // there is no request.
            get
            {
                // Condition added orginally for GUI webservices
                // feature : Selvivik.TellMeMore.Exercise.XomlCode.Webservice.UISentenceBuilding.GetSentencePhrases
                if (string.IsNullOrEmpty(UserSession.GetSession(SessionType.InterfaceCulture)))
                {
                    UserSession.SetSession(SessionType.InterfaceCulture, Thread.CurrentThread.CurrentCulture.Name);
                    return Thread.CurrentThread.CurrentCulture.Name;
                }
                else
                {
                    return UserSession.GetSession(SessionType.InterfaceCulture);
                }
            }
            set
            {
                string cultureToWorkOn = value;
                // A bare "ar" becomes "ar-LB", so that CreateSpecificCulture gets a specific
                // culture and not a neutral one.
                if (value == "ar")
                {
                    cultureToWorkOn ="ar-LB";
                }
                // The session keeps the requested culture even when setting the thread culture
                // fails and falls back to en-US.
                UserSession.SetSession(SessionType.InterfaceCulture, cultureToWorkOn);
                 
                
                try
                {
                    
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(cultureToWorkOn);                   
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureToWorkOn);
          
                }
                catch (Exception exception)
                {
                    // Fall back to en-US
                    LogSecurityFactory.Current.Error("Unable to set the Interface Culture to " + cultureToWorkOn + ". " + exception.Message, exception);
                    // Any failure from an unknown culture name sets both thread cultures to en-US.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

                    LogSecurityFactory.Current.Info("Thread is set to Culture en-US due to an Exception");
                }

            }
      
        }
        /// <summary>
        /// Gets the current LearningCulture from the session.
        /// </summary>
        /// <value>The learning culture.</value>
        public static string LearningCulture
        {
            get
            {
                return UserSession.GetSession(SessionType.LearningCulture);
            }
            set
            {
                UserSession.SetSession(SessionType.LearningCulture, value);
            }
        }

        /// <summary>
        /// Gets the current TranslationCulture from the session.
        /// </summary>
        /// <value>The translation culture.</value>
        public static string TranslationCulture
        {
            get
            {
                return UserSession.GetSession(SessionType.TranslationCulture);
            }
            set
            {
                UserSession.SetSession(SessionType.TranslationCulture, value);
            }

        }

        /// <summary>
        /// Gets the culture type of the current interface language.
        /// </summary>
        /// <value>The type of the interface culture.</value>
        public static CultureType InterfaceCultureType
        {
            get
            {
                return DefineCultureType(InterfaceCulture);
            }
        }

        /// <summary>
        /// Gets the culture type of the current learning language.
        /// </summary>
        /// <value>The type of the learning culture.</value>
        public static CultureType LearningCultureType
        {
            get
            {
                return DefineCultureType(LearningCulture);
            }
        }

        /// <summary>
        /// Gets the culture type of the context translation language.
        /// </summary>
        /// <value>The type of the translation culture.</value>
        public static CultureType TranslationCultureType
        {
            get
            {
                return DefineCultureType(TranslationCulture);
            }
        }

        /// <summary>
        /// Defines the type of the culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>The culture type</returns>
        private static CultureType DefineCultureType(string culture)
        {
            // Null, empty or one-character values count as European. Both "ja" and "jp" are
            // matched as Japanese.
            if (string.IsNullOrEmpty(culture))
            {
                return CultureType.European;
            }
            if (culture.Length < 2)
            {
                return CultureType.European;
            }

            switch (culture.Substring(0, 2).ToLower(CultureInfo.InvariantCulture))
            {
                case "ar":
                    return CultureType.Arabic;
                case "zh":
                    return CultureType.Chinese;
                case "ja":
                case "jp":
                    return CultureType.Japanese;
                default:
                    return CultureType.European;
            }
        }
                        
                        
      

        /// <summary>
        /// Gets the encrypted password.
        /// </summary>
        /// <value>The encrypted password.</value>
        public static string EncryptedPassword
        {
            get
            {
                return UserSession.GetSession(SessionType.EncryptedPassword);
                
            }
        }

        /// <summary>
        /// Determines whether the current user is in the specified role.
        /// </summary>
        /// <param name="role">The role.</param>
        /// <returns>
        /// 	<c>true</c> if the current user is in the role; otherwise, <c>false</c>.
        /// </returns>
        public static bool UserInRole(ActorType role)
        {
            // The call to Roles.IsUserInRole goes to the configured provider. SelvivikRoleProvider
            // answers from the session roles when this UserId is its current user, otherwise from the account.
            if (string.IsNullOrEmpty(UserId))
            {
                return false;
            }
            else
            {
                return Roles.IsUserInRole(UserId, role.ToString());
            }
        }

        /// <summary>
        /// Gets the user id of the current user.
        /// </summary>
        /// <value>The user id.</value>
        public static string UserId
        {
            get
            {
                // The provider identity has priority; the id from ValidateUser is used only while
                // no identity is set yet, for example during sign-in on the same request.
                string id = ((SelvivikRoleProvider)Roles.Provider).UserId;
                if (string.IsNullOrEmpty(id))
                {
                    SelvivikMembershipProvider authenticator = (SelvivikMembershipProvider)Membership.Provider;
                    if (authenticator != null && authenticator.TemporaryAuthenticationId != null && !string.IsNullOrEmpty(authenticator.TemporaryAuthenticationId.ToString()))
                    {
                        id = authenticator.TemporaryAuthenticationId.ToString();
                    }
                }
                return id;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [user authenticated].
        /// </summary>
        /// <value><c>true</c> if [user authenticated]; otherwise, <c>false</c>.</value>
        public static bool UserAuthenticated
        {
            get
            {
                return ((SelvivikRoleProvider)Roles.Provider).UserAuthenticated;

            }
        }
        /// <summary>
        /// Use of Selvivik Web Browser to access the Recording and Listening DLLs
        /// </summary>
        /// <value><c>true</c> if [use selvivik web browser]; otherwise, <c>false</c>.</value>
        public static bool UseSelvivikWebBrowser
        {
            get
            {
                // Only the exact string "1", as written by SetSession(type, bool), counts as true.
                if (UserSession.GetSession(SessionType.RecoDll) == "1")
                {                    
                    return true;
                }
                else
                {
                    return false;
                }
            }            
        }

        /// <summary>
        /// Gets or sets the connection session id.
        /// </summary>
        /// <value>The connection session id.</value>
        public static string ConnectionSessionId
        {
            get
            {
                return UserSession.GetSession(SessionType.ConnectionSessionId);
            }
            set
            {
                UserSession.SetSession(SessionType.ConnectionSessionId, value);                
            }

        }
        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public static string UserName
        {
            get
            {
                return UserSession.GetSession(SessionType.UserName);
            }
            set
            {
                UserSession.SetSession(SessionType.UserName, value);
            }


        }
        /// <summary>
        /// Determine if the WCF service is called using SSL authentication
        /// to send service call without displaying a warning
        /// </summary>
        /// <value><c>true</c> if [SSL authentication]; otherwise, <c>false</c>.</value>
        public static bool SslAuthentication
        {
            get
            {
                if (UserSession.GetSession(SessionType.SslAuthentication) == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }            
        }
        /// <summary>
        /// Gets the user time zone name.
        /// </summary>
        /// <value>Ex: GMT+1</value>
        public static string UserTimeZone
        {
            get
            {
                // When the session has no time zone, the server's standard zone name is stored and
                // used.
                if (string.IsNullOrEmpty(UserSession.GetSession(SessionType.UserTimeZone)))
                {
                    UserSession.SetSession(SessionType.UserTimeZone, TzTimeZone.CurrentTimeZone.StandardName);
                    return TzTimeZone.CurrentTimeZone.StandardName;
                }
                else
                {
                    return UserSession.GetSession(SessionType.UserTimeZone);
                }
            }
            set
            {
                // value.ToString() throws NullReferenceException for null.
                UserSession.SetSession(SessionType.UserTimeZone, value.ToString());
            }
            
        }

    }
}
