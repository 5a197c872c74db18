/*
 * Exposes pupil administration as one shared instance: creating, duplicating, updating and
 * deleting pupils, attaching disciplines, levels and test results to them, and reading or writing
 * their options. Most methods take a user account id, resolve it to the pupil actor id with
 * BoUserAccountActor.GetActorId, then build a BoPupil, BoPupilLearningProject or BoLearningProject
 * around that id and delegate the work to it. Each method that creates a new account builds it
 * before the pupil, because the pupil constructor takes the new account's Id. Many methods rethrow
 * BusinessException untouched and wrap any other exception in a new BusinessException with a null
 * message, while the options and list methods report failures as DataSourceAccessException. Apart
 * from its instance the class keeps no state, so calls do not depend on each other's order.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;

using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Product;
using Selvivik.TellMeMore.BusinessData.Product;


namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /////////////////////////////////////////////////////////////////////////
    //
    /// <summary>
    /// For the Tell Me More Administration software. 
    /// This class provides a business process for the Pupil object.
    /// </summary>
    //
    /////////////////////////////////////////////////////////////////////////
    public sealed class BpPupils
    {
        // SingletonClass members
        private static object _syncRoot = new object();
        /// <summary>
        /// Volatile so that a thread reading the field outside the lock sees a fully constructed
        /// object once another thread has assigned it.
        /// </summary>
        private static volatile BpPupils _instance = null;
        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain an object of this
        /// class.
        /// </summary>
        private BpPupils() { }
        /// <summary>
        /// Lazily created on first access and shared by every caller afterwards.
        /// </summary>
        public static BpPupils Instance
        {
            get
            {
                // This first check runs without the lock so that, once the instance exists, every
                // later read returns it without contention.
                if (_instance == null)
                {
                    // The lock is taken only while the field is still null, which in practice
                    // means only during the first calls.
                    lock (_syncRoot)
                    {
                        // Second check inside the lock: two threads can both pass the outer check
                        // while the field is null; only the first to take the lock constructs, the
                        // second finds the field set and reuses it, so only one BpPupils is
                        // created.
                        if (_instance == null)
                            _instance = new BpPupils();
                    }
                }
                return _instance;
            }
        } // property Instance

        
        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get a pupil by its user aaccount
        /// </summary>
        /// <param name="userAccountId">User Id</param>
        /// <returns>A PupilUserAccountView</returns>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public PupilUserAccountView GetPupil(SelvivikId userAccountId)
        {
            // The view is loaded by pupil actor id, not by the user account id passed in;
            // GetActorId converts one to the other for ActorType.Pupil. There is no try block, so
            // any exception from the factory or the lookup reaches the caller unwrapped.
            IDaPupilUserAccountView daDataSource = DaPupilUserAccountViewFactory.CreateFactory();
            return daDataSource.LoadById( BoUserAccountActor.GetActorId( userAccountId, ActorType.Pupil ) );
        } // method GetPupil


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Create a pupil
        /// </summary>
        /// <param name="clientId">The client where to add the pupil</param>
        /// <param name="userAccountUserName">The user account use rname</param>
        /// <param name="userAccountPassword">The user account password</param>
        /// <param name="userAccountFirstName">The user account first name</param>
        /// <param name="userAccountLastName">The user account last name</param>
        /// <param name="userAccountTimeZoneId">The user account time zone id</param>
        /// <param name="userAccountInterfaceLanguage">The user account interface languageid</param>
        /// <param name="userAccountEmailAddress">The user account email address</param>
        /// <param name="userAccountPhoneNumber">The user account phone number</param>
        /// <param name="userAccountInstantMessagingId">The user account instant messaging id</param>
        /// <param name="userAccountInstantMessagingApplication">The user account instant messaging application</param>
        /// <param name="pupilEducationLevel">The pupil educationlevel</param>
        /// <param name="pupilCreationMode">The pupil creation mode</param>
        /// <param name="pupilLocation">The pupil location</param>
        /// <param name="pupilRecoMode">The pupil reco mode</param>
        /// <returns>The Id of the created Pupil</returns>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        [SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by john.smith" )]
        public SelvivikId CreatePupil(
            SelvivikId clientId,
            string userAccountUserName,
            string userAccountPassword,
            string userAccountFirstName,
            string userAccountLastName,
            SelvivikId userAccountTimeZoneId,
            string userAccountInterfaceLanguage,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication,
            string pupilEducationLevel,
            PupilCreationMode pupilCreationMode,
            PupilLocation pupilLocation,
            RecoMode pupilRecoMode )
        {
            // Declared outside the first try so the second block can read the new account's Id.
            BoUserAccount newUser = null;
            
            // Account creation and pupil creation are wrapped separately, with the same rule in
            // both: a BusinessException is rethrown unchanged, keeping its stack trace, and any
            // other exception becomes the inner exception of a BusinessException with no message.
            try
            {
                // All account fields come straight from the parameters; no length or format check
                // is made at this level.
                newUser = new BoUserAccount(
                    userAccountUserName,
                    userAccountPassword,
                    userAccountFirstName,
                    userAccountLastName,
                    userAccountTimeZoneId,
                    userAccountInterfaceLanguage,
                    userAccountEmailAddress,
                    userAccountPhoneNumber,
                    userAccountInstantMessagingId,
                    userAccountInstantMessagingApplication );
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e ) { throw new BusinessException( null, e ); }

            
            try
            {
                // The pupil is linked to the account through newUser.Id, so it has to be built
                // after the account. The constructed object is not kept; only its construction
                // matters here. If this step throws, the account built above is not removed by
                // this method.
                new BoPupil(
                    newUser.Id,
                    clientId,
                    pupilEducationLevel,
                    pupilCreationMode,
                    pupilLocation,
                    pupilRecoMode );

                // The returned id is the user account id, not the pupil actor id; the other
                // methods of this class take this account id and resolve the pupil themselves.
                return newUser.Id;
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e2 ) { throw new BusinessException( null, e2 ); }
        } // method CreatePupil


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Create a local pupil
        /// </summary>
        /// <param name="userAccountUserName">The user account use rname</param>
        /// <param name="userAccountInterfaceLanguage">The user account interface languageid</param>
        /// <returns>The Id of the created Pupil</returns>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by john.smith" )]
        [ExceptionLogger]
        public SelvivikId CreateLocalPupil( string userAccountUserName, string userAccountInterfaceLanguage )
        {
            // Upper bound on the user name length; the lower bound is 1, so an empty name is
            // rejected. Example: a 41-character name fails the check below, a 40-character one
            // passes.
            int allowedUserAccountUserNameLength = 40;

            BoUserAccount newUser = null;

            // Everything sits in one try, so a null userAccountUserName raises
            // NullReferenceException on the Length check, which the last catch wraps in a
            // BusinessException.
            try
            {
                // check length of user name
                if ( userAccountUserName.Length < 1 || userAccountUserName.Length > allowedUserAccountUserNameLength )
                {
                    // Rethrown unchanged by the first catch if BadStringLengthException derives
                    // from BusinessException, otherwise wrapped by the second.
                    throw new BadStringLengthException( "userAccountUserName", userAccountUserName );
                }

                // A local pupil gets only a user name and an interface language; password, names,
                // email, phone and messaging id are empty strings, the time zone is the id built
                // from "TimezoneUtc" and the messaging application is "None".
                newUser = new BoUserAccount(
                    userAccountUserName,
                    string.Empty, // password
                    string.Empty, // firstname
                    string.Empty, // lastname
                    new SelvivikId( "TimezoneUtc" ), //timezone
                    userAccountInterfaceLanguage,
                    string.Empty, // email
                    string.Empty, // phone number
                    string.Empty, // instant messaging id
                    "None" ); // instant messaging app
                

                // Add the user to the first host and the first client
                Collection<Host> hostList = BoHost.GetHostList();
                // Only the first host returned is used. With no host the method stops before any
                // pupil exists, though the account above has already been constructed by then.
                if ( hostList.Count < 1 )
                {
                    throw new BusinessException( "BpPupil.CreateLocalPupil : The solution does not contain any host" );
                }

                // Likewise only the first client of that first host receives the pupil.
                Collection<Client> clientList =
                    new BoHostClients( hostList[ 0 ].Id ).ListOfData;
                if ( clientList.Count < 1 )
                {
                    // The host id is put into the message so the empty host can be identified.
                    throw new BusinessException( "BpPupil.CreateLocalPupil : The host does not contain any client. hostId=" + hostList[ 0 ].Id );
                }
                // Fixed pupil settings for local creation: empty education level, the
                // BH_PM_Offline creation mode, the BH_PL_Classroom location and the BH_RM_None
                // reco mode.
                new BoPupil(
                    newUser.Id,
                    clientList[ 0 ].Id,
                    string.Empty,
                    PupilCreationMode.BH_PM_Offline,
                    PupilLocation.BH_PL_Classroom,
                    RecoMode.BH_RM_None );

                // Attach the list of disciplines
                Collection<Discipline> disciplineList = BoDiscipline.GetAllAvailableDisciplines();
                // Every available discipline is attached through AddDisciplineToPupil on this same
                // object.
                foreach ( Discipline discipline in disciplineList )
                {
                    // AddDisciplineToPupil resolves the pupil again from the account id and throws
                    // when the pupil already learns the discipline, so a discipline listed twice
                    // would abort the creation at its second occurrence.
                    AddDisciplineToPupil( newUser.Id, discipline.Id );
                }

                // Attach the list of levels
                ProductSettings productSettings = BoProduct.GetProductSettings( "en-US", SelvivikId.Empty );
                // The content version comes from product settings read with the fixed "en-US"
                // culture and an empty id, while the activated levels below are filtered by the
                // pupil's own interface language.
                int contentVersionId = productSettings.ContentVersion;

                Collection<Level> listLevel =
                    BoProductActivation.GetActivatedLevels( contentVersionId, userAccountInterfaceLanguage );

                // Levels and learning paths are assigned only when at least one level is activated
                // for that version and language; with none, the pupil keeps its disciplines and
                // the account id is still returned.
                if ( listLevel.Count > 0 )
                {
                    // Levels are assigned before learning paths; both calls receive the full
                    // discipline list and the full level list for the new account.
                    BoLevel.AssignLevelsToPupil( disciplineList, listLevel, newUser.Id );
                    BoLearningPath.AssignLearningPathOfLevelToPupil( listLevel, disciplineList, newUser.Id );
                }

                // As in CreatePupil, the account id is returned rather than the pupil actor id.
                return newUser.Id;
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e3 ) { throw new BusinessException( null, e3 ); }
        } // method CreateLocalPupil


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Create a pupil for an existing user account
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        [SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by john.smith" )]
        public void CreatePupilForExistingUserAccount(
            SelvivikId userAccountId,
            SelvivikId clientId,
            string pupilEducationLevel,
            PupilCreationMode pupilCreationMode,
            PupilLocation pupilLocation,
            RecoMode pupilRecoMode )
        {
            // Only the pupil record is created: the account must already exist, no disciplines or
            // levels are attached, unlike CreateLocalPupil, and nothing is returned, so the caller
            // keeps using userAccountId.
            try
            {
                new BoPupil(
                    userAccountId,
                    clientId,
                    pupilEducationLevel,
                    pupilCreationMode,
                    pupilLocation,
                    pupilRecoMode );
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e ) { throw new BusinessException( null, e ); }
        } // method CreatePupilForExistingUserAccount


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Duplicates a pupil by creating a new user account.
        /// </summary>
        /// <param name="userAccountId">The existing user account Id.</param>
        /// <param name="clientId">The client Id where to duplicate the pupil.</param>
        /// <param name="userAccountUserName">The new user account username.</param>
        /// <param name="userAccountPassword">The new user account password.</param>
        /// <param name="userAccountFirstName">The new user account first name.</param>
        /// <param name="userAccountLastName">The new user account last name.</param>
        /// <param name="userAccountEmailAddress">The new user account email address.</param>
        /// <param name="userAccountPhoneNumber">The new user account phone number.</param>
        /// <param name="userAccountInstantMessagingId">The new user account instant messaging id.</param>
        /// <param name="userAccountInstantMessagingApplication">The new user account instant messaging application.</param>
        /// <returns>The Id of the new user account.</returns>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        [SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by john.smith" )]
        public SelvivikId DuplicatesPupilWithNewUserAccountCreation(
            SelvivikId userAccountId,
            SelvivikId clientId,
            string userAccountUserName,
            string userAccountPassword,
            string userAccountFirstName,
            string userAccountLastName,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication )
        {
            // Builds a new account and a new pupil whose settings are copied from an existing
            // pupil; disciplines, levels and test results of the source are not copied by this
            // method.
            try
            {
                // The source account is loaded first so its time zone and interface language can
                // be reused below.
                BoUserAccount duplicatedUserAccount = new BoUserAccount( userAccountId );
                BoUserAccountActor duplicatedUserAccountActor = new BoUserAccountActor( duplicatedUserAccount.Id );

                // The source account must hold the pupil role; otherwise BadTypeOfUserException
                // stops the method before anything is created.
                if ( !duplicatedUserAccountActor.UserIsActor( ActorType.Pupil ) )
                {
                    throw new BadTypeOfUserException( userAccountId, ActorType.Pupil );
                }

                // The pupil actor id comes from the already loaded actor object, then the source
                // pupil record is loaded so its fields can be copied.
                SelvivikId duplicatedPupilId = duplicatedUserAccountActor.GetActorId( ActorType.Pupil );
                BoPupil duplicatedPupil = new BoPupil( duplicatedPupilId );

                // Time zone and interface language come from the source account, not from
                // parameters; the other account fields are the caller's values.
                BoUserAccount newUserAccount =
                    new BoUserAccount(
                        userAccountUserName,
                        userAccountPassword,
                        userAccountFirstName,
                        userAccountLastName,
                        duplicatedUserAccount.Data.TimeZoneId,
                        duplicatedUserAccount.Data.InterfaceLanguageId,
                        userAccountEmailAddress,
                        userAccountPhoneNumber,
                        userAccountInstantMessagingId,
                        userAccountInstantMessagingApplication );

                // The new pupil goes into the given clientId, which may differ from the source
                // pupil's client, and takes the source's education level, creation mode, location
                // and reco mode.
                new BoPupil(
                    newUserAccount.Id,
                    clientId,
                    duplicatedPupil.Data.EducationLevel,
                    duplicatedPupil.Data.PupilCreationMode,
                    duplicatedPupil.Data.PupilLocation,
                    duplicatedPupil.Data.RecoMode );

                // Returns the new account id, matching CreatePupil.
                return newUserAccount.Id;
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e ) { throw new BusinessException( null, e ); }
        } // method DuplicatesPupilWithNewUserAccountCreation


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Update a pupil
        /// </summary>
        /// <param name="userAccountId">userAccountId</param>
        /// <param name="userAccountUserName">userAccountUserName</param>
        /// <param name="userAccountNewPassword">userAccountNewPassword</param>
        /// <param name="userAccountFirstName">userAccountFirstName</param>
        /// <param name="userAccountLastName">userAccountLastName</param>
        /// <param name="userAccountTimeZoneId">userAccountTimeZoneId</param>
        /// <param name="userAccountInterfaceLanguage">userAccountInterfaceLanguage</param>
        /// <param name="userAccountEmailAddress">userAccountEmailAddress</param>
        /// <param name="userAccountPhoneNumber">userAccountPhoneNumber</param>
        /// <param name="userAccountInstantMessagingId">userAccountInstantMessagingId</param>
        /// <param name="userAccountInstantMessagingApplication">userAccountInstantMessagingApplication</param>
        /// <param name="pupilActive">pupilActive</param>
        /// <param name="pupilEducationLevel">pupilEducationLevel</param>
        /// <param name="pupilLocation">pupilLocation</param>
        /// <param name="pupilRecoMode">pupilRecoMode</param>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public void UpdatePupil(
            SelvivikId userAccountId,
            string userAccountUserName,
            string userAccountNewPassword,
            string userAccountFirstName,
            string userAccountLastName,
            SelvivikId userAccountTimeZoneId,
            string userAccountInterfaceLanguage,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication,
            bool pupilActive,
            string pupilEducationLevel,
            PupilLocation pupilLocation,
            RecoMode pupilRecoMode )
        {
            // The account and the pupil are updated in two separate try blocks; if the second
            // block fails, the account update from the first has already run and is not reversed
            // here.
            try
            {
                BoUserAccount user =
                    new BoUserAccount( userAccountId );

                // The second argument is passed as null; every other value comes straight from the
                // parameters.
                user.Update(
                    userAccountUserName,
                    null,
                    userAccountNewPassword,
                    userAccountFirstName,
                    userAccountLastName,
                    userAccountTimeZoneId,
                    userAccountInterfaceLanguage,
                    userAccountEmailAddress,
                    userAccountPhoneNumber,
                    userAccountInstantMessagingId,
                    userAccountInstantMessagingApplication );
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e ) { throw new BusinessException( null, e ); }

            
            try
            {
                // Unlike most methods here, the pupil id is read through the account data access
                // factory rather than BoUserAccountActor.GetActorId.
                SelvivikId pupilId = DaUserAccountFactory.CreateFactory().GetUserActorId(
                    userAccountId, ActorType.Pupil );

                BoPupil pupil = new BoPupil( pupilId );
                // The creation mode is not among the updated pupil fields; it keeps the value set
                // when the pupil was created.
                pupil.Update(
                    pupilActive,
                    pupilEducationLevel,
                    pupilLocation,
                    pupilRecoMode );
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e2 ) { throw new BusinessException( null, e2 ); }

        } // method UpdatePupil


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Delete a pupil
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public void DeletePupil( SelvivikId userAccountId )
        {
            // Deletion is refused with PupilCannotBeDeletedException when the pupil reports it
            // cannot be deleted; CanPupilBeDeleted runs the same test without deleting.
            try
            {
                SelvivikId pupilId = BoUserAccountActor.GetActorId(
                    userAccountId, ActorType.Pupil );

                BoPupil pupil = new BoPupil( pupilId );

                if ( !pupil.CanBeDeleted() )
                {
                    throw new PupilCannotBeDeletedException( pupilId );
                }
                // Only the pupil is deleted here; this method does not touch the user account
                // itself.
                pupil.Delete();
            }
            catch ( BusinessException ) { throw; }
            catch ( System.Exception e ) { throw new BusinessException( null, e ); }

        } // method DeletePupil

        
        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the pupil tell me more options
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <returns>The pupil tell me more options</returns>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public PupilTellMeMoreOptions GetPupilTellMeMoreOptions( SelvivikId userId )
        {
            try
            {
                // The id goes to the data layer unchanged, with no pupil actor lookup.
                return DaPupilFactory.CreateFactory().GetPupilOptions( userId );
            }
            catch ( System.Exception e )
            {
                // Every exception, business ones included, becomes a DataSourceAccessException
                // carrying the id in its message.
                throw new DataSourceAccessException(
                    "Problem getting user's TellMeMoreOptions user Id=" + userId.ToString(), e );
            }
        } // method GetPupilTellMeMoreOptions


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Update the pupil tell me more options
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="options">The pupil tell me more options</param>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public void UpdatePupilTellMeMoreOptions( SelvivikId userId, PupilTellMeMoreOptions options )
        {
            // Validation runs outside the try, so an exception it throws reaches the caller as is
            // rather than as a DataSourceAccessException, and nothing is written when it fails.
            BoPupil.CheckTellMeMoreOptions( options );

            try
            {
                // The options come first and the user id second, the reverse of this method's own
                // parameters.
                DaPupilFactory.CreateFactory().ChangePupilOptions( options, userId );
            }
            catch ( System.Exception e )
            {
                throw new DataSourceAccessException(
                    "Problem changing user's TellMeMoreOptions user Id=" + userId.ToString(), e );
            }
        } // method UpdatePupilTellMeMoreOptions

        
        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the list of pupils matching the given filter
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public Collection<PupilUserAccountView> GetPupilList(
            SelvivikId hostId,
            SelvivikId clientId,
            SelvivikId administrativeGroupId,
            SelvivikId pedagogicGroupId,
            SelvivikId classroomId )
        {
            try
            {
                IDaPupilUserAccountView daPupil = DaPupilUserAccountViewFactory.CreateFactory();

                // Pupils in every active state are returned; the five ids narrow the result and
                // are passed through unchanged.
                Collection<PupilUserAccountView> collection = daPupil.SelectByFilter(
                    hostId, clientId, administrativeGroupId, pedagogicGroupId, classroomId, ActiveStateFilter.All );

                return collection;
            }
            catch (Selvivik.TellMeMore.DataAccess.Core.Exceptions.DataAccessException de)
            {
                // Data access failures are reported as DataSourceAccessException and everything
                // else as BusinessException; the more specific catch clause is listed first so it
                // wins.
                throw new DataSourceAccessException( null, de );
            }
            catch ( System.Exception e )
            {
                throw new BusinessException( null, e );
            }
        } // method GetPupilList


        /////////////////////////////////////////////////////////////////////////
        // CanPupilBeDeleted() 
        //
        /// <summary>
        /// Tells whether the pupil of a user account can be deleted
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [ExceptionLogger]
        public bool CanPupilBeDeleted( SelvivikId userAccountId )
        {
            // Same lookup and test as DeletePupil, without deleting, so a caller can check first.
            // Exceptions are not wrapped.
            return
                (new BoPupil(
                BoUserAccountActor.GetActorId( userAccountId, ActorType.Pupil ) )).CanBeDeleted();
        } // method CanPupilBeDeleted


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Add a discipline to a pupil
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [AccessLogger]
        [SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by john.smith" )]
        [ExceptionLogger]
        public void AddDisciplineToPupil(
            SelvivikId userAccountIdAsPupil,
            SelvivikId disciplineId )
        {
            // The pupil actor id, not the account id, keys the learning project.
            SelvivikId userIdAsPupil = BoUserAccountActor.GetActorId(
                userAccountIdAsPupil, ActorType.Pupil );

            BoPupilLearningProject pupilLearningProject = new BoPupilLearningProject(
                userIdAsPupil );

            // Adding a discipline the pupil already learns is an error rather than a no-op.
            if ( pupilLearningProject.PupilLearnsDiscipline( disciplineId ) )
            {
                throw new InvalidDisciplineIdException( disciplineId, "this pupil already learns that discipline" );
            }

            // Constructing the learning project for the pupil and discipline is what attaches the
            // discipline; the object itself is not kept.
            new BoLearningProject( userIdAsPupil, disciplineId );
        } // method AddDisciplineToPupil


        /////////////////////////////////////////////////////////////////////////
        //
        /// <summary>
        /// Remove a discipline for a pupil
        /// </summary>
        //
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public void RemoveDisciplineForPupil(
            SelvivikId userAccountIdAsPupil, 
            SelvivikId disciplineId )
        {
            // Resolves the pupil, finds its learning project for the discipline and deletes that
            // project.
            SelvivikId userId = BoUserAccountActor.GetActorId(
                 userAccountIdAsPupil, ActorType.Pupil );

            BoPupilLearningProject pupilLearningProject = new BoPupilLearningProject( userId );

            LearningProject learningProject =
                 pupilLearningProject.GetLearningProjectForDiscipline(
                 disciplineId );

            // No check is made here that the pupil learns the discipline; the result of
            // GetLearningProjectForDiscipline goes straight to the constructor.
            BoLearningProject learningProjectBo = new BoLearningProject( learningProject );
            learningProjectBo.Delete();
        } // method RemoveDisciplineForPupil


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the disciplines learnt by a pupil
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public Collection< SelvivikId > GetPupilDisciplines( SelvivikId userAccountId )
        {
            SelvivikId actorId = BoUserAccountActor.GetActorId(
                 userAccountId, ActorType.Pupil );

            BoPupilLearningProject pupilLearningProject = new BoPupilLearningProject(
                actorId );

            // The discipline ids of the pupil's learning projects, as exposed by DisciplineIds.
            return pupilLearningProject.DisciplineIds;
        } // method GetPupilDisciplines


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the level ids of a pupil for a discipline
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public Collection<SelvivikId> GetPupilLevelIds( SelvivikId userId, SelvivikId disciplineId )
        {
            // userId is passed through without resolving a pupil actor id, unlike the discipline
            // methods above.
            return BoLearningProject.GetPupilLevelIds(
                userId,
                disciplineId );
        } // method GetPupilLevelIds


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the current level of a pupil for a discipline
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public SelvivikId GetPupilCurrentLevel( SelvivikId userAccountId, SelvivikId disciplineId )
        {
            // The account id is likewise passed unchanged here and in SetPupilCurrentLevel; any
            // conversion is left to BoLearningProject.
            return BoLearningProject.GetPupilCurrentLevel(
                userAccountId, disciplineId );
        } // method GetPupilCurrentLevel


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Set the current level of a pupil for a discipline
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public void SetPupilCurrentLevel(
            SelvivikId userAccountId, SelvivikId disciplineId, SelvivikId currentLevelId )
        {
            BoLearningProject.SetPupilCurrentLevel( userAccountId, disciplineId, currentLevelId );
        } // method SetPupilCurrentLevel


        /////////////////////////////////////////////////////////////////////////
        //
        /// <summary>
        /// Add a test result to a pupil
        /// </summary>
        //
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public void AddTestResult(
            SelvivikId userAccountId,
            SelvivikId disciplineId,
            float score,
            float maxScore,
            TestType testType )
        {
            // Test results belong to the pupil record, so the account id is first resolved to the
            // pupil id. Score and maxScore are passed unchanged; no range check is made here.
            SelvivikId pupilId = BoUserAccountActor.GetActorId(
                userAccountId, ActorType.Pupil );

            BoPupil pupil = new BoPupil( pupilId );
            pupil.AddTestResult( disciplineId, score, maxScore, testType );
        } // method AddTestResult


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the last test result of a pupil
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public TestResult GetLastTestResult(
            SelvivikId userAccountId,
            SelvivikId disciplineId,
            TestType testType )
        {
            // Same resolution as AddTestResult, so reads and writes of test results address the
            // same pupil record.
            SelvivikId pupilId = BoUserAccountActor.GetActorId(
                userAccountId, ActorType.Pupil );

            BoPupil pupil = new BoPupil( pupilId );
            // Returns whatever BoPupil gives for this discipline and test type.
            return pupil.GetLastTestResult( disciplineId, testType );
        } // method GetLastTestResult


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the level tests results of a pupil
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public TestsSynthesis GetLevelTestsResults(
            SelvivikId userAccountId, 
            SelvivikId disciplineId,
            string translationLanguage )
        {
            // The account id is resolved to the pupil before the synthesis is built.
            SelvivikId pupilId = BoUserAccountActor.GetActorId(
                userAccountId, ActorType.Pupil );

            BoPupil pupil = new BoPupil( pupilId );
            // translationLanguage is passed through to BoPupil unchanged.
            return (pupil.GetLevelTestsResults( disciplineId, translationLanguage ));
        } // method GetLevelTestsResults


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Attach a pupil and a discipline to a connection session
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public SelvivikId UpdateConnectionSessionWithDiscipline(
            SelvivikId userId,
            SelvivikId connectionSessionId,
            SelvivikId disciplineId )
        {
            // The connection session is updated with the user id as given, without a pupil lookup.
            IDaConnectionSession daDataSource =
                DaConnectionSessionFactory.CreateFactory();

            // The session id comes first, then the user id and the discipline id; the id returned
            // by the data layer is handed back to the caller.
            return daDataSource.AttachPupilToConnectionSession(
                connectionSessionId,
                userId,
                disciplineId );
        } // method UpdateConnectionSessionWithDiscipline


        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the first level matching the rounded score of a test result
        /// </summary>
        /////////////////////////////////////////////////////////////////////////
        [ AccessLogger ]
        [ ExceptionLogger ]
        public Level GetPupilLevelFromTestResult( TestResult testResult, string interfaceLanguage )
        {
            // Rounds the score to an integer level number with exact halves rounded down: 3.6
            // gives floor 3 and fraction 0.6, above 0.5, so 4; 3.5 gives fraction 0.5, not above
            // 0.5, so 3; 3.2 stays 3. Negatives follow the same steps: -1.3 floors to -2, fraction
            // 0.7, so -1.
            int iScore = (int)Math.Floor( testResult.Score );
            float fScore = testResult.Score - iScore;
            if ( fScore > 0.5 )
            {
                iScore++;
            }

            // Looks up the first level whose number matches the rounded score, in the given
            // interface language.
            return BoLevel.GetFirstLevelFromNumber( iScore, interfaceLanguage );
        } // method GetPupilLevelFromTestResult
    } // class BpPupils
}
