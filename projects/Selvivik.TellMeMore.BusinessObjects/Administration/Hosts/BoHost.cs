using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Defines the behavior of a host.
    /// </summary>
    public sealed class BoHost : BoCrud<Host>
    {
        /// <summary>
        /// Gets the list of existing hosts.
        /// </summary>
        /// <returns>The list of existing hosts.</returns>
        public static Collection<Host> GetHostList()
        {
            // Each call builds a new data access object and returns a newly loaded collection of
            // all hosts.
            try
            {
                var da = DaHostFactory.CreateFactory();
                return da.SelectAll();
            }
            catch (DataAccessException dataAccessException)
            {
                // Data access failures become DataSourceAccessException; any other failure is
                // wrapped in BusinessException with a null message.
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets the available disciplines for the host.
        /// </summary>
        /// <returns>The available disciplines for the host.</returns>
        public Collection<Discipline> GetAvailableDisciplines()
        {
            try
            {
                // The list holds every discipline from the data source; the host Id is not passed
                // to the query.
                var da = DaDisciplineFactory.CreateFactory();

                return da.SelectAll();
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                // A missing record is reported as an invalid host id, even though the query does
                // not filter on the host.
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets the administrator portal parameters data.
        /// </summary>
        /// <value>The administrator portal parameters data.</value>
        public AdministratorPortalParameters AdministratorPortalParameters
        {
            get
            {
                // Loaded lazily on first access and cached for the object's lifetime; later reads
                // never reload, so changes made through another BoHost instance are not seen.
                if (_administratorPortalParameters == null)
                {
                    ReadAdministratorPortalParameters();
                }

                return _administratorPortalParameters;
            }
            private set
            {
                _administratorPortalParameters = value;
            }
        }

        /// <summary>
        /// Gets the tutor portal parameters data.
        /// </summary>
        /// <value>The tutor portal parameters data.</value>
        public TutorPortalParameters TutorPortalParameters
        {
            get
            {
                if (_tutorPortalParameters == null)
                {
                    ReadTutorPortalParameters();
                }

                return _tutorPortalParameters;
            }
            private set
            {
                _tutorPortalParameters = value;
            }
        }

        /// <summary>
        /// Gets the learning path management options data.
        /// </summary>
        /// <value>The learning path management options data.</value>
        public LearningPathManagementOptions LearningPathManagementOptions
        {
            get
            {
                if (_learningPathManagementOptions == null)
                {
                    ReadLearningPathManagementOptions();
                }

                return _learningPathManagementOptions;
            }
            private set
            {
                _learningPathManagementOptions = value;
            }
        }
        
        /// <summary>
        /// Gets the modules access options data.
        /// </summary>
        /// <value>The modules access options data.</value>
        public ModulesAccessOptions ModulesAccessOptions
        {
            get
            {
                if (_modulesAccessOptions == null)
                {
                    ReadModulesAccessOptions();
                }

                return _modulesAccessOptions;
            }
            private set
            {
                _modulesAccessOptions = value;
            }
        }
        
        /// <summary>
        /// Gets the service tracking parameters data.
        /// </summary>
        /// <value>The service tracking parameters data.</value>
        public ServiceTrackingParameters ServiceTrackingParameters
        {
            get
            {
                if (_serviceTrackingParameters == null)
                {
                    ReadServiceTrackingParameters();
                }

                return _serviceTrackingParameters;
            }
            private set
            {
                _serviceTrackingParameters = value;
            }
        }
        
        /// <summary>
        /// Gets the pupil portal parameters data.
        /// </summary>
        /// <value>The pupil portal parameters data.</value>
        public PupilPortalParameters PupilPortalParameters
        {
            get
            {
                if (_pupilPortalParameters == null)
                {
                    ReadPupilPortalParameters();
                }

                return _pupilPortalParameters;
            }
            private set
            {
                _pupilPortalParameters = value;
            }
        }

        /// <summary>
        /// The administrator portal parameters data of host.
        /// </summary>
        private AdministratorPortalParameters _administratorPortalParameters;

        /// <summary>
        /// The tutor portal parameters data of host.
        /// </summary>
        private TutorPortalParameters _tutorPortalParameters;

        /// <summary>
        /// The learning path management options data of host.
        /// </summary>
        private LearningPathManagementOptions _learningPathManagementOptions;

        /// <summary>
        /// The modules access options data of host.
        /// </summary>
        private ModulesAccessOptions _modulesAccessOptions;
                
        /// <summary>
        /// The service tracking parameters data of host.
        /// </summary>
        private ServiceTrackingParameters _serviceTrackingParameters;
                
        /// <summary>
        /// The pupil portal parameters data of host.
        /// </summary>
        private PupilPortalParameters _pupilPortalParameters;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BoHost"/> class.
        /// </summary>
        /// <param name="hostMarketType">Type of the market.</param>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="hostDescription">Description of the host.</param>
        /// <param name="personalization">Specific personal information.</param>
        /// <param name="hostPersonalizedLogoId">The identifier of the personalized logo.</param>
        /// <param name="hostEstablishmentAutoRecordCode">The establishment auto record code.</param>
        /// <param name="hostRecoType">Type of the reco.</param>
        public BoHost(MarketType hostMarketType, string hostName, string hostDescription, string personalization,
                      SelvivikId hostPersonalizedLogoId, string hostEstablishmentAutoRecordCode, RecoType hostRecoType)
        {
            // Only the market type, name, description, personalization, logo, auto record code and
            // reco type come from the caller; the host is always created active, and the
            // identifier fields passed as SelvivikId.Empty are left for the data layer and for
            // Create to fill in.
            Data = new Host(SelvivikId.Empty, hostMarketType, true, hostName, hostDescription, personalization,
                            hostPersonalizedLogoId, hostEstablishmentAutoRecordCode, SelvivikId.Empty, hostRecoType, SelvivikId.Empty, SelvivikId.Empty, SelvivikId.Empty);
            // Create runs straight from this constructor, so building a BoHost with this overload
            // writes the host, its parameter sets and a default client to the data source before
            // the constructor returns.
            Create();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoHost"/> class.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        public BoHost(SelvivikId hostId)
            : base(hostId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoHost"/> class.
        /// </summary>
        /// <param name="hostDataToAttach">The host data to attach.</param>
        public BoHost(Host hostDataToAttach)
            : base(hostDataToAttach)
        {
        }

        /// <summary>
        /// Reads the administrator portal parameters.
        /// </summary>
        private void ReadAdministratorPortalParameters()
        {
            try
            {
                // A missing row for this host is reported as InvalidHostIdException, the same as a
                // missing host.
                AdministratorPortalParameters = DaAdministratorPortalParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the tutor portal parameters.
        /// </summary>
        private void ReadTutorPortalParameters()
        {
            try
            {
                TutorPortalParameters = DaTutorPortalParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the learning path management options.
        /// </summary>
        private void ReadLearningPathManagementOptions()
        {
            try
            {
                // Option sets are loaded by host id through LoadByHostId, while portal and
                // tracking parameters use LoadById with the same host Id.
                LearningPathManagementOptions = DaLearningPathManagementOptionsFactory.CreateFactory().LoadByHostId(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the modules access options.
        /// </summary>
        private void ReadModulesAccessOptions()
        {
            try
            {
                ModulesAccessOptions = DaModulesAccessOptionsFactory.CreateFactory().LoadByHostId(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Reads the service tracking parameters.
        /// </summary>
        private void ReadServiceTrackingParameters()
        {
            try
            {
                ServiceTrackingParameters = DaServiceTrackingParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Reads the pupil portal parameters.
        /// </summary>
        private void ReadPupilPortalParameters()
        {
            try
            {
                PupilPortalParameters = DaPupilPortalParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Updates the data of the host.
        /// </summary>
        /// <param name="hostActive">if set to <c>true</c> the host is active.</param>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="hostDescription">Description of the host.</param>
        /// <param name="hostPersonalization">The personalization.</param>
        /// <param name="hostPersonalizedLogoId">The personalized logo id.</param>
        /// <param name="hostEstablishmentAutoRecordCode">The establishment auto record code.</param>
        public void Update(bool? hostActive, string hostName, string hostDescription, string hostPersonalization, SelvivikId hostPersonalizedLogoId, string hostEstablishmentAutoRecordCode)
        {
            // Each argument left null keeps its current value, so callers pass null for fields
            // they do not want to change; an empty string is not null and does overwrite.
            if (hostActive != null)
            {
                Data.Active = hostActive.Value;
            }

            if (hostName != null)
            {
                Data.Name = hostName;
            }

            if (hostDescription != null)
            {
                Data.Description = hostDescription;
            }

            if (hostPersonalization != null)
            {
                Data.Personalization = hostPersonalization;
            }

            // A null logo id leaves the logo unchanged; SelvivikId.Empty is not null and is
            // written as given.
            if (hostPersonalizedLogoId != null)
            {
                Data.PersonalizedLogoId = hostPersonalizedLogoId;
            }

            if (hostEstablishmentAutoRecordCode != null)
            {
                Data.EstablishmentAutoRecordCode = hostEstablishmentAutoRecordCode;
            }

            // Only the host row is written here; the parameter sets are saved through their own
            // Update methods.
            Update();
        }
        
        /// <summary>
        /// Updates the administrator portal parameters.
        /// </summary>
        /// <param name="administratorPortalParametersEnableClientAccess">if set to <c>true</c> the client access is enabled.</param>
        /// <param name="administratorPortalParametersEnableTutorAccess">if set to <c>true</c> the tutor access is enabled.</param>
        /// <param name="administratorPortalParametersEnableServiceProviderAccess">if set to <c>true</c> the service provider access is enabled.</param>
        /// <param name="administratorPortalParametersEnableSupportTechnicianAccess">if set to <c>true</c> the support technician access is enabled.</param>
        /// <param name="administratorPortalParametersEnableTutorPoolAccess">if set to <c>true</c> the tutor pool access is enabled.</param>
        /// <param name="administratorPortalParametersEnableEnableELearningProjectManagerAccess">if set to <c>true</c> the e learning project manager access is enabled.</param>
        /// <param name="administratorPortalParametersEnablePedagogicGroupAccess">if set to <c>true</c> the pedagogic group access is enabled.</param>
        /// <param name="administratorPortalParametersEnableTrackingServiceAccess">if set to <c>true</c> the tracking service access is enabled.</param>
        public void UpdateAdministratorPortalParameters(bool? administratorPortalParametersEnableClientAccess,
            bool? administratorPortalParametersEnableTutorAccess, 
            bool? administratorPortalParametersEnableServiceProviderAccess,
            bool? administratorPortalParametersEnableSupportTechnicianAccess,
            bool? administratorPortalParametersEnableTutorPoolAccess,
            bool? administratorPortalParametersEnableEnableELearningProjectManagerAccess,
            bool? administratorPortalParametersEnablePedagogicGroupAccess,
            bool? administratorPortalParametersEnableTrackingServiceAccess)
        {
            try
            {
                // Reading AdministratorPortalParameters may load it from the data source first, so
                // a host without stored parameters fails here with InvalidHostIdException before
                // any value is set.
                if (administratorPortalParametersEnableClientAccess != null)
                {
                    AdministratorPortalParameters.EnableClientAccess = administratorPortalParametersEnableClientAccess.Value;
                }

                if (administratorPortalParametersEnableTutorAccess != null)
                {
                    AdministratorPortalParameters.EnableTutorAccess = administratorPortalParametersEnableTutorAccess.Value;
                }

                if (administratorPortalParametersEnableServiceProviderAccess != null)
                {
                    AdministratorPortalParameters.EnableServiceProviderAccess = administratorPortalParametersEnableServiceProviderAccess.Value;
                }

                if (administratorPortalParametersEnableSupportTechnicianAccess != null)
                {
                    AdministratorPortalParameters.EnableSupportTechnicianAccess = administratorPortalParametersEnableSupportTechnicianAccess.Value;
                }

                if (administratorPortalParametersEnableTutorPoolAccess != null)
                {
                    AdministratorPortalParameters.EnableTutorPoolAccess = administratorPortalParametersEnableTutorPoolAccess.Value;
                }

                if (administratorPortalParametersEnableEnableELearningProjectManagerAccess != null)
                {
                    AdministratorPortalParameters.EnableELearningProjectManagerAccess = administratorPortalParametersEnableEnableELearningProjectManagerAccess.Value;
                }

                if (administratorPortalParametersEnablePedagogicGroupAccess != null)
                {
                    AdministratorPortalParameters.EnablePedagogicGroupAccess = administratorPortalParametersEnablePedagogicGroupAccess.Value;
                }

                if (administratorPortalParametersEnableTrackingServiceAccess != null)
                {
                    AdministratorPortalParameters.EnableTrackingServiceAccess = administratorPortalParametersEnableTrackingServiceAccess.Value;
                }
                
                // The whole parameter object is written back with Add even when every argument is
                // null, so a call with all nulls still stores the current values again.
                DaAdministratorPortalParametersFactory.CreateFactory().Add(AdministratorPortalParameters, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Updates the pupil portal parameters.
        /// </summary>
        /// <param name="pupilPortalParametersEnableResourcesCenter">if set to <c>true</c> the resources center is enabled.</param>
        /// <param name="pupilPortalParametersBestPupilPodium">if set to <c>true</c> the best pupil podium is enabled.</param>
        public void UpdatePupilPortalParameters(bool? pupilPortalParametersEnableResourcesCenter, bool? pupilPortalParametersBestPupilPodium)
        {
            try
            {
                if (pupilPortalParametersEnableResourcesCenter != null)
                {
                    PupilPortalParameters.EnableResourcesCenter = pupilPortalParametersEnableResourcesCenter.Value;
                }

                if (pupilPortalParametersBestPupilPodium != null)
                {
                    PupilPortalParameters.EnableBestPupilsPodium = pupilPortalParametersBestPupilPodium.Value;
                }
                
                DaPupilPortalParametersFactory.CreateFactory().Add(PupilPortalParameters, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Updates the service tracking parameters.
        /// </summary>
        /// <param name="serviceTrackingParametersSyntheticTrackingRetentionDuration">Duration of the service tracking parameters synthetic tracking retention.</param>
        /// <param name="serviceTrackingParametersDetailedTrackingRetentionDuration">Duration of the service tracking parameters detailed tracking retention.</param>
        /// <param name="serviceTrackingParametersInactivatedDelayTracking">The service tracking parameters inactivated delay tracking.</param>
        public void UpdateServiceTrackingParameters(TimeSpan serviceTrackingParametersSyntheticTrackingRetentionDuration, TimeSpan serviceTrackingParametersDetailedTrackingRetentionDuration, TimeSpan serviceTrackingParametersInactivatedDelayTracking)
        {
            try
            {
                // Unlike the other update methods, all three durations are required and always
                // overwrite the stored values; there is no null case here.
                ServiceTrackingParameters.SyntheticTrackingRetentionDuration = serviceTrackingParametersSyntheticTrackingRetentionDuration;
                ServiceTrackingParameters.DetailedTrackingRetentionDuration = serviceTrackingParametersDetailedTrackingRetentionDuration;
                ServiceTrackingParameters.InactivatedDelayTracking = serviceTrackingParametersInactivatedDelayTracking;
                
                // Tracking parameters are saved with Change, while the portal parameter sets are
                // saved with Add.
                DaServiceTrackingParametersFactory.CreateFactory().Change(ServiceTrackingParameters, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Updates the tutor portal parameters.
        /// </summary>
        /// <param name="tutorPortalParametersEnableMessageTypesConsultation">if set to <c>true</c> the message type consultation is enabled.</param>
        /// <param name="tutorPortalParametersEnableMessageTypesCreation">if set to <c>true</c> the message type creation is enabled.</param>
        /// <param name="tutorPortalParametersEnableMessageTypesModification">if set to <c>true</c> the message type modification is enabled.</param>
        public void UpdateTutorPortalParameters(bool? tutorPortalParametersEnableMessageTypesConsultation, bool? tutorPortalParametersEnableMessageTypesCreation, bool? tutorPortalParametersEnableMessageTypesModification)
        {
            try
            {
                if (tutorPortalParametersEnableMessageTypesConsultation != null)
                {
                    TutorPortalParameters.EnableMessageTypesConsultation = tutorPortalParametersEnableMessageTypesConsultation.Value;
                }

                if (tutorPortalParametersEnableMessageTypesCreation != null)
                {
                    TutorPortalParameters.EnableMessageTypesCreation = tutorPortalParametersEnableMessageTypesCreation.Value;
                }

                if (tutorPortalParametersEnableMessageTypesModification != null)
                {
                    TutorPortalParameters.EnableMessageTypesModification = tutorPortalParametersEnableMessageTypesModification.Value;
                }
                
                DaTutorPortalParametersFactory.CreateFactory().Add(TutorPortalParameters, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Updates the learning path management options.
        /// </summary>
        /// <param name="learningPathManagementOptionsEnableSendLearningPathToPupil">if set to <c>true</c> the release of learning path is done for a pupil.</param>
        public void UpdateLearningPathManagementOptions(bool? learningPathManagementOptionsEnableSendLearningPathToPupil)
        {
            try
            {
                if (learningPathManagementOptionsEnableSendLearningPathToPupil != null)
                {
                    LearningPathManagementOptions.EnableSendLearningPathToPupil = learningPathManagementOptionsEnableSendLearningPathToPupil.Value;
                }

                // Options are written back through AddToHost, the same call Create uses to store
                // the initial set.
                DaLearningPathManagementOptionsFactory.CreateFactory().AddToHost(LearningPathManagementOptions, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Updates the modules access options.
        /// </summary>
        /// <param name="modulesAccessOptionsEnableCommunicationModuleAccess">if set to <c>true</c> [modules access options enable communication module access].</param>
        public void UpdateModulesAccessOptions(bool? modulesAccessOptionsEnableCommunicationModuleAccess)
        {
            try
            {
                if (modulesAccessOptionsEnableCommunicationModuleAccess != null)
                {
                    ModulesAccessOptions.EnableCommunicationModuleAccess = modulesAccessOptionsEnableCommunicationModuleAccess.Value;
                }

                DaModulesAccessOptionsFactory.CreateFactory().AddToHost(ModulesAccessOptions, Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Creates a new host or many objects linked to the host in the data source.
        /// </summary>
        protected override void Create()
        {
            try
            {
            	// sets the host default interface language to the application default one as there is no language tab to specify it on host edition panel
            	Data.DefaultInterfaceLanguageId = DaInterfaceLanguageFactory.CreateFactory().ApplicationDefaultInterfaceLanguageId();
            	
                // creates host
                var da = DaHostFactory.CreateFactory();
                da.Add(Data);
                // Id is taken from Data only after Add, because the data layer assigns the
                // identifier; every parameter set below is keyed on this Id.
                Id = Data.Id;

                // creates administrators portal parameters
                var administratorPortalParameters = new AdministratorPortalParameters();
                DaAdministratorPortalParametersFactory.CreateFactory().Add(administratorPortalParameters, Id);

                // creates tutor portal parameters
                var tutorPortalParameters = new TutorPortalParameters();
                DaTutorPortalParametersFactory.CreateFactory().Add(tutorPortalParameters, Id);

                // creates default path management options or modules access options depending on the market of the host
                switch (Data.TypeOfMarket)
                {
                    case MarketType.Education:
                        var learningPathManagementOptions = new LearningPathManagementOptions();
                        DaLearningPathManagementOptionsFactory.CreateFactory().AddToHost(learningPathManagementOptions, Id);
                        break;
                    case MarketType.SelfTraining:
                        // sets default modules access options
                        var modulesAccessOptions = new ModulesAccessOptions();
                        DaModulesAccessOptionsFactory.CreateFactory().AddToHost(modulesAccessOptions, Id);
                        break;

                    case MarketType.Enterprise:
                        break;
                }

                // creates service tracking parameters
                var serviceTrackingParameters = new ServiceTrackingParameters();
                DaServiceTrackingParametersFactory.CreateFactory().Add(serviceTrackingParameters, Id);
                
                // creates pupil portal parameters
                var pupilPortalParameters = new PupilPortalParameters();
                DaPupilPortalParametersFactory.CreateFactory().Add(pupilPortalParameters, Id);

                // creates default client
                var clientDefault = new BoClient("Default", "Default description", "", "Default", SelvivikId.Empty, Data.TypeOfMarket, Id);
                // The default client link is stored in the data source and copied into Data, so
                // the in-memory host agrees with the stored one without a reload.
                da.SetDefaultClient(Id, clientDefault.Id);
                Data.DefaultClientId = clientDefault.Id;
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the host in the data source.
        /// </summary>
        protected override void Read()
        {
            try
            {
                var da = DaHostFactory.CreateFactory();
                Data = da.LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                // Here a data access failure is wrapped in BusinessException rather than
                // DataSourceAccessException, unlike the list and update paths.
                throw new BusinessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Updates the host in the data source.
        /// </summary>
        protected override void Update()
        {
            try
            {
                var da = DaHostFactory.CreateFactory();
                da.Change(Data);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Deletes the host and all objects linked to the host in the data source.
        /// </summary>
        public override void Delete()
        {
            // The dependency check runs before anything is removed, so a host that still has
            // non-deletable clients, groups or tutors throws HostCannotBeDeletedException and
            // leaves the data source untouched.
            if (!CanBeDeleted())
            {
                throw new HostCannotBeDeletedException(Id);
            }

            try
            {
                // delete default client
                var defaultClient = new BoClient(Data.DefaultClientId);
                defaultClient.Delete();

                // detach clients
                var clients = new BoHostClients(Data);
                // Clients, pedagogic groups and tutors are removed with DeleteListItems, while
                // host administrators are only detached, so administrator records survive the
                // host.
                clients.DeleteListItems();
                
                // detach pedagogic groups
                var pedagogicGroups = new BoHostPedagogicGroups(Data);
                pedagogicGroups.DeleteListItems();

                // detach tutors
                var tutors = new BoHostTutor(Id);
                tutors.DeleteListItems();

                // detach host administrators
                var hostAdministrators = new BoHostHostAdministrators(Id);
                hostAdministrators.DetachAllItems();

                // delete administrators portal parameters
                DaAdministratorPortalParametersFactory.CreateFactory().Delete(Id);

                // delete tutor portal parameters
                DaTutorPortalParametersFactory.CreateFactory().Delete(Id);

                // delete path management options or modules access options depending on the market of the host
                switch (Data.TypeOfMarket)
                {
                    case MarketType.Education:
                        DaLearningPathManagementOptionsFactory.CreateFactory().DeleteFromHost(Id);
                        break;

                    case MarketType.SelfTraining:
                        DaModulesAccessOptionsFactory.CreateFactory().DeleteFromHost(Id);
                        break;

                    case MarketType.Enterprise:
                        break;
                }

                // delete service tracking parameters
                DaServiceTrackingParametersFactory.CreateFactory().Delete(Id);
                
                // delete pupil portal parameters
                DaPupilPortalParametersFactory.CreateFactory().Delete(Id);

                // deletes the host
                DaHostFactory.CreateFactory().Delete(Id);

                // Clearing Id and Data marks the object as no longer bound to a stored host; any
                // later use of the lazy parameter properties would query with an empty identifier.
                Id = SelvivikId.Empty;
                Data = null;
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                // If the record is missing, Id may already have been cleared when the exception is
                // thrown, so the reported identifier can be empty.
                throw new InvalidHostIdException(Id, null, dataAccessRecordNotFoundException);
            }
            catch (DataAccessException dataAccessException)
            {
                // Unlike Create and Update, data access failures here come back as a plain
                // BusinessException rather than DataSourceAccessException, so callers catching the
                // narrower type will not see deletion failures.
                throw new BusinessException(null, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Determines whether the host can be deleted.
        /// Checks if no clients, users and customizations use the host.
        /// </summary>
        /// <returns>True if no objects use the host, else false.</returns>
        public override bool CanBeDeleted()
        {
            try
            {
            	// no clients can use the host
                var clients = new BoHostClients(Id);
                if (!clients.AllListItemsCanBeDeleted())
                {
                    return false;
                }

                // no users can use the default client
                var defaultClient = new BoClient(Data.DefaultClientId);
                if (!defaultClient.CanBeDeleted())
                {
                    return false;
                }
                
                // no pedagogic groups can use the host
                var pedagogicGroups = new BoHostPedagogicGroups(Id);
                if (!pedagogicGroups.AllListItemsCanBeDeleted())
                {
                    return false;
                }                

                // no tutors can use the host
                var tutors = new BoHostTutor(Id);
                if (!tutors.AllListItemsCanBeDeleted())
                {
                    return false;
                }

                return true;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }        
    }
}
