/*
 * An ASP.NET membership provider whose only working operation is ValidateUser; every other
 * membership operation throws ProviderException. Initialize reads the application name and
 * password format from config, and the password policy values are fixed field defaults.
 * ValidateUser resolves the credentials to an account id and stores it for the current request, or
 * for the current thread when there is no HttpContext. It then asks the configured role provider
 * to build that id's roles and copies the user's name, time zone and interface language into the
 * session. TemporaryAuthenticationId reads the stored id back, and ClearPassword decrypts the
 * password kept in the session.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using System.Web;
using System.Web.Security;
using System.Configuration.Provider;
using System.Security.Cryptography;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;

namespace Selvivik.TellMeMore.Security
{
    /// <summary>
    ///  Custom MembershipProvider
    /// </summary>
    public sealed class SelvivikMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// These policy values are fixed here, never read from config, and are only reported
        /// through the matching overrides below.
        /// </summary>
        private int _maxInvalidPasswordAttempts = 3;
        private int _passwordAttemptWindow = 1;
        private string _passwordStrengthRegularExpression = string.Empty;
        private int _minRequiredNonAlphanumericCharacters = 8;
        private int _minRequiredPasswordLength = 1;
        private string _applicationName;
        private bool _enablePasswordReset;
        private bool _enablePasswordRetrieval;
        private bool _requiresQuestionAndAnswer;
        private bool _requiresUniqueEmail;
        private MembershipPasswordFormat _passwordFormat;
        /// <summary>
        /// Key under which the authenticated id is kept in HttpContext.Items, so it lives only for
        /// the current request.
        /// </summary>
        private const string AUTHENTICATIONIDKEY = "SelvivikMembershipProvider.AuthenticationId";
        /// <summary>
        /// Each thread has its own copy, starting as null; it is used only when no HttpContext
        /// exists, so ids set on different threads do not mix.
        /// </summary>
        [ThreadStatic]
        private static Selvivik.Types.SelvivikId _authenticationId;

        public override void Initialize(string name, NameValueCollection config)
        {
            
            LogSecurityFactory.Current.Debug("Initialize Membership");
            // Checked before anything else, so a missing config fails before base.Initialize runs.
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if ((name == null) || (name.Length == 0))
            {
                name = "SelvivikMembershipProvider";
            }

            // A missing or empty description is replaced so that the base class is given a
            // non-empty description.
            if (string.IsNullOrEmpty(config["description"]))
            {
                config.Remove("description");
                config.Add("description", "Selvivik Membership provider");
            }
                     

            base.Initialize(name, config);

            // An empty or absent applicationName falls back to the application's virtual path.
            _applicationName = GetConfigValue(config["applicationName"], System.Web.Hosting.HostingEnvironment.ApplicationVirtualPath);

            LogSecurityFactory.Current.Debug("MemberShip Application name is " + _applicationName);
            // These four flags are forced to false whatever the config says, which matches the
            // retrieval, reset and question operations below all throwing.
            _enablePasswordReset = false;
            _enablePasswordRetrieval = false;
            _requiresQuestionAndAnswer = false;
            _requiresUniqueEmail = false;
            
            // A missing key means Hashed; the match is case-sensitive, so for example "hashed" or
            // "Encrypt" reaches the default branch and throws ProviderException.
            string passwordFormat = config["passwordFormat"] ?? "Hashed";
            switch (passwordFormat)
            {
                case "Hashed":
                    _passwordFormat = MembershipPasswordFormat.Hashed;
                    break;
                case "Encrypted":
                    _passwordFormat = MembershipPasswordFormat.Encrypted;
                    break;
                case "Clear":
                    _passwordFormat = MembershipPasswordFormat.Clear;
                    break;
                default:
                    throw new ProviderException("Password format not supported.");
            }
            
        }

        /// <summary>
        /// Only null or empty counts as missing; a value made of spaces is returned as it is.
        /// </summary>
        private static string GetConfigValue(string configValue, string defaultValue)
        {
            if (string.IsNullOrEmpty(configValue))
            {
                return defaultValue;
            }

            return configValue;
        }

        #region Properties
        public override string ApplicationName
        {
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }

        public override bool EnablePasswordReset
        {
            get
            {
                return _enablePasswordReset;
            }
        }

        public override bool EnablePasswordRetrieval
        {
            get
            {
                return _enablePasswordRetrieval;
            }
        }

        public override bool RequiresQuestionAndAnswer
        {
            get
            {
                return _requiresQuestionAndAnswer;
            }
        }

        public override bool RequiresUniqueEmail
        {
            get
            {
                return _requiresUniqueEmail;
            }
        }

        public override int MaxInvalidPasswordAttempts
        {
            get
            {
                return _maxInvalidPasswordAttempts;
            }
        }

        public override int PasswordAttemptWindow
        {
            get
            {
                return _passwordAttemptWindow;
            }
        }

        public override MembershipPasswordFormat PasswordFormat
        {
            get
            {
                return _passwordFormat;
            }
        }

        public override int MinRequiredNonAlphanumericCharacters
        {
            get
            {
                return _minRequiredNonAlphanumericCharacters;
            }
        }

        public override int MinRequiredPasswordLength
        {
            get
            {
                return _minRequiredPasswordLength;
            }
        }

        public override string PasswordStrengthRegularExpression
        {
            get
            {
                return _passwordStrengthRegularExpression;
            }
        }

        /// <summary>
        /// Inside a web request this reads only HttpContext.Items, so an id set on the thread
        /// outside a request is not seen there, and the reverse also holds.
        /// </summary>
        public Selvivik.Types.SelvivikId TemporaryAuthenticationId
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    return (Selvivik.Types.SelvivikId)HttpContext.Current.Items[AUTHENTICATIONIDKEY];
                }
                return _authenticationId;
            }
        }

        /// <summary>
        /// Writes to the same store that TemporaryAuthenticationId reads: the request items when
        /// there is an HttpContext, otherwise the thread-static field.
        /// </summary>
        private static void SetTemporaryAuthenticationId(Selvivik.Types.SelvivikId authenticationId)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[AUTHENTICATIONIDKEY] = authenticationId;
            }
            else
            {
                _authenticationId = authenticationId;
            }
        }


        /// <summary>
        /// Returns the decrypted password, or an empty string when none is stored. A
        /// ProviderException is only logged, and any other failure is logged as fatal and rethrown.
        /// </summary>
        public string ClearPassword
        {
            get
            {
                string clearPassword = string.Empty;
                try
                {
                    // Decryption is tried only when the session holds a non-empty value; the
                    // string's UTF-16 bytes go to the base DecryptPassword, and its result is
                    // decoded back as UTF-16.
                    if ((UserContext.EncryptedPassword != null) && UserContext.EncryptedPassword.Length > 0)
                    {
                        clearPassword = Encoding.Unicode.GetString(DecryptPassword(Encoding.Unicode.GetBytes(UserContext.EncryptedPassword)));
                    }
                    else
                    {
                        LogSecurityFactory.Current.Warning("Unable to decode the current encrypted password. Context is null.");
                    }

                }
                catch (ProviderException exception1)
                {
                    // Decryption errors of this type are swallowed, so the caller gets an empty
                    // string, the same as when no password is stored.
                    LogSecurityFactory.Current.Error(exception1.Message, exception1);

                }
                catch (Exception exception)
                {
                    LogSecurityFactory.Current.Fatal("Unable to decode the current encrypted password.", exception);
                    throw;
                }
                return clearPassword;
            }
        }

        #endregion

        #region MembershipService

        /// <summary>
        /// The unsupported operations throw instead of returning false or null, so a caller using
        /// the Membership API for them gets an exception.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override int GetNumberOfUsersOnline()
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override string GetPassword(string username, string answer)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override bool UnlockUser(string userName)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override string ResetPassword(string username, string answer)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override void UpdateUser(MembershipUser user)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new ProviderException("Method not implemented. Please refer to the Selvivik Business Processes.");
        }

        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new ProviderException("Method not implemented");
        }

        public override string GetUserNameByEmail(string email)
        {
            throw new ProviderException("Method not yet implemented.");
        }


        public override bool ValidateUser(string username, string password)
        {
                        
            try
            {
                LogSecurityFactory.Current.Debug("Validating the user " + username);
                // Constructing the account with the credentials produces the id; any exception
                // from it is handled by the catch blocks below.
                Selvivik.Types.SelvivikId authenticationId = new BoUserAccount(username, password).Id;
                // The id is stored before the check, so a failed attempt also replaces any id kept
                // for this request or thread.
                SetTemporaryAuthenticationId(authenticationId);


                // Success requires a non-null id whose text is 36 characters, the length of a GUID
                // written as xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx; any other length returns false.
                if (authenticationId != null && authenticationId.ToString().Length == 36)
                {
                    LogSecurityFactory.Current.Debug("Building roles");
                    // Roles has to be built after the authentication id is known
                    SelvivikRoleProvider authenticatedRole = (SelvivikRoleProvider)Roles.Provider;
                    // The cast above throws if the configured role provider is another type; that
                    // error ends in the last catch and is wrapped in ProviderException. Roles are
                    // generated from the id text, not the login name.
                    authenticatedRole.GenerateRoles(authenticationId.ToString());
                    LogSecurityFactory.Current.Debug("Roles built");
                    UserAccount user;
                    try
                    {
                        // A second account object is loaded by id to read the user's details after
                        // the roles exist.
                        user = new BoUserAccount(authenticationId).Data;
                        // Session values are written only inside a web request and when details
                        // were found; outside a request, validation still returns true without
                        // them.
                        if (HttpContext.Current != null && user != null)
                        {
                            // The stored name is first name, one space, then last name, for
                            // example "Ann Lee".
                            UserSession.SetSession(SessionType.UserName, user.FirstName + " " + user.LastName);
                            UserSession.SetSession(SessionType.UserTimeZone, user.TimeZoneId.ToString());
                            UserSession.SetSession(SessionType.InterfaceCulture, user.InterfaceLanguageId);
                        }
                    }
                    catch (BusinessException biziness)
                    {
                        LogSecurityFactory.Current.Error("Authentication successfull but error while retrieving additional inforamtion for the user.", biziness);
                        // This ProviderException is thrown inside the outer try, so the outer
                        // ProviderException catch logs it and rethrows it unchanged.
                        throw new ProviderException("error while retrieving user information in the BusinessLayer", biziness);
                    }
                    return true; 
                }
                else
                {
                    LogSecurityFactory.Current.Debug("user not authenticated");
                    return false;
                } 
            }
            catch (BadStringLengthException)
            {
                // Passed through without logging or wrapping, unlike every other failure.
                throw;
            }
            // Rethrow a ProviderException 
            catch (ProviderException ex)
            {
                // Already in the provider's exception type, so it is logged and rethrown as it is.
                LogSecurityFactory.Current.Debug(ex.Message);
                throw;
            }
            catch (InvalidConnectionInformationException ex)
            {
                LogSecurityFactory.Current.Debug(ex.Message);
                // The remaining failures become ProviderException with the same message and the
                // original exception inside. A caller therefore gets true, false,
                // BadStringLengthException or ProviderException.
                throw new ProviderException(ex.Message, ex);
            }
            catch (BusinessException ex)
            {
                LogSecurityFactory.Current.Debug(ex.Message);
                throw new ProviderException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                LogSecurityFactory.Current.Debug(ex.Message);
                throw new ProviderException(ex.Message, ex);
            }
        }


        #endregion
    }
}
