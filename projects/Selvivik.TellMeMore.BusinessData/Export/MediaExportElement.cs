/*
 * Defines the serializable shapes that export data is carried in. Element is an empty base, so an
 * AudioExportCollection can hold audio clips and blanks side by side, with its discipline,
 * sequence and track name alongside. SelvivikIdCollection and PdaSelvivikIdCollection wrap a list
 * whose Items stays null until something is added, and PdaExportCollection builds on the second
 * with a discipline and translation languages. BlankElement checks its length on every write, and
 * PdaFileInfo is a plain pair of counts.
 */
using System;
using Selvivik.Types;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Export 
{
  [DataContract]
  public class Element
  {
    public Element()
    {
    }
  }

  [DataContract]
  public class AudioElement : Element
  {
    private MediumType _typeOfMedium;

    [DataMember]
    public MediumType TypeOfMedium
    {
      get { return _typeOfMedium; }
      // The setters are private, so outside the class the medium type and audio id are fixed by
      // the public constructor.
      private set { _typeOfMedium = value; }
    }
    private SelvivikId _audioId;

    [DataMember]
    public SelvivikId AudioId
    {
      get { return _audioId; }
      private set { _audioId = value; }
    }

    /// <summary>
    /// With no access modifier this constructor is private, so outside code must supply both
    /// values.
    /// </summary>
    AudioElement()
      : base()
    {
    }

    public AudioElement(MediumType typeOfMedium, SelvivikId audioId)
    {
      _typeOfMedium = typeOfMedium;
      _audioId = audioId;
    }
  }

  [CollectionDataContract]
  public class AudioExportCollection : Collection<Element>
  {
    private SelvivikId _disciplineId;
    [DataMember]
    public SelvivikId DisciplineId
    {
      get { return _disciplineId; }
      set { _disciplineId = value; }
    }
    private SelvivikId _sequenceId;
    [DataMember]
    public SelvivikId SequenceId
    {
      get { return _sequenceId; }
      set { _sequenceId = value; }
    }
    private string _trackName;
    [DataMember]
    public string TrackName
    {
      get { return _trackName; }
      set { _trackName = value; }
    }

    public AudioExportCollection()
      : base()
    {
      // Only the track name gets a value here; DisciplineId and SequenceId keep their default
      // until assigned.
      _trackName = String.Empty;
    }
  }

  [DataContract]
  public class SelvivikIdCollection
  {
    private Collection<SelvivikId> _items;
    [DataMember]
    public Collection<SelvivikId> Items
    {
      get { return _items; }
      private set { _items = value; }
    }

    public SelvivikIdCollection()
    {
    }

    /// <summary>
    /// Copies each element into a collection of its own, so later changes to the argument's
    /// collection do not reach Items. A null or empty argument leaves Items null.
    /// </summary>
    public SelvivikIdCollection(Collection<SelvivikId> collection)
    {
      if (collection != null && collection.Count > 0)
      {
        if (_items == null)
        {
          _items = new Collection<SelvivikId>();
        }
        for (int i = 0; i < collection.Count; i++)
        {
          _items.Add(collection[i]);
        }
      }
    }

    /// <summary>
    /// Creates the list on first use, so this is how an object from the parameterless constructor
    /// gets a non-null Items.
    /// </summary>
    public void AddItem (SelvivikId item)
    {
      if (_items == null)
      {
        _items = new Collection<SelvivikId>();
      }
      Items.Add(item);
    }
  }

  [DataContract]
  public class BlankElement : Element
  {
    private BlankModeType _blankMode;
    [DataMember]
    public BlankModeType TypeOfBlank
    {
      get { return _blankMode; }
      set { _blankMode = value; }
    }
    private Int32 _value;
    [DataMember]
    public Int32 Value
    {
      get { return _value; }
      set {
             // Both branches reject any value of 0 or less in every mode; the mode only decides
             // the message. Example: Percentage with 0 throws the first message, and FixedValue
             // with -5 throws the second.
             if (_blankMode == BlankModeType.Percentage && value <= 0)
             {
              throw new BusinessException("Percentage is incorrect. Must be more than 0.");
              }

              else if (value <= 0)
              {
              throw new BusinessException("Value in milliseconds cannot be less than 0.");
              }
            _value = value;

      }
    }
    
    private SelvivikId _relatedAudioId;
    [DataMember]
    public SelvivikId RelatedAudioId
    {
      get { return _relatedAudioId; }
      set { _relatedAudioId = value; }
    }
    
    public BlankElement()
      : base()
    {
      // Sets a fixed 1000 directly, without going through the setter; 1000 would pass its check
      // anyway.
      _blankMode = BlankModeType.FixedValue;
      _value = 1000;
    }

    public BlankElement(BlankModeType type, Int32 value)
    {
      // The mode is set before Value so that the setter checks against the mode given here and not
      // the field's default.
      _blankMode = type;
      Value = value;
    }
    public BlankElement(BlankModeType type, Int32 value, SelvivikId relatedAudioId)
    {
      _blankMode = type;
      Value = value;
      // RelatedAudioId is set only here or through its property; the other constructors leave it
      // at its default.
      _relatedAudioId = relatedAudioId;
    }
  }

  [DataContract]
  public class PdaSelvivikId
  {
    private SelvivikId _sequenceId;
    [DataMember]
    public SelvivikId SequenceId
    {
      get { return _sequenceId; }
      set { _sequenceId = value; }
    }
    private SelvivikId _learningPathId;
    [DataMember]
    public SelvivikId LearningPathId
    {
      get { return _learningPathId; }
      set { _learningPathId = value; }
    }

    public PdaSelvivikId()
      : base()
    { 
    }
    public PdaSelvivikId(SelvivikId sequenceId, SelvivikId learningPathId)
    {
      _sequenceId = sequenceId;
      _learningPathId = learningPathId;
    }
  }

  /// <summary>
  /// Same lazy rule as SelvivikIdCollection: Items is null until something is added.
  /// </summary>
  [DataContract]
  public class PdaSelvivikIdCollection
  {
    private Collection<PdaSelvivikId> _items;
    [DataMember]
    public Collection<PdaSelvivikId> Items
    {
      get { return _items; }
      private set { _items = value; }
    }

    public PdaSelvivikIdCollection()
    {
    }

    /// <summary>
    /// Copies elements into its own list, as the SelvivikIdCollection copy constructor does, and
    /// leaves Items null for a null or empty argument.
    /// </summary>
    public PdaSelvivikIdCollection(Collection<PdaSelvivikId> collection)
    {
      if (collection != null && collection.Count > 0)
      {
        if (_items == null)
        {
          _items = new Collection<PdaSelvivikId>();
        }
        for (int i = 0; i < collection.Count; i++)
        {
          _items.Add(collection[i]);
        }
      }
    }

    public void AddItem(PdaSelvivikId item)
    {
      if (_items == null)
      {
        _items = new Collection<PdaSelvivikId>();
      }
      Items.Add(item);
    }
  }

  [DataContract]
  public class PdaExportCollection : PdaSelvivikIdCollection
  {
    private SelvivikId _disciplineId;
    [DataMember]
    public SelvivikId DisciplineId
    {
      get { return _disciplineId; }
      set { _disciplineId = value; }
    }

    private Collection<string> _translationLanguages;
    [DataMember]
    public Collection<string> TranslationLanguages
    {
      // There is no setter, so callers add languages to the returned collection. The
      // three-argument constructor stores the caller's collection itself, which may be null.
      get { return _translationLanguages; }
    }

    public PdaExportCollection()
    {
      _translationLanguages = new Collection<string>();
    }

    public PdaExportCollection(SelvivikId disciplineId)
    {
      _disciplineId = disciplineId;
      _translationLanguages = new Collection<string>();
    }

    public PdaExportCollection(SelvivikId disciplineId,
                               PdaSelvivikIdCollection collection,
                               Collection<string> translationLanguages)
    {
      _disciplineId = disciplineId;
      _translationLanguages = translationLanguages;
      // A null source or one whose Items is null or empty adds nothing.
      if (collection != null && collection.Items != null && collection.Items.Count > 0)
      {
        for (int i = 0; i < collection.Items.Count; i++)
        {
          // Going through AddItem creates the inherited list on the first entry, because the
          // implicit base constructor left it null.
          AddItem(collection.Items[i]);
        }
      }
    }
  }

  /// <summary>
  /// Plain holder for a file count and a size in bytes; as Int32 the size is capped at
  /// 2,147,483,647.
  /// </summary>
  public class PdaFileInfo
  {
    private Int32 _fileSizeBytes;
    public Int32 NumberOfFiles
    {
      get { return _numberOfFiles; }
      set { _numberOfFiles = value; }
    }
    private Int32 _numberOfFiles;
    public Int32 FileSizeBytes
    {
      get { return _fileSizeBytes; }
      set { _fileSizeBytes = value; }
    }

    public PdaFileInfo()
    {
    }
  }
}
