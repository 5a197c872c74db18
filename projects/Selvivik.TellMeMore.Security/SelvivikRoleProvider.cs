using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using System.Security.Principal;


using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.Types;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.Security
{
    /// <summary>
    /// CAS Role Provider
    /// </summary>
    public sealed class SelvivikRoleProvider : RoleProvider
    {
        #region Data Members
        /// <summary>
        /// Session key for the List&lt;string&gt; of role names built by GenerateRoles.
        /// </summary>
        private const string ROLESKEY = "UserRoles";
        /// <summary>
        /// These fields hold the user state, but one provider instance is shared by the whole
        /// application, so they are overwritten by whichever request ran last. The user is therefore
        /// kept per thread and read again on each call. The role list of a
        /// call stays in that call; reading from the session is the per-user path.
        /// </summary>
        [ThreadStatic]
        private static IPrincipal _usr;
        private string _applicationName;
        private string _currentRole;
        private bool _httpContextAvailable;

        #endregion

        #region Initialization methods
        /// <summary>
        /// Captures HttpContext.Current.User if there is one, before the config checks run.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            _httpContextAvailable = false;
            // Because of the threading which used to be done in the Xoml DataBinding Module, this code is required
            // because the HttpContext is not available then found again when the main Thread is resumed
            InitializeUser();
            if (config == null)
            {
                  // A null config throws here; by then InitializeUser has already run.
                  throw new ArgumentNullException("config");
            }

            if ((name == null) || (name.Length == 0))
            {
                name = "SelvivikRoleProvider";
            }

            // Call the base class's Initialize method
            base.Initialize(name, config);


            // The key here is "ApplicationName", while the membership provider reads
            // "applicationName". NameValueCollection ignores case, so both names work.
            if (string.IsNullOrEmpty(config["ApplicationName"]))
            {
                _applicationName = System.Web.Hosting.HostingEnvironment.ApplicationVirtualPath;
            }
            else
            {
                _applicationName = config["ApplicationName"];
            }

        }
        #endregion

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

        #endregion

        #region Associated user context

        /// <summary>
        /// Get the current logged user id.
        /// </summary>
        /// <value>The user id.</value>
        public string UserId
        {
            // Takes the web user first, then the WCF identity. Returns an empty string when
            // neither exists, never null.
            get
            {
                // Because of the threading which used to be done in the Xoml DataBinding Module, this code is required
                // because the HttpContext is not available then found again when the main Thread is resumed
                InitializeUser();
                if (_usr != null && _usr.Identity != null)
                {
                    return _usr.Identity.Name.ToString();
                }
                else if (ServiceSecurityContext.Current != null && ServiceSecurityContext.Current.PrimaryIdentity != null)
                {
                    return ServiceSecurityContext.Current.PrimaryIdentity.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Determine if the current user in the context has been authenticated
        /// </summary>
        /// <value><c>true</c> if [user authenticated]; otherwise, <c>false</c>.</value>
        public bool UserAuthenticated
        {
            // Any exception is logged and gives false, so callers cannot tell an error from an
            // anonymous user.
            get
            {
                bool isUserAuthenticated = false;
                try
                {
                    InitializeUser();
                    



                    if (_usr != null && _usr.Identity != null)
                    {
                        isUserAuthenticated = _usr.Identity.IsAuthenticated;
                    }
                    else if (ServiceSecurityContext.Current != null && ServiceSecurityContext.Current.PrimaryIdentity != null)
                    {
                        isUserAuthenticated = ServiceSecurityContext.Current.PrimaryIdentity.IsAuthenticated;
                    }
                }
                catch (Exception ex)
                {
                    LogSecurityFactory.Current.Error("Error while checking in the RoleProvider if the user is Authenticated.", ex);
                }

                return isUserAuthenticated;
            }
        }

        /// <summary>
        /// Check if the Role of the current user has been found in the session
        /// </summary>
        /// <value><c>true</c> if [role built]; otherwise, <c>false</c>.</value>
        public bool RoleBuilt
        {
            // True when the session holds at least one role, or when an empty role list could be
            // rebuilt for an authenticated user. It is always false without an HTTP session. Note
            // that reading this property can call GenerateRoles and write the roles into the session.
            get
            {
                bool roleIsBuilt = false;
                try
                {
                    if (HttpSessionAvailable())
                    {
                        List<string> roles;
                        if (ReadUserRolesFromSession(out roles))
                        {
                            // When the session has no roles entry, ReadUserRolesFromSession
                            // returns true with an empty list, so this branch is the one that
                            // builds the roles on first use.
                            if (roles.Count == 0)
                            {
                                if (UserAuthenticated)
                                {
                                    GenerateRoles(UserId);
                                    roleIsBuilt = true;
                                }

                            }                            
                            else
                            {
                                roleIsBuilt = true;
                            }
                        }


                    }
                }
                catch (Exception ex)
                {
                    LogSecurityFactory.Current.Error("Error while checking if role is built.", ex);
                }
                return roleIsBuilt;
            }


        }
      

        #endregion

        #region RoleService methods

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            throw new ProviderException("Method not implemented.");
        }

        public override void CreateRole(string roleName)
        {
            throw new ProviderException("Method not yet implemented");
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            throw new ProviderException("Method not yet implemented");
        }

        public override string[] GetAllRoles()
        {
            throw new ProviderException("Method not yet implemented");
        }

        public override string[] GetUsersInRole(string roleName)
        {
            throw new ProviderException("Method not implemented");
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            throw new ProviderException("Method not implemented");
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            throw new ProviderException("Method not implemented.");
        }


        #endregion

        #region Public Roles Accessors

        /// <summary>
        /// Determines whether the specified roles are authorized in their scope
        /// </summary>
        /// <param name="allowedRoles">The allowed roles.</param>
        /// <returns>
        /// 	<c>true</c> if the specified roles are autorized; otherwise, <c>false</c>.
        /// </returns>
        public bool IsUserCanAccess(string[] allowedRoles)
        {
            // Access needs two things: the role is one of the user's roles, and it equals the
            // active role (ignoring case). A null or empty allowedRoles always denies access.
            bool accessGranted = false;
            if (!RoleBuilt)
            {
                GenerateRoles(UserId);
            }
            if (allowedRoles != null && allowedRoles.Length > 0)
            {
                // For the available UI for Context Manager
                string role = this._currentRole;
                // Uses the active role stored in the session when an HTTP user was seen; otherwise
                // uses the role picked last by GenerateRoles.
                if (this._httpContextAvailable)
                {
                    role = UserSession.GetSession(SessionType.CurrentRole);
                }
                
                for (int counter = 0; counter < allowedRoles.Length; counter++)
                {
                    if (IsUserInRole(UserId, allowedRoles[counter].ToString()) && string.Compare(role, allowedRoles[counter].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        accessGranted = true;
                        // Setting the counter to the array length ends the loop at the first
                        // match.
                        counter = allowedRoles.Length;
                    }
                }
            }
            return accessGranted;
        }

        /// <summary>
        /// Return the role that was read on generation
        /// </summary>
        /// <value>The current role.</value>
        public string CurrentRole
        {
            // Empty for an anonymous user. With a session, the active role comes from the session;
            // without one, it is the first role found by GenerateRoles.
            get
            {
                string cRole = string.Empty;
                if (UserAuthenticated)
                {
                    if (!RoleBuilt)
                    {
                        GenerateRoles(UserId);
                    }


                    // Some modification since the Call of this method throw the Exception to the client
                    // even if the Request/Response was made with OneWay.
                    if (HttpSessionAvailable())
                    {                        
                        cRole = UserSession.GetSession(SessionType.CurrentRole);
                    }
                    else
                    {
                        cRole = this._currentRole;
                    }
                }
                return cRole;
            }
            // Null or empty always throws. For an anonymous user the value is ignored without an
            // error. Without a session, a granted role is not stored anywhere.
            set
            {
                if (value != null && !string.IsNullOrEmpty(value))
                {
                    if (UserAuthenticated)
                    {
                        if (!RoleBuilt)
                        {
                            GenerateRoles(UserId);
                        }
                        // Securing : We cannot have a role that is not granted for the user
                        if (!IsUserInRole(UserId, value))
                        {
                            throw new ProviderException("Unable to set the Role " + value + " for this user because the role is not granted for him.");
                        }
                        else if (HttpSessionAvailable())
                        {
                            UserSession.SetSession(SessionType.CurrentRole, value);
                        }
                    }
                }
                else
                {
                    throw new ProviderException("Current Role set cannot be null or empty.");
                }


            }
        }

        #region Role Service methods
        /// <summary>
        /// Returns null when a ProviderException is logged. When there are no roles it returns an
        /// array holding one empty string, because string.Split on "" gives { "" }.
        /// </summary>
        public override string[] GetRolesForUser(string username)
        {
            string[] roleInfo = null;
            List<string> roles = null;
            try
            {
                // If the roles had not been generated
                if (!RoleBuilt)
                {
                    roles = GenerateRoles(username);
                }
                else // if it has been generated ensure the _roles order is OK
                {
                    // if it has been generated ensure the _roles order is OK
                    if (HttpSessionAvailable())
                    {
                        ReadUserRolesFromSession(out roles);
                    }
                }
                roleInfo = SplitRolesString(roles);
            }
            catch (ProviderException exception1)
            {
                LogSecurityFactory.Current.Error(exception1.Message, exception1);

            }
            catch (Exception exception)
            {
                LogSecurityFactory.Current.Error("Unable to get the roles for user " + username, exception);
                throw;
            }
            return roleInfo;
        }

        /// <summary>
        /// The match is exact and case-sensitive, unlike the comparison in IsUserCanAccess. Errors
        /// are logged and give false.
        /// </summary>
        public override bool IsUserInRole(string username, string roleName)
        {
            // The session holds the current user's roles; another user's roles are the actor types of his account
            if (username != UserId)
            {
                try
                {
                    return Enum.IsDefined(typeof(ActorType), roleName) &&
                        new BoUserAccountActor(new Selvivik.Types.SelvivikId(username)).UserIsActor((ActorType)Enum.Parse(typeof(ActorType), roleName));
                }
                catch (Exception exception)
                {
                    LogSecurityFactory.Current.Error("Error while checking if user " + username + " is in role " + roleName, exception);
                    return false;
                }
            }
            // if the role is built, or without a session, where the roles are generated for the call
            if (RoleBuilt || !HttpSessionAvailable())
            {
                try
                {
                    List<string> roles = HttpSessionAvailable() ? GetRolesFromSession() : GenerateRoles(username);
                    if (roles.Contains(roleName))
                    {
                        roles = null;
                        return true;
                    }
                    roles = null;
                    return false;                    
                }
                catch (ProviderException exception1)
                {
                    LogSecurityFactory.Current.Error(exception1.Message, exception1);
                    return false;
                }
                catch (Exception exception)
                {
                    LogSecurityFactory.Current.Error("Error while checking if user " + username + " is in role " + roleName, exception);
                    return false;

                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks only against the current user's roles, not against a global list of roles.
        /// </summary>
        public override bool RoleExists(string roleName)
        {
            // if the role is built, or without a session, where the roles are generated for the call
            if (RoleBuilt || !HttpSessionAvailable())
            {
                try
                {
                    List<string> roles = HttpSessionAvailable() ? GetRolesFromSession() : GenerateRoles(UserId);
                    if (roles.Contains(roleName))
                    {
                        roles = null;
                        return true;
                    }
                    roles = null;
                    return false;

                }
                catch (Exception exception)
                {
                    LogSecurityFactory.Current.Error("Unable to check if roleName '" + roleName + "' is available in the user role. "
                    + exception.Message, exception);
                    throw;

                }
            }
            else
            {
                return false;
            }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Read the user's roles from a session variable
        /// </summary>
        /// <returns><c>false</c> if the session data could not be read as roles; otherwise, <c>true</c>.</returns>
        private bool ReadUserRolesFromSession(out List<string> roles)
        {
            // Always resets roles. Returns true when the session key is missing, so "no entry"
            // and "empty list" look the same to callers. The cast fails for any stored type other
            // than List<string>.
            bool roleExists = true;
            roles = new List<string>();
            if (HttpSessionAvailable())
            {
                if (HttpContext.Current.Session[ROLESKEY] != null)
                {
                    try
                    {
                        roles = (List<string>)HttpContext.Current.Session[ROLESKEY];
                    }
                    catch (Exception exception)
                    {
                        roleExists = false;
                        LogSecurityFactory.Current.Error("Unable to transform UserRoles session data to a List Of Strings. " + exception.Message, exception);
                    }
                }
            }
            return roleExists;
        }

        private bool HttpSessionAvailable()
        {
            bool sessionAvailable = false;
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                sessionAvailable = true;
            }
            return sessionAvailable;
        }

        private void InitializeUser()
        {
            _usr = null;
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.User != null)
                {
                    _usr = HttpContext.Current.User;
                    _httpContextAvailable = true;
                }                
            }
        }
        /// <summary>
        /// Generate the role synchronously
        /// </summary>
        /// <param name="username">The username.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal List<string> GenerateRoles(string username)
        {
            // One role per actor type, named by the ActorType enum value. The first entry in the
            // dictionary becomes the active role, so the order of the dictionary decides the
            // default role. These access-denied and invalid-account exceptions leave the roles empty
            // and are only logged; any other exception reaches the caller.
            List<string> roles = new List<string>();
            try
            {
                // Builds a SelvivikId from the username, so the caller must pass the account id,
                // not a login name.
                Dictionary<ActorType, Selvivik.Types.SelvivikId> roleActors = new BoUserAccountActor(new Selvivik.Types.SelvivikId(username)).ActorIds;
                
                if (roleActors.Count > 0)
                {
                    int counter = 0;
                    
                    foreach (KeyValuePair<ActorType, Selvivik.Types.SelvivikId> role in roleActors)
                    {
                        roles.Add(role.Key.ToString());

                        if (counter == 0)
                        {
                            _currentRole = role.Key.ToString();
                            counter++;
                            LogSecurityFactory.Current.Debug("Roles to add are : " + _currentRole + "**");
                            if (HttpSessionAvailable())
                            {
                                UserSession.SetSession(SessionType.CurrentRole, _currentRole);
                                _httpContextAvailable = true;
                            }
                            else
                            {
                                _httpContextAvailable = false;
                            }
                        }
                    }
                    try
                    {
                        // Used for context manager clicked
                        // Context manager
                        _httpContextAvailable = true;
                        if (HttpSessionAvailable())
                        {
                            CopyRoleInSession(roles);                            
                        }
                        else
                        {                                                        
                            _httpContextAvailable = false;
                        }
                        
                    }
                    catch (Exception exception)
                    {
                        LogSecurityFactory.Current.Error("Error while spliting roles to string.", exception);

                    }
                }
            }
            catch (FeatureAccessDeniedException ex)
            {
                LogSecurityFactory.Current.Error(ex);
            }
                catch (EntityAccessDeniedException ex)
            {
                LogSecurityFactory.Current.Error(ex);
            }
                catch (InvalidUserAccountIdException ex)
            {
                LogSecurityFactory.Current.Error(ex);
            }
            return roles;
        }        

        /// <summary>
        /// An empty role list is never written, so a stale roles entry from an earlier call stays
        /// in the session.
        /// </summary>
        private static void CopyRoleInSession(List<string> roles)
        {
            if (roles != null && roles.Count > 0)
            {                
                HttpContext.Current.Session[ROLESKEY] = roles;
            }
        }

        /// <summary>
        /// Joining with commas and then splitting again breaks apart any role name that contains a
        /// comma. For ["A","B"] the string is "A,B" and the result is { "A", "B" }.
        /// </summary>
        private static string[] SplitRolesString(List<string> roles)
        {
            string forSplitting = string.Empty;
            if (roles != null && roles.Count > 0)
            {
                for (int counter = 0; counter < roles.Count; counter++)
                {
                    forSplitting += roles[counter];
                    if (counter != roles.Count - 1)
                    {
                        forSplitting += ",";
                    }
                }
            }
            return forSplitting.Split(',');
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private List<string> GetRolesFromSession()
        {
            List<string> roles = new List<string>();
            try
            {
                // Reading RoleBuilt here can itself regenerate the roles; if it is false, the
                // result is an empty list.
                if (RoleBuilt)
                {
                    // I just may to get it from the session variable
                    ReadUserRolesFromSession(out roles);
                }
               
            }
            catch (ProviderException exception1)
            {
                LogSecurityFactory.Current.Error(exception1.Message, exception1);
                return roles;

            }
            catch (Exception exception)
            {
                LogSecurityFactory.Current.Error("Unable to transform roles in session into a list.", exception);
                throw;
            }
            return roles;
        }
        #endregion
    }
}
