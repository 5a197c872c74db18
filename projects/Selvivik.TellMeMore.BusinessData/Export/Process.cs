/*
 * Tracks an export job as a dictionary from resource id to ProcessItem, where each item holds its
 * own step count, state, output URL and file size. Process adds the job id, export type, dates and
 * overall state, and sums its items into job-wide totals. ToString renders the job and all its
 * items as one delimited string. The enums at the end define the export kinds, job and item
 * states, medium kinds and blank modes used across the export types.
 */
#region Using Directives

using System;
using Selvivik.Types;
using System.Collections.Generic;
using System.Text;
using PublicDomain;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Globalization;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Export
{
  [DataContract]
  public class ProcessItemDictionary : Dictionary<SelvivikId, ProcessItem>
  {
    public ProcessItemDictionary()
      : base()
    {
    }
  }
  /// <summary>
  /// A running export job and its per-resource progress. The step totals are worked out on every
  /// read; the file size total is worked out once on first read and then cached.
  /// </summary>
  [DataContract]
  public class Process : 
    ProcessItemDictionary, 
    ICloneable
  {
    #region Constants
    /// <summary>
    /// The primary separator splits the header fields and the item records; the secondary one
    /// splits the fields inside a record.
    /// </summary>
    private const String PRIMARY_SEPARATOR = ";";
    private const String SECONDARY_SEPARATOR = "|";
    #endregion Constants

   /// <summary>
   /// Writes a header of ProcessId, state, item count, TotalCurrentStep and TotalMaxStep, then one
   /// record per item: id, state, current step, max step and URL. Example: a job with one
   /// OnProgress item at step 2 of 4 has a header ending in ;1;2;4, followed by a record of the
   /// form id|OnProgress|2|4|url. Numbers use the invariant culture, so the text does not change
   /// with locale.
   /// </summary>
   public override String ToString()
    {
      StringBuilder sb = new StringBuilder();

      sb.Append(ProcessId);
      sb.Append(PRIMARY_SEPARATOR);
      sb.Append(StateOfProcess);
      sb.Append(PRIMARY_SEPARATOR);
      sb.Append(Count.ToString(CultureInfo.InvariantCulture));
      sb.Append(PRIMARY_SEPARATOR);
      sb.Append(TotalCurrentStep.ToString(CultureInfo.InvariantCulture));
      sb.Append(PRIMARY_SEPARATOR);
      sb.Append(TotalMaxStep.ToString(CultureInfo.InvariantCulture));
      sb.Append(PRIMARY_SEPARATOR);

      ProcessItem resourceItem;
      foreach (SelvivikId resourceId in this.Keys)
      {
        resourceItem = this[resourceId];
        sb.Append(resourceId);
        sb.Append(SECONDARY_SEPARATOR);
        sb.Append(resourceItem.ProcessItemState);
        sb.Append(SECONDARY_SEPARATOR);
        sb.Append(resourceItem.CurrentStep.ToString(CultureInfo.InvariantCulture));
        sb.Append(SECONDARY_SEPARATOR);
        sb.Append(resourceItem.MaxStep.ToString(CultureInfo.InvariantCulture));
        sb.Append(SECONDARY_SEPARATOR);
        sb.Append(resourceItem.Url);
        sb.Append(PRIMARY_SEPARATOR);
      }
      // Every field group ends with a primary separator, so cutting at the last one drops only the
      // trailing separator. With no items, it removes the one after TotalMaxStep.
      return sb.ToString().Substring(0, sb.ToString().LastIndexOf(PRIMARY_SEPARATOR));
    }

    #region Properties

    private ExportType _typeOfExport;
    public ExportType TypeOfExport
    {
      get { return _typeOfExport; }
      private set { _typeOfExport = value; }
    }
    /// <summary>
    /// This field only holds the last computed sum; the -1 set in the constructors is overwritten
    /// on the first read.
    /// </summary>
    private int _totalCurrentStep;
    /// <summary>
    /// The sum of the items' current steps, worked out again on every read.
    /// </summary>
    public int TotalCurrentStep
    {
      // Example: items at steps 2 and 3 give 5.
      get { 
        _totalCurrentStep = 0;
        foreach (SelvivikId resourceId in this.Keys)
        {
          _totalCurrentStep += this[resourceId].CurrentStep;
        }
        return _totalCurrentStep;
      }
    }

    private int _totalMaxStep;
    /// <summary>
    /// Works like TotalCurrentStep but sums MaxStep; with no items, both totals read 0.
    /// </summary>
    public int TotalMaxStep
    {
      get { 
        _totalMaxStep = 0;
        foreach (SelvivikId resourceId in this.Keys)
        {
          _totalMaxStep += this[resourceId].MaxStep;
        }
        return _totalMaxStep; 
      }
    }

    private int _totalFileSize;
    /// <summary>
    /// -1 means not yet worked out; the sum is cached on first read.
    /// </summary>
    public int TotalFileSize
    {
      get {
        // Whether or not items exist, the first read stores a sum, so items added afterwards do
        // not change the value returned.
        if (_totalFileSize == -1)
        {
              _totalFileSize = 0;
              if (this.Keys.Count > 0)
              {
                foreach (SelvivikId resourceId in this.Keys)
                {
                  _totalFileSize += this[resourceId].FileSize;
                }
                return _totalFileSize;
              }
              else
              {
                return _totalFileSize;
              }
        }
        else
        {
          return _totalFileSize; 
        }
      }
    }
    private SelvivikId _processId;
    [DataMember] 
    public SelvivikId ProcessId
    {
      get { return _processId; }
      private set { _processId = value; }
    }
    private DateTime _startDate;
    [DataMember]
    public DateTime StartDate
    {
      get { return _startDate; }
      set { _startDate = value; }
    }
    private DateTime? _endDate;
    [DataMember]
    public DateTime? EndDate
    {
      get { return _endDate; }
      set { _endDate = value; }
    }

    public String GlobalFile
    {
      get {
        // For a Pda export with items, the job's file is the Url of the first item the enumeration
        // yields, because the loop returns on its first pass. Any other export type, or an empty
        // job, gives String.Empty.
        if (_typeOfExport == ExportType.Pda && this.Keys.Count > 0)
        {
          foreach (SelvivikId resourceId in this.Keys)
          {
            return this[resourceId].Url;
          }
        }
        return String.Empty;
      }
    }


    [DataMember]
    public Boolean ProcessRunning
    {
      get
      {
        // Every state except Done and Canceled counts as running, CancelRequested included, so a
        // job asked to stop still reports running until its state is set to Canceled.
        Boolean runningSituation = true;
       
          switch (_stateOfProcess)
          {
            // Done has no statements of its own, so it falls into the Canceled branch.
            case ProcessState.Done:

            case ProcessState.Canceled:
              runningSituation = false;
              break;
          }
        return runningSituation; 
      }
    }
    private ProcessState _stateOfProcess;
    [DataMember]
    public ProcessState StateOfProcess
    {
      get { return _stateOfProcess; }
      set { _stateOfProcess = value; }
    }

    #endregion

    #region Constructors
    private Process() 
    {
      _processId = new SelvivikId(Guid.NewGuid().ToString());
      _startDate = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
      _stateOfProcess = ProcessState.Initializing;
      _totalCurrentStep = -1;
      _totalMaxStep = -1; 
      _typeOfExport = ExportType.CdAudio;
    }

    public Process(ExportType typeOfExport)
    {
      _processId = new SelvivikId(Guid.NewGuid().ToString());
      _startDate = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
      _stateOfProcess = ProcessState.Initializing;
      _totalCurrentStep = -1;
      _totalMaxStep = -1;     
      _totalFileSize = -1;
      _typeOfExport = typeOfExport;
    }
    /// <summary>
    /// Takes the id from the caller instead of making a new Guid; Clone uses this so that the copy
    /// keeps the same ProcessId.
    /// </summary>
    public Process(ExportType typeOfExport, SelvivikId processId)
    {
      _processId = processId;
      _startDate = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
      _stateOfProcess = ProcessState.Initializing;
      _totalCurrentStep = -1;
      _totalMaxStep = -1;     
      _totalFileSize = -1;
      _typeOfExport = typeOfExport;
    }
    #endregion
    #region Helpers

    /// <summary>
    /// A shallow copy: the item objects are shared with the original, but each copy has its own
    /// dictionary storage.
    /// </summary>
    public object Clone()
    {
      Process processClone = new Process(_typeOfExport, _processId);
      processClone._startDate = _startDate;
      processClone._endDate = _endDate;
      processClone._stateOfProcess = _stateOfProcess;
      // A cached file size carries over to the clone, and an uncomputed one (-1) stays uncomputed
      // there.
      processClone._totalFileSize = _totalFileSize;
      foreach (KeyValuePair<SelvivikId, ProcessItem> item in this)
      {
        // Keys are unique in the source, so Add cannot meet a duplicate key here.
        processClone.Add(item.Key, item.Value);
      }
      return processClone;
    }

    #endregion
  }

  /// <summary>
  /// Progress of one resource within a Process. Only CurrentStep has a public setter; the state,
  /// URL, file size and maximum come from the constructors.
  /// </summary>
  [DataContract]
  public class ProcessItem
  {
    #region Properties

    private ProcessState _processItemState;
    [DataMember]
    public ProcessState ProcessItemState
    {
      get { return _processItemState; }
      private set { _processItemState = value; }
    }

    protected string _url;
    [DataMember]
    public string Url
    {
      get { return _url; }
      private set { _url = value; }
    }

    private int _fileSize;
    [DataMember]
    public int FileSize
    {
      get { return _fileSize; }
      private set { _fileSize = value; }
    }

    private int _currentStep;
    [DataMember]
    public int CurrentStep
    {
      get
      {
        return _currentStep;
      }
      set
      {
        if (_currentStep > _maxStep)
        {
          _currentStep = _maxStep;
        }
        else
        {
          _currentStep = value;
          // An accepted write moves the item to OnProgress, so setting the step is what takes it
          // out of Initializing.
          _processItemState = ProcessState.OnProgress;
        }
      }
    }

    private int _maxStep;
    [DataMember]
    public int MaxStep
    {
      get
      {
        return _maxStep;
      }
      private set
      {
        _maxStep = value;
      }
    }

    #endregion

    public ProcessItem()
    {
      _currentStep = 0;
      _maxStep = 0;
      _processItemState = ProcessState.Initializing;
      _url = String.Empty;
      _fileSize = 0;
    }

    public ProcessItem(Int32 maxStep)
    {
      _currentStep = 0;
      _maxStep = maxStep;
      _processItemState = ProcessState.Initializing;
      _url = String.Empty;
      _fileSize = 0;
    }

    /// <summary>
    /// Stores every value as given, with no range check, so a current step above the maximum is
    /// kept as passed.
    /// </summary>
    public ProcessItem(Int32 currentStep, Int32 maxStep, ProcessState state, string url, Int32 fileSize)
    {
      _currentStep = currentStep;
      _maxStep = maxStep;      
      _processItemState = state;
      _url = url;
      _fileSize = fileSize;
    }
  }

  [DataContract]
  public enum ExportType
  {
    /// <summary>
    /// Will make an e-Learning Audio CD including Tellmemore audio player for Windows and MAC.
    /// </summary>
    CdAudio = 0,

    /// <summary>
    /// Will make a Pda Audio Player installer installating a player in the PDA. 
    /// Used in workstation.
    /// </summary>
    Pda = 1,
    Audio = 2,
    OfflinePlayer = 3,
  }

  [DataContract]
  public enum ProcessState
  {
    Initializing = 0,
    OnProgress = 1,
    Done = 2,
    CancelRequested = 3,
    Canceled = 4,
  }


  [DataContract]
  public enum MediumType
  {
    Instruction = 0,

    Bip = 1,

    Content = 2,
    Beep = 3,
    Recording = 4,
    Audio = 5,
  }

  [DataContract]
  public enum ExportObjectType
  {
    Introduction = 0,

    Blank = 1,

    Bip = 2,

    Activity = 3
  }

  [DataContract]
  public enum BlankModeType
  {
    /// <summary>
    /// In BlankElement, only Percentage changes behaviour, and only in the message thrown for a
    /// length of 0 or less.
    /// </summary>
    Percentage = 0,
    FixedValue = 1,
    AudioRelation = 2,
    Coeff = 3,
    Duration = 4,
    Time = 5,
  }

 
}
