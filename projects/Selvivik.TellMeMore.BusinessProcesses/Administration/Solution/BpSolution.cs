namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Solution
{
  using System;
  using System.Collections.ObjectModel;
  using System.Security.Permissions;
  using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
  using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
  using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
  using Selvivik.TellMeMore.BusinessExceptions;
  using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
  using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
  using Selvivik.TellMeMore.BusinessObjects.Administration.Sokratis;
  using Selvivik.TellMeMore.DataAccess;
  using Selvivik.Types;
  using Selvivik.TellMeMore.BusinessData.Administration.Types;
  using Selvivik.TellMeMore.DataAccess.Core;
  using Selvivik.TellMeMore.DataAccess.SystemCore;
  using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
  using Selvivik.TellMeMore.Internationalization;

  /// <summary>
  /// Business Process for solution.
  /// </summary>
  [Serializable]
  [BusinessProcessExceptionAspect()]
  public sealed class BpSolution
  {
    #region Singleton

    /// <summary>
    /// Used to lock the code when checking if the instance is null.
    /// </summary>
    private static object _syncRoot = new object();

    /// <summary>
    /// The single instance.
    /// </summary>
    private static volatile BpSolution _instance = null;

    #endregion Singleton

    #region Singleton Constructors/Methods

    /// <summary>
    /// Prevents a default instance of the <see cref="BpSolution"/> class from being created.
    /// </summary>
    private BpSolution()
    {
    }

    /// <summary>
    /// Gets the single instance of this class.
    /// </summary>
    /// <value>BusinessProcesses singleton instance.</value>
    public static BpSolution Instance
    {
      get
      {
        if (_instance == null)
        {
          lock(_syncRoot)
          {
            // Second check under the lock; without it two threads that both saw null would each
            // construct an instance.
            if (_instance == null)
            {
              _instance = new BpSolution();
            }
          }
        }
        return _instance;
      }
    }

    #endregion

    #region Public Methods

    #region CRUD Operations

    /// <summary>
    /// Creates a new Host.
    /// </summary>
    /// <param name="hostMarketType">Market type of the host.</param>
    /// <param name="hostName">Name of the host.</param>
    /// <param name="hostDescription">Description of the host.</param>
    /// <returns>The id of the new host.</returns>
    [PrincipalPermission(SecurityAction.Demand, Role="SolutionAdministrator")]
    public SelvivikId CreateHost(MarketType hostMarketType, string hostName, string hostDescription)
    {
      // Both strings are validated before any host is built, so an invalid name or description
      // throws BadStringLengthException and nothing is created.
      if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(hostName))
      {
        throw new BadStringLengthException("hostName", hostName);
      }
      if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription.IsValid(hostDescription))
      {
        throw new BadStringLengthException("hostDescription", hostDescription);
      }
      // The new host starts with the "Default" value, an empty id, an empty string and no reco
      // type; only market type, name and description come from the caller.
      return new BoHost(hostMarketType, hostName, hostDescription, "Default", SelvivikId.Empty, string.Empty, RecoType.None).Id;
    }

    /// <summary>
    /// Deletes a host.
    /// </summary>
    /// <param name="hostId">Host's id.</param>
    [PrincipalPermission(SecurityAction.Demand, Role="SolutionAdministrator")]
    public void DeleteHost(SelvivikId hostId)
    {
      try
      {
        new BoHost(hostId).Delete();
      }
      catch (BusinessException)
      {
        // Business errors pass through unchanged so their specific message is not replaced by the
        // generic delete message.
        throw;
      }
      catch (Exception ex)
      {
        // Any other failure is wrapped in a BusinessException with a localized message, keeping
        // the original as the inner exception.
        throw new BusinessException(L10n.Instance.CommonStrings.Get(StringId.ExceptionBusinessHostDelete), ex);
      }
    }

    #endregion CRUD Operations

    #region Other methods

    /// <summary>
    /// Gets the levels list in the specified interface language.
    /// </summary>
    /// <param name="interfaceLanguage">Interface language.</param>
    /// <returns>The collection of levels.</returns>
    public Collection<Level> GetLevelList(string interfaceLanguage)
    {
      return BoLevel.GetAllAvailableLevels(interfaceLanguage);
    }

    /// <summary>
    /// Get available interface languages
    /// </summary>
    /// <returns>List of supported interface languages.</returns>
    public Collection<Selvivik.Types.InterfaceLanguage> GetAvailableInterfaceLanguages()
    {
      return BoInterfaceLanguage.GetAvailableInterfaceLanguages();
    }

    /// <summary>
    /// Gets all available disciplines.
    /// </summary>
    /// <returns>A list of disciplines.</returns>
    public Collection<Discipline> GetDisciplineList()
    {
      return BoDiscipline.GetAllAvailableDisciplines();
    }

    /// <summary>
    /// Gets all available time zones.
    /// </summary>
    /// <returns>The collection of time zones.</returns>
    public Collection<TimeZoneData> GetAvailableTimeZoneData()
    {
      try
      {
        return DaTimeZonesFactory.CreateFactory().SelectAll();
      }
      catch (BusinessException)
      {
        // Rethrown as is so callers still receive the original business error rather than a
        // wrapped one.
        throw;
      }
      catch (Exception ex)
      {
        // Non-business failures from data access become a BusinessException with a localized time
        // zone message and the cause kept as inner exception.
        throw new BusinessException(L10n.Instance.CommonStrings.Get(StringId.ExceptionBusinessHostTimeZone), ex);
      }
    }

    /// <summary>
    /// Gets all available instant messaging applications.
    /// </summary>
    /// <returns>The collection of instant messaging applications.</returns>
    public Collection<InstantMessagingApplication> GetAvailableInstantMessagingApplications()
    {
      try
      {
        return DaInstantMessagingApplicationsFactory.CreateFactory().SelectAll();
      }
      catch (BusinessException)
      {
        // Keeps an existing BusinessException intact instead of wrapping it a second time.
        throw;
      }
      catch (Exception ex)
      {
        // Wraps unexpected failures so callers only ever see BusinessException from this method,
        // with the original error kept as inner exception.
        throw new BusinessException(L10n.Instance.CommonStrings.Get(StringId.ExceptionBusinessHostInstantMessagingApplicationsList), ex);
      }
    }
    #endregion Other methods

    #endregion Public Methods
  }
}
