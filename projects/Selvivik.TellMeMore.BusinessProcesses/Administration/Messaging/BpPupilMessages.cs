namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Messaging
{
  using System;
  using System.Security.Permissions;
  using Selvivik.Types;
  using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
  using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// The Messaging business process (Singleton).
  /// </summary>
  [Serializable]
  [BusinessProcessExceptionAspect()]
  public sealed class BpPupilMessages
  {
    #region Singleton

    /// <summary>
    /// Used to lock the code when checking if the instance is null.
    /// </summary>
    private static object _syncRoot = new object();

    /// <summary>
    /// The single instance.
    /// </summary>
    private static volatile BpPupilMessages _instance = null;

    #endregion Singleton

    #region Singleton Constructors/Methods

    /// <summary>
    /// Prevents a default instance of the <see cref="BpPupilMessages"/> class from being created.
    /// </summary>
    private BpPupilMessages()
    {
    }

    /// <summary>
    /// Gets the single instance of this class.
    /// </summary>
    /// <value>BusinessProcesses singleton instance.</value>
    public static BpPupilMessages Instance
    {
      get
      {
        // Fast path: once the instance exists, readers skip the lock entirely.
        if (_instance == null)
        {
          lock(_syncRoot)
          {
            // Checked again inside the lock because another thread may have created the instance
            // while this one waited.
            if (_instance == null)
            {
              // The field is volatile so other threads never see a reference to a partly
              // constructed instance.
              _instance = new BpPupilMessages();
            }
          }
        }
        return _instance;
      }
    }

    #endregion
  }
}
