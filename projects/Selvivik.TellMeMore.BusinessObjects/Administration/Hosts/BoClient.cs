using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// This class manages the client data and functions.
    /// </summary>
    public sealed class BoClient : BoCrud<Client>
    {
        #region members

        /// <summary>
        /// BoParameters attribute.
        /// Object containing the client parameters
        /// </summary>
        private ClientParameters _clientParameters;

        /// <summary>
        /// BoDetailedTrackingParameters attribute.
        /// Object containing the client detailed tracking parameters
        /// </summary>
        private DetailedTrackingParameters _detailedTrackingParameters;

        /// <summary>
        /// BoDetailedTrackingExtendedParameters attribute.
        /// Object containing the client detailed tracking extended parameters
        /// </summary>
        private DetailedTrackingExtendedParameters _detailedTrackingExtendedParameters;

        /// <summary>
        /// hostTypeOfMarket Attribute.
        /// used to compare with MarketType.USEducation to know if detailed tracking extended Parameters must be created at Client creation.
        /// </summary>
        private MarketType _hostTypeOfMarket;

        #endregion

        /// <summary>
        /// Return the clientParameters of the client.
        /// </summary>
        public ClientParameters ClientParameters
        {
            get
            {
                // Parameters are read lazily on first access and then cached for the life of this
                // object; later changes made elsewhere are not seen.
                if (_clientParameters == null)
                {
                    ReadClientParameters();
                }
                return _clientParameters;
            }
            private set { _clientParameters = value; }
        }

        /// <summary>
        /// Return the detailed tracking parameters of the client
        /// </summary>
        public DetailedTrackingParameters DetailedTrackingParameters
        {
            get
            {
                // Lazy load, cached after the first read like ClientParameters.
                if (_detailedTrackingParameters == null)
                {
                    ReadDetailedTrackingParameters();
                }
                return _detailedTrackingParameters;
            }
            private set { _detailedTrackingParameters = value; }
        }

        /// <summary>
        /// A get and no set is provided in order to read data for this specific parameters
        /// </summary>
        public DetailedTrackingExtendedParameters DetailedTrackingExtendedParameters
        {
            get
            {
                // Lazy load; only clients created for USEducation get this record, so for others
                // the read can fail with an invalid client id.
                if (_detailedTrackingExtendedParameters == null)
                {
                    ReadDetailedTrackingExtendedParameters();
                }
                return _detailedTrackingExtendedParameters;
            }
            private set { _detailedTrackingExtendedParameters = value; }
        }

        /// <summary>
        /// Initializes a new instance of the BoClient class and attaches the data from
        /// given informations.
        /// </summary>
        /// <param name="clientName">Name of the client.</param>
        /// <param name="clientDescription">The client description.</param>
        /// <param name="clientAdditionalClientInformation">The client additional information.</param>
        /// <param name="clientPersonalization">The client personalization.</param>
        /// <param name="clientPersonalizationLogoId">The client personalization logo identifier.</param>
        /// <param name="hostTypeOfMarket">Type of the host of market.</param>
        /// <param name="parentHostId">The parent host identifier.</param>
        /// <exception cref="BusinessException">Failure when creating the client</exception>
        public BoClient(string clientName, string clientDescription, string clientAdditionalClientInformation, string clientPersonalization, SelvivikId clientPersonalizationLogoId, MarketType hostTypeOfMarket, SelvivikId parentHostId)
        {
            // An empty id marks a new client; it starts active and the default administrative
            // group id stays empty until Create sets it in the data source.
            Data = new Client(SelvivikId.Empty,
                                true,
                                clientName,
        clientDescription,
        clientAdditionalClientInformation,
        clientPersonalization,
        clientPersonalizationLogoId,
        SelvivikId.Empty);

            // The parent host and market type must be set before Create, because Create uses both.
            ParentEntityDataId = parentHostId;

            _hostTypeOfMarket = hostTypeOfMarket;
            Create();
        }

        /// <summary>
        /// The market type is only known for clients built by the creating constructor; clients
        /// loaded by id keep the default enum value.
        /// </summary>
        MarketType HostTypeOfMarket
        {
            get
            {
                return _hostTypeOfMarket;
            }
        }

        /// <summary>
        /// Initializes a new instance of the client business object.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <exception cref="BusinessException">Failure when reading the <paramref name="clientId"/> informations</exception>
        public BoClient(SelvivikId clientId)
            : base(clientId)
        {
        }







        /// <summary>
        /// Initialize the BoClient to get access to the various parameters.
        /// </summary>
        /// <param name="clientDataToAttach"></param>
        public BoClient(Client clientDataToAttach) : base(clientDataToAttach)
        {
        }

        #region data access from parameters

        /// <summary>
        /// Reads current client parameters settings (only the client tracking ones) from the data source 
        /// based on the current client ID instance attribute.
        /// </summary>
        private void ReadClientParameters()
        {
            try
            {
                // A missing parameters record is reported as an invalid client id, not as missing
                // parameters.
                ClientParameters = DaClientParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }


        /// <summary>
        /// Reads the current client detailed tracking parameter.
        /// </summary>
        private void ReadDetailedTrackingParameters()
        {
            try
            {
                DetailedTrackingParameters = DaClientDetailedTrackingParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);

            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }


        /// <summary>
        /// Reads the current client detailed tracking extended parameter.
        /// </summary>
        private void ReadDetailedTrackingExtendedParameters()
        {
            try
            {
                DetailedTrackingExtendedParameters = DaClientDetailedTrackingExtendedParametersFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);

            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        #endregion


        /// <summary>
        /// Update all common properties of the client.
        /// If a null value is passed for any field, the existing one is kept.
        /// </summary>
        /// <param name="clientActive">if set to <c>true</c> [client active].</param>
        /// <param name="clientName">Name of the client.</param>
        /// <param name="clientDescription">The client description.</param>
        /// <param name="clientPersonalization">The client personalization.</param>
        /// <param name="clientPersonalizedLogoId">The client personalized logo identifier.</param>
        /// <param name="clientAdditionalClientInformation">The client additional information.</param>
        /// <exception cref="BusinessException">Failure when changing the <paramref name="clientActive" />, <paramref name="clientName" />, <paramref name="clientDescription"/>, <paramref name="clientPersonalizedLogoId"/> or <paramref name="clientAdditionalClientInformation"/> of the client informations</exception>
        public void Update(bool? clientActive, string clientName, string clientDescription,
                           string clientPersonalization, SelvivikId clientPersonalizedLogoId,
                           string clientAdditionalClientInformation)
        {
            if (clientActive != null)
            {
                Data.Active = (bool)clientActive;
            }

            if (clientName != null)
            {
                Data.Name = clientName;
            }

            if (clientDescription != null)
            {
                Data.Description = clientDescription;
            }

            if (clientPersonalization != null)
            {
                Data.Personalization = clientPersonalization;
            }

            if (clientPersonalizedLogoId != null)
            {
                Data.PersonalizedLogoId = clientPersonalizedLogoId;
            }

            if (clientAdditionalClientInformation != null)
            {
                Data.AdditionalClientInformation = clientAdditionalClientInformation;
            }
            Update();
        }


        /// <summary>
        /// Changes the client parameters. Expect null values if some of the properties of the client parameters remain unchanged.
        /// No property will then be updated on the data source side. 
        /// (Client must have been created before)
        /// </summary>
        /// <param name="clientParametersEnableLearningLanguagesModuleAccess">if set to <c>true</c> [client parameters enable learning languages module access].</param>
        /// <param name="clientParametersEnableFormationTypesModuleAccess">if set to <c>true</c> [client parameters enable formation types module access].</param>
        /// <param name="clientParametersEnableDetailedTrackingModuleAccess">if set to <c>true</c> [client parameters enable detailed tracking module access].</param>
        /// <exception cref="BusinessException">Failure when changing the <paramref name="clientParametersEnableLearningLanguagesModuleAccess" />, <paramref name="clientParametersEnableFormationTypesModuleAccess" />, <paramref name="clientParametersEnableDetailedTrackingModuleAccess"/>  of the client</exception>
        public void UpdateClientParameters(bool? clientParametersEnableLearningLanguagesModuleAccess, bool? clientParametersEnableFormationTypesModuleAccess, bool? clientParametersEnableDetailedTrackingModuleAccess)
        {
            try
            {
                if (clientParametersEnableLearningLanguagesModuleAccess != null)
                {
                    // Reading the property here triggers the lazy load, so only the given fields
                    // change and the rest keep their stored values.
                    ClientParameters.EnableLearningLanguagesModuleAccess = (bool)clientParametersEnableLearningLanguagesModuleAccess;
                }

                if (clientParametersEnableFormationTypesModuleAccess != null)
                {
                    ClientParameters.EnableFormationTypesModuleAccess = (bool)clientParametersEnableFormationTypesModuleAccess;
                }

                if (clientParametersEnableDetailedTrackingModuleAccess != null)
                {
                    ClientParameters.EnableDetailedTrackingModuleAccess = (bool)clientParametersEnableDetailedTrackingModuleAccess;
                }

                // The whole parameters object is saved through Add, even when no argument was
                // given.
                DaClientParametersFactory.CreateFactory().Add(ClientParameters, Id);

            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);

            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Changes the client detailed tracking parameters. Expect null values if some of the properties of the client detailed tracking parameters remain unchanged.
        /// No property will then be updated on the data source side. 
        /// (Client must have been created before)
        /// </summary>
        /// <param name="detailedTrackingParametersEnableGlobalInformation">
        /// if set to <c>true</c> [detailed tracking parameters enable global information].
        /// </param>
        /// <param name="detailedTrackingParametersEnableTestResults">
        /// if set to <c>true</c> [detailed tracking parameters enable test results].
        /// </param>
        /// <param name="detailedTrackingParametersEnableWorkingAdvancement">
        /// if set to <c>true</c> [detailed tracking parameters enable working advancement].
        /// </param>
        /// <param name="detailedTrackingParametersEnableWorkingSessions">
        /// if set to <c>true</c> [detailed tracking parameters enable working sessions].
        /// </param>
        /// <exception cref="BusinessException">Failure when changing the <paramref name="detailedTrackingParametersEnableGlobalInformation" />, <paramref name="detailedTrackingParametersEnableTestResults" />, <paramref name="detailedTrackingParametersEnableWorkingAdvancement"/>, <paramref name="detailedTrackingParametersEnableWorkingSessions"/> of the client</exception>
        public void UpdateDetailedTrackingParameters(bool? detailedTrackingParametersEnableGlobalInformation, bool? detailedTrackingParametersEnableTestResults, bool? detailedTrackingParametersEnableWorkingAdvancement, bool? detailedTrackingParametersEnableWorkingSessions)
        {
            try
            {
                if (detailedTrackingParametersEnableGlobalInformation != null)
                {
                    // The property getter loads the stored values first, so null arguments keep
                    // them.
                    DetailedTrackingParameters.EnableGlobalInformation = (bool)detailedTrackingParametersEnableGlobalInformation;
                }

                if (detailedTrackingParametersEnableTestResults != null)
                {
                    DetailedTrackingParameters.EnableTestResults = (bool)detailedTrackingParametersEnableTestResults;
                }

                if (detailedTrackingParametersEnableWorkingAdvancement != null)
                {
                    DetailedTrackingParameters.EnableWorkingAdvancement = (bool)detailedTrackingParametersEnableWorkingAdvancement;
                }

                if (detailedTrackingParametersEnableWorkingSessions != null)
                {
                    DetailedTrackingParameters.EnableWorkingSessions =
                        (bool)detailedTrackingParametersEnableWorkingSessions;
                }

                // The whole detailed tracking object is saved through Add, even when every
                // argument is null.
                DaClientDetailedTrackingParametersFactory.CreateFactory().Add(DetailedTrackingParameters, Id);

            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);

            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }



        /// <summary>
        /// Changes the client detailed tracking extended parameters. Expect null values if some of the properties of the client detailed tracking extended parameters remain unchanged.
        /// No property will then be updated on the data source side. 
        /// (Client must have been created before)
        /// </summary>
        /// <param name="detailedTrackingExtendedParametersEnableInitialLevel">
        /// if set to <c>true</c> [detailed tracking parameters enable initial level].
        /// </param>
        /// <param name="detailedTrackingExtendedParametersEnablePlanningEvents">
        /// if set to <c>true</c> [detailed tracking parameters enable planning events].
        /// </param>
        /// <param name="detailedTrackingExtendedParametersEnableServicesTracking">
        /// if set to <c>true</c> [detailed tracking parameters enable services tracking].
        /// </param>
        /// <exception cref="BusinessException">Failure when changing the <paramref name="detailedTrackingExtendedParametersEnableInitialLevel" />, <paramref name="detailedTrackingExtendedParametersEnablePlanningEvents" />, <paramref name="detailedTrackingExtendedParametersEnableServicesTracking"/> of the client</exception>
        public void UpdateDetailedTrackingExtendedParameters(bool? detailedTrackingExtendedParametersEnableInitialLevel, bool? detailedTrackingExtendedParametersEnablePlanningEvents, bool? detailedTrackingExtendedParametersEnableServicesTracking)
        {
            try
            {
                if (detailedTrackingExtendedParametersEnableInitialLevel != null)
                {
                    // The getter loads the stored extended values first; for clients without them
                    // this step fails before anything is saved.
                    DetailedTrackingExtendedParameters.EnableInitialLevel = (bool)detailedTrackingExtendedParametersEnableInitialLevel;
                }

                if (detailedTrackingExtendedParametersEnablePlanningEvents != null)
                {
                    DetailedTrackingExtendedParameters.EnablePlanningEvents = (bool)detailedTrackingExtendedParametersEnablePlanningEvents;
                }

                if (detailedTrackingExtendedParametersEnableServicesTracking != null)
                {
                    DetailedTrackingExtendedParameters.EnableServicesTracking = (bool)detailedTrackingExtendedParametersEnableServicesTracking;
                }

                // The whole extended object is saved through Add, even when every argument is
                // null.
                DaClientDetailedTrackingExtendedParametersFactory.CreateFactory().Add(DetailedTrackingExtendedParameters, Id);

            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);

            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }


        /// <summary>
        /// Creates the client in the Core data source according to the current BoClient Data.
        /// The precondition is that no unattached client with the same Id exists in the data source.
        /// </summary>
        /// <exception cref="BusinessException">Failure when creating the client : an identified error has occurred</exception>
        /// <exception cref="BusinessException">Failure when creating the client : an unidentified error has occurred</exception>
        protected override void Create()
        {
            try
            {
                IDaClient daClient = DaClientFactory.CreateFactory();
                // The client row is added first because the parameter rows and the default group
                // need the id it produces.
                daClient.Add(Data, ParentEntityDataId);
                Id = Data.Id;

                // Every client gets a parameters record and a detailed tracking record built from
                // default-constructed objects.
                IDaClientParameters daClientParameters = DaClientParametersFactory.CreateFactory();
                ClientParameters cp = new ClientParameters();
                daClientParameters.Add(cp, Id);

                IDaClientDetailedTrackingParameters daClientDtParameters = DaClientDetailedTrackingParametersFactory.CreateFactory();
                DetailedTrackingParameters dtp = new DetailedTrackingParameters();
                daClientDtParameters.Add(dtp, Id);

                // Each client gets a default administrative group created under its own id, then
                // recorded as the client's default.
                BoAdministrativeGroup boag = new BoAdministrativeGroup("Default", "Default description", "Default", SelvivikId.Empty, Id);
                daClient.SetDefaultAdministrativeGroup(Id, boag.Id);

                // Only USEducation clients get the extended tracking parameters; other markets get
                // none. Steps are not rolled back, so a failure here leaves the earlier rows in
                // place.
                switch (HostTypeOfMarket)
                {
                    case MarketType.USEducation:
                        IDaClientDetailedTrackingExtendedParameters daClientOptParameters = DaClientDetailedTrackingExtendedParametersFactory.CreateFactory();
                        DetailedTrackingExtendedParameters deParameters = new DetailedTrackingExtendedParameters();
                        daClientOptParameters.Add(deParameters, Id);
                        break;
                    case MarketType.CorporateTraining:
                        break;
                    case MarketType.FrenchEducation:
                        break;
                }
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // A missing record during creation is reported against the parent host id, since
                // the host is the only id supplied from outside.
                throw new InvalidHostIdException(ParentEntityDataId, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (BusinessException)
            {
                // Business exceptions from the default group creation are rethrown unchanged.
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the client from the Core data source according to the current BoClient Id.
        /// </summary>
        /// <exception cref="BusinessException">Failure when reading the client: an identified error has occurred</exception>
        /// <exception cref="BusinessException">Failure when reading the client: an unidentified error has occurred</exception>
        protected override void Read()
        {
            try
            {
                Data = DaClientFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Update the client in the Core data source according to the current BoClient Data.
        /// Changeable data are Active, Name, Description, Personalized Logo, Personnalization and AdditionalInfo.
        /// The precondition is that an unattached client exists in the source with the same Id as the current instance (ie. the data of client in the source
        /// are overridden by the data of BoClient current Instance.
        /// The instance should be created before by calling Read.
        /// </summary>
        /// <exception cref="BusinessException">Failure when updating the client : an identified error has occurred</exception>
        /// <exception cref="BusinessException">Failure when updating the client : an unidentified error has occurred</exception>
        protected override void Update()
        {
            try
            {
                DaClientFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Delete the client in the Core data source according to the current BoClient Data.
        /// No precondition: Delete the client with the same Id as the current BoClient instance, or does nothing if the client doesn't exist.
        /// </summary>
        /// <exception cref="BusinessException">Failure when deleting the client : an identified error has occurred</exception>
        /// <exception cref="BusinessException">Failure when deleting the client : an unidentified error has occurred</exception>
        public override void Delete()
        {
            try
            {


                //delete the Bos containing the data which are initialized by default when the client is created
                BoClientAdministrativeGroups boClientAdministrativeGroups = new BoClientAdministrativeGroups(Id);
                // The client's administrative groups are deleted first, then the default group,
                // then the parameter rows, and the client row last.
                boClientAdministrativeGroups.DeleteListItems();
                BoAdministrativeGroup boAdministrativeGroup = new BoAdministrativeGroup(Data.DefaultAdministrativeGroupId);
                boAdministrativeGroup.Delete();
                // The market type is read from the host here, because HostTypeOfMarket is only set
                // by the creating constructor.
                Host host = BoHostClients.GetHostFromClient(Id);
                switch (host.TypeOfMarket)
                {
                    case MarketType.USEducation:
                        // The extended record exists only for USEducation, so only that market
                        // deletes it.
                        DaClientDetailedTrackingExtendedParametersFactory.CreateFactory().Delete(Id);
                        break;
                    case MarketType.Other:
                        break;
                    case MarketType.CorporateTraining:
                        break;
                    case MarketType.FrenchEducation:
                        break;
                }

                DaClientDetailedTrackingParametersFactory.CreateFactory().Delete(Id);

                DaClientParametersFactory.CreateFactory().Delete(Id);

                DaClientFactory.CreateFactory().Delete(Id);

                // The id and data are cleared so this object no longer refers to the deleted
                // client.
                Id = SelvivikId.Empty;
                Data = null;

            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // This uses the id as it was when the failure happened, which may be empty if the
                // failure came after the reset.
                throw new InvalidClientIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Determines whether [can be deleted].
        /// </summary>
        /// <returns>True if can be deleted, else false</returns>
        /// <exception cref="BusinessException">Failure when checking the client : an identified error has occurred</exception>
        /// <exception cref="BusinessException">Failure when checking the client : an unidentified error has occurred</exception>
        public override bool CanBeDeleted()
        {
            try
            {
                BoClientAdministrativeGroups boClientAdministrativeGroups = new BoClientAdministrativeGroups(Id);
                // The client can be deleted only if every administrative group, the default group
                // and every pupil can be; the first refusal stops the check.
                if (!boClientAdministrativeGroups.AllListItemsCanBeDeleted())
                {
                    return false;
                }

                // Check if the default AdministrativeGroup can be deleted
                BoAdministrativeGroup boAdministrativeGroup = new BoAdministrativeGroup(Data.DefaultAdministrativeGroupId);
                if (!boAdministrativeGroup.CanBeDeleted())
                {
                    return false;
                }

                // Pupils are checked but Delete does not remove them.
                BoClientPupils boClientPupils = new BoClientPupils(Id);
                return boClientPupils.AllListItemsCanBeDeleted();
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                throw new InvalidClientIdException(Id, null, exception);
            }
            catch (DataAccessException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }
    }
}
