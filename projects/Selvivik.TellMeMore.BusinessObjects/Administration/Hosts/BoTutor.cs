/*
 * Wraps a tutor record and its per-tutor settings records, all keyed by the tutor Id. Creation
 * writes the tutor under a host, then default pupil-tracking, content-and-printing and
 * additional-tasks records, then market-specific records chosen by the host's market type.
 * Deletion removes teaching projects, the same records along the same market branches, the tutor,
 * and then asks the user account actor to remove itself if empty. Each settings group is a lazily
 * loaded property whose Update method changes only non-null arguments and writes the whole group
 * back, and data-access exceptions are translated into business exceptions at each entry point.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.Types;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {

  /// <summary>
  /// Contains Tutor functionalities.
  /// </summary>
  public sealed class BoTutor : BoCrud<Tutor> {

    /// <summary>
    /// Cached market type of the tutor's host. MarketType.None means not yet known, so
    /// HostTypeOfMarket fetches it on first use; only the creation constructor sets it, and it
    /// stays None for tutors built from an Id or attached data.
    /// </summary>
    private MarketType          _hostTypeOfMarket;

    /// <summary>
    /// Lazily loaded settings groups. Each stays null until its property getter reads it from the
    /// store or Create assigns a new default instance.
    /// </summary>
    private PupilTrackingParameters              _pupilTrackingParameters;
    private ContentAndPrintingParameters         _contentAndPrintingParameters;
    private AdditionalTasksParameters            _additionalTasksParameters;
    private SpecificContentManagementOptions     _specificContentManagementOptions;
    private ModulesAccessOptions                 _modulesAccessOptions;
    private LearningPathManagementOptions        _learningPathManagementOptions;

    /// <summary>
    /// User account the new tutor is attached to; only the creation constructor sets it and only
    /// Create reads it, so it stays Empty for tutors loaded by Id or attached data.
    /// </summary>
    private SelvivikId _userAccountId = SelvivikId.Empty;

    /// <summary>
    /// Constructor used for creation of objects in the database.
    /// </summary>
    public BoTutor(
      SelvivikId         hostId,
      MarketType        hostTypeOfMarket,
      SelvivikId         userAccountId,
      bool              tutorEnableServiceTrackingAccess,
      bool              tutorAccessAllPupilAccounts,
      bool              tutorCanBurnLicenses,
      string            tutorDescription,
      bool              tutorShowLegalInformation,
      bool              tutorEnableAdditionalTasksAccess,
      bool              tutorEnableContentAndPrintingParameters,
      bool              tutorEnablePupilTrackingAccess,
      bool              tutorEnableSystemEventsAccess,
      bool              tutorShowHelpTools,
      TutorCreationMode tutorTutorCreationMode) {

      // The record starts with an Empty Id and Active set to true; the real Id is copied from the
      // record after Create stores it.
      Data = new Tutor(SelvivikId.Empty, true, tutorEnableServiceTrackingAccess, tutorAccessAllPupilAccounts, tutorCanBurnLicenses, tutorDescription,
        tutorShowLegalInformation, tutorEnableAdditionalTasksAccess, tutorEnableContentAndPrintingParameters, tutorEnablePupilTrackingAccess, tutorEnableSystemEventsAccess,
        tutorShowHelpTools, tutorTutorCreationMode);

      // Host Id, market and user account must be set before Create runs, because Create passes the
      // host and account to the tutor insert and switches on the market.
      ParentEntityDataId = hostId;
      _hostTypeOfMarket  = hostTypeOfMarket;
      _userAccountId     = userAccountId;

      // Constructing the BO writes it immediately, so any failure surfaces from this constructor
      // as one of Create's exceptions.
      Create();
    }

    /// <summary>
    /// Constructor used to get an existing object from the database.
    /// </summary>
    public BoTutor(SelvivikId tutorId) : base(tutorId) {
    }

    /// <summary>
    /// Constructor used to attach data to a BO.
    /// </summary>
    public BoTutor(Tutor tutorDataToAttach) : base(tutorDataToAttach) {
    }

    #region Hosting

    /// <summary>
    /// Returns the cached market, or, when it is None, loads the main host of this tutor by Id and
    /// caches that host's market. Example: a tutor built from its Id starts with None, so the first
    /// access in Delete performs the host lookup and later accesses reuse the value. If the host
    /// itself reports None, the lookup repeats on every access.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Not yet implemented.")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
    private MarketType HostTypeOfMarket {
      get {
        if (_hostTypeOfMarket == MarketType.None) {
          _hostTypeOfMarket = BoTutorHost.GetMainHost(Id).TypeOfMarket;
        }
        return _hostTypeOfMarket;
      }

      set {
        _hostTypeOfMarket = value;
      }
    }

    /// <summary>
    /// Partial update: a null argument leaves the matching field of Data untouched and a non-null
    /// one overwrites it. Example: passing only tutorActive = false with nulls elsewhere flips
    /// Active and keeps every other field. The whole Data record is then persisted through Update,
    /// even when all arguments are null.
    /// </summary>
    public void Update(
      bool?   tutorActive,
      bool?   tutorEnableServiceTrackingAccess,
      bool?   tutorAccessAllPupilAccounts,
      bool?   tutorCanBurnLicenses,
      string  tutorDescription,
      bool?   tutorShowLegalInformation,
      bool?   tutorEnableAdditionalTasksAccess,
      bool?   tutorEnableContentAndPrintingParameters,
      bool?   tutorEnablePupilTrackingAccess,
      bool?   tutorEnableSystemEventsAccess,
      bool?   tutorShowHelpTools) {

      if (tutorActive.HasValue)                               Data.Active                                   = tutorActive.Value;
      if (tutorEnableServiceTrackingAccess.HasValue)          Data.EnableServiceTrackingAccess              = tutorEnableServiceTrackingAccess.Value;
      if (tutorAccessAllPupilAccounts.HasValue)               Data.AccessAllPupilAccounts                   = tutorAccessAllPupilAccounts.Value;
      if (tutorCanBurnLicenses.HasValue)                      Data.CanBurnLicenses                          = tutorCanBurnLicenses.Value;
      // Description uses null rather than HasValue as its skip marker, so an empty string is still
      // written.
      if (tutorDescription != null)                           Data.Description                              = tutorDescription;
      if (tutorShowLegalInformation.HasValue)                 Data.ShowLegalInformation                     = tutorShowLegalInformation.Value;
      if (tutorEnableAdditionalTasksAccess.HasValue)          Data.EnableAdditionalTasksAccess              = tutorEnableAdditionalTasksAccess.Value;
      if (tutorEnableContentAndPrintingParameters.HasValue)   Data.EnableContentAndPrintingParameters       = tutorEnableContentAndPrintingParameters.Value;
      if (tutorEnablePupilTrackingAccess.HasValue)            Data.EnablePupilTrackingAccess                = tutorEnablePupilTrackingAccess.Value;
      if (tutorEnableSystemEventsAccess.HasValue)             Data.EnableSystemEventsAccess                 = tutorEnableSystemEventsAccess.Value;
      if (tutorShowHelpTools.HasValue)                        Data.ShowHelpTools                            = tutorShowHelpTools.Value;

      Update();
    }
    #endregion Hosting

    #region PupilTracking

    /// <summary>
    /// Loads the parameters on first access and caches them. Setting the property replaces the
    /// cache without writing to the store, and setting it to null forces a reload on the next read.
    /// </summary>
    public PupilTrackingParameters PupilTrackingParameters {
      get {
        if (_pupilTrackingParameters == null) {
          ReadPupilTrackingParameters();
        }
        return _pupilTrackingParameters;
      }

      set {
        _pupilTrackingParameters = value;
      }
    }

    /// <summary>
    /// Loads the parameters for the tutor Id and stores them through the setter. A missing record
    /// becomes InvalidTutorIdException, other data-access failures become
    /// DataSourceAccessException, and anything else is wrapped in BusinessException; catch clauses
    /// are tried in order, so the specific one is listed first. The other Read methods below use
    /// the same mapping.
    /// </summary>
    private void ReadPupilTrackingParameters() {

      try {
        PupilTrackingParameters = DaPupilTrackingParametersFactory.CreateFactory().LoadById(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Reading through the property loads the parameters first if they are not cached. Only the
    /// non-null flags are changed on the cached instance, then the whole group is written back with
    /// Add under the tutor Id. The cached instance is changed before the write, so if Add fails the
    /// in-memory values already differ from the store.
    /// </summary>
    public void UpdatePupilTrackingParameters(bool? enableCompetenceWorking,
      bool? enableDistanceTutoring,
      bool? enableProductionActivities,
      bool? enableSequenceAndTestWorking) {

      try {
        if (enableCompetenceWorking.HasValue)   PupilTrackingParameters.EnableCompetenceWorking   = enableCompetenceWorking.Value;
        if (enableDistanceTutoring.HasValue)    PupilTrackingParameters.EnableDistanceTutoring    = enableDistanceTutoring.Value;
        if (enableProductionActivities.HasValue) PupilTrackingParameters.EnableProductionActivities = enableProductionActivities.Value;
        if (enableSequenceAndTestWorking.HasValue) PupilTrackingParameters.EnableSequenceAndTestWorking = enableSequenceAndTestWorking.Value;


        DaPupilTrackingParametersFactory.CreateFactory().Add(PupilTrackingParameters, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    #endregion PupilTracking

    #region ContentAndPrinting

    /// <summary>
    /// Same lazy load and cache behaviour as PupilTrackingParameters.
    /// </summary>
    public ContentAndPrintingParameters ContentAndPrintingParameters {
      get {
        if (_contentAndPrintingParameters == null) {
          ReadContentAndPrintingParameters();
        }
        return _contentAndPrintingParameters;
      }

      set {
        _contentAndPrintingParameters = value;
      }
    }

    private void ReadContentAndPrintingParameters() {

      try {
        ContentAndPrintingParameters = DaContentAndPrintingParametersFactory.CreateFactory().LoadById(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Same pattern as the pupil-tracking update with a single flag; a null argument still writes
    /// the loaded group back unchanged.
    /// </summary>
    public void UpdateContentAndPrintingParameters(bool? enableContentDesignAndPrinting) {

      try {

        if (enableContentDesignAndPrinting.HasValue) ContentAndPrintingParameters.EnableContentDesignAndPrinting   = enableContentDesignAndPrinting.Value;

        DaContentAndPrintingParametersFactory.CreateFactory().Add(ContentAndPrintingParameters, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    #endregion ContentAndPrinting

    #region AdditionalTasks

    /// <summary>
    /// Same lazy load and cache behaviour as PupilTrackingParameters, backed by the pupil
    /// additional-tasks data factory.
    /// </summary>
    public AdditionalTasksParameters AdditionalTasksParameters {
      get {
        if (_additionalTasksParameters == null) {
          ReadAdditionalTasksParameters();
        }
        return _additionalTasksParameters;
      }

      set {
        _additionalTasksParameters = value;
      }
    }

    private void ReadAdditionalTasksParameters() {

      try {
        AdditionalTasksParameters = DaPupilAdditionalTasksParametersFactory.CreateFactory().LoadById(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Applies either or both flags to the loaded group, then writes the group back under the tutor
    /// Id.
    /// </summary>
    public void UpdateAdditionalTasksParameters(bool? enablePupilOptionsAccess, bool? messageTypesCreation) {

      try {

        if (enablePupilOptionsAccess.HasValue) AdditionalTasksParameters.EnablePupilOptionsAccess   = enablePupilOptionsAccess.Value;
        if (messageTypesCreation.HasValue) AdditionalTasksParameters.MessageTypesCreation   = messageTypesCreation.Value;

        DaPupilAdditionalTasksParametersFactory.CreateFactory().Add(AdditionalTasksParameters, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }
    #endregion AdditionalTasks

    #region SpecificContentManagementOptions

    public SpecificContentManagementOptions SpecificContentManagementOptions {
      get {
        if (_specificContentManagementOptions == null) {
          ReadSpecificContentManagementOptions();
        }
        return _specificContentManagementOptions;
      }

      set {
        _specificContentManagementOptions = value;
      }
    }

    private void ReadSpecificContentManagementOptions() {

      try {
        // Create writes this record only for tutors whose host market is Edu.
        SpecificContentManagementOptions = DaSpecificContentManagementOptionsFactory.CreateFactory().LoadById(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Reading the property here loads the options record if it is not cached, then the one flag is
    /// applied and the record is written back with Add.
    /// </summary>
    public void UpdateSpecificContentManagementOptions(bool? enableSpecificContentCreation) {

      try {
        if (enableSpecificContentCreation.HasValue) SpecificContentManagementOptions.EnableSpecificContentCreation   = enableSpecificContentCreation.Value;

        DaSpecificContentManagementOptionsFactory.CreateFactory().Add(SpecificContentManagementOptions, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }
    #endregion SpecificContentManagementOptions

    #region ModulesAccessOptions

    public ModulesAccessOptions ModulesAccessOptions {
      get {
        if (_modulesAccessOptions == null) {
          ReadModulesAccessOptions();
        }
        return _modulesAccessOptions;
      }

      set {
        _modulesAccessOptions = value;
      }
    }

    private void ReadModulesAccessOptions() {

      try {
        // Modules access options are read with LoadByTutorId and written with AddToTutor rather
        // than LoadById and Add; Create writes them only for Edu-market hosts.
        ModulesAccessOptions = DaModulesAccessOptionsFactory.CreateFactory().LoadByTutorId(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Changes the one flag if it is given and writes the options back with AddToTutor under the
    /// tutor Id.
    /// </summary>
    public void UpdateModulesAccessOptions(bool? enableCommunicationModuleAccess) {

      try {
        if (enableCommunicationModuleAccess.HasValue) ModulesAccessOptions.EnableCommunicationModuleAccess   = enableCommunicationModuleAccess.Value;

        DaModulesAccessOptionsFactory.CreateFactory().AddToTutor(ModulesAccessOptions, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }
    #endregion ModulesAccessOptions

    #region LearningPathManagementOptions

    public LearningPathManagementOptions LearningPathManagementOptions {
      get {
        if (_learningPathManagementOptions == null) {
          ReadLearningPathManagementOptions();
        }
        return _learningPathManagementOptions;
      }

      set {
        _learningPathManagementOptions = value;
      }
    }

    private void ReadLearningPathManagementOptions() {

      try {
        // Loaded by tutor Id; Create writes this record only for Ils and Trial hosts.
        LearningPathManagementOptions = DaLearningPathManagementOptionsFactory.CreateFactory().LoadByTutorId(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Changes the one flag if it is given and writes the options back with AddToTutor under the
    /// tutor Id.
    /// </summary>
    public void UpdateLearningPathManagementOptions(bool? enableSendLearningPathToPupil) {

      try {
        if (enableSendLearningPathToPupil.HasValue) LearningPathManagementOptions.EnableSendLearningPathToPupil   = enableSendLearningPathToPupil.Value;

        DaLearningPathManagementOptionsFactory.CreateFactory().AddToTutor(LearningPathManagementOptions, Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidTutorIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }
    #endregion LearningPathManagementOptions

    #region Crud implementation

    /// <summary>
    /// Inserts the tutor under the parent host for the stored user account, then stores default
    /// records for the three groups every tutor gets. The market then picks the extra records: Edu
    /// adds specific-content and modules-access options, Ils and Trial add learning-path options,
    /// and None or any other value throws MarketAccessDeniedException. That throw happens after the
    /// tutor and the three common records have already been written.
    /// </summary>
    protected override void Create() {
      try {

        // Creates tutor data
        DaTutorFactory.CreateFactory().Add(Data, _userAccountId, ParentEntityDataId);
        // Id must be set here, before the parameter inserts below, because each of them is keyed
        // by it and HostTypeOfMarket may look up the host by it.
        Id = Data.Id;

        PupilTrackingParameters = new PupilTrackingParameters();
        DaPupilTrackingParametersFactory.CreateFactory().Add(PupilTrackingParameters, Id);

        ContentAndPrintingParameters = new ContentAndPrintingParameters();
        DaContentAndPrintingParametersFactory.CreateFactory().Add(ContentAndPrintingParameters, Id);

        AdditionalTasksParameters = new AdditionalTasksParameters();
        DaPupilAdditionalTasksParametersFactory.CreateFactory().Add(AdditionalTasksParameters, Id);

        // When the constructor was given None, the getter looks up the tutor's main host by the
        // new Id before the switch.
        switch (HostTypeOfMarket) {
          case MarketType.None: {
              throw new MarketAccessDeniedException();
            }
          case MarketType.Edu: {
              // Creates SpecificContentManagementOptions.
              SpecificContentManagementOptions = new SpecificContentManagementOptions();
              DaSpecificContentManagementOptionsFactory.CreateFactory().Add(SpecificContentManagementOptions, Id);

              // Creates ModulesAccessOptions.
              ModulesAccessOptions modulesAccessOptions = new ModulesAccessOptions();
              // This instance is held in a local rather than the property, so
              // _modulesAccessOptions stays null and the first read of ModulesAccessOptions loads
              // it from the store.
              DaModulesAccessOptionsFactory.CreateFactory().AddToTutor(modulesAccessOptions, Id);
              break;
            }
          case MarketType.Ils:
            case MarketType.Trial:
            {
              // Also held in a local, so the first read of LearningPathManagementOptions loads the
              // record from the store.
              LearningPathManagementOptions adultLearningPathManagementOptions = new LearningPathManagementOptions();
              // Creates LearningPathManagementOptions.
              DaLearningPathManagementOptionsFactory.CreateFactory().AddToTutor(adultLearningPathManagementOptions, Id);
              break;
            }
          default: {
              throw new MarketAccessDeniedException();
            }
        }
      }
      catch(DataAccessConnectionException exception) {
        // Connection and transaction failures both become DataSourceAccessException.
        throw new DataSourceAccessException(null, exception);
      }
      catch(DataAccessTransactionException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(DataAccessRecordNotFoundException exception) {
        // A missing record during creation is reported against ParentEntityDataId, the host Id,
        // not against the tutor.
        throw new InvalidHostIdException(ParentEntityDataId, null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Replaces Data with the tutor record loaded by Id; a missing record is reported as
    /// InvalidUserAccountIdException carrying the tutor Id.
    /// </summary>
    protected override void Read() {
      try {
        Data = DaTutorFactory.CreateFactory().LoadById(Id);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidUserAccountIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Writes the whole Data record with Change; a missing record is reported as
    /// InvalidPupilIdException carrying the tutor Id.
    /// </summary>
    protected override void Update() {
      try {
        DaTutorFactory.CreateFactory().Change(Data);
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidPupilIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// Deletes in dependency order: teaching projects and their items first, then the three common
    /// parameter groups, then the market-specific options, then the tutor record, and last the user
    /// account actor through RemoveIfEmpty.
    /// </summary>
    public override void Delete() {

      try {

        BoTutorTeachingProject BoTeachingProject = new BoTutorTeachingProject(this.Id);
        BoTeachingProject.DeleteListItems(); // Performs cascade deletion for all associated learning paths.

        DaPupilTrackingParametersFactory.CreateFactory().Delete(Id);
        DaContentAndPrintingParametersFactory.CreateFactory().Delete(Id);
        DaPupilAdditionalTasksParametersFactory.CreateFactory().Delete(Id);

        // The market branches mirror Create so the tutor's option records are removed; None and
        // unknown markets have no extra records and go to default. For a tutor loaded by Id, the
        // market is looked up from its main host here, while the tutor row still exists.
        switch (HostTypeOfMarket) {
          case MarketType.Edu: {
            // Deletes SpecificContentManagementOptions.
            DaSpecificContentManagementOptionsFactory.CreateFactory().Delete(Id);

              // Deletes ModulesAccessOptions.
              DaModulesAccessOptionsFactory.CreateFactory().DeleteFromTutor(Id);
            break;
            }
          case MarketType.Ils:
            case MarketType.Trial:
            {
            // Deletes LearningPathManagementOptions.
            DaLearningPathManagementOptionsFactory.CreateFactory().DeleteFromTutor(Id);
            break;
            }
          default: {
            // Do nothing, no options were created for market type None.
            break;
            }
        }

        // Stores UserAccount Id prior to Tutor deletion to prevent UserAccount/UserAccountActor from being deleted.
        SelvivikId userAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(Id, ActorType.Tutor);
        DaTutorFactory.CreateFactory().Delete(Id);

        // Account cleanup runs only after the tutor row is gone, using the Id captured before the
        // delete.
        BoUserAccountActor boUserAccount = new BoUserAccountActor(userAccountId);
        boUserAccount.RemoveIfEmpty();

        // Clearing Id and Data leaves the BO without a record; the cached settings groups are not
        // cleared.
        Id   = SelvivikId.Empty;
        Data = null;
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidPupilIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(BusinessException) {
        // Business exceptions thrown by the teaching-project or user-account BOs pass through
        // unchanged instead of being wrapped by the final clause.
        throw;
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }

    /// <summary>
    /// A tutor counts as deletable only if every item of its teaching projects can be deleted; the
    /// tutor's own records and settings are not checked.
    /// </summary>
    public override bool CanBeDeleted() {

      try {

        BoTutorTeachingProject BoTeachingProject = new BoTutorTeachingProject(this.Id);
        return BoTeachingProject.AllListItemsCanBeDeleted();
      }
      catch(DataAccessRecordNotFoundException exception) {
        throw new InvalidPupilIdException(Id, null, exception);
      }
      catch(DataAccessException exception) {
        throw new DataSourceAccessException(null, exception);
      }
      catch(BusinessException) {
        throw;
      }
      catch(Exception exception) {
        throw new BusinessException(null, exception);
      }
    }
    #endregion Crud implementation
  }
}
