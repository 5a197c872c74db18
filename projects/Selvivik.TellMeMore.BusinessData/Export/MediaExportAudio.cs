/*
 * Extends MediaExportBase with a list of element names for audio exports. Both constructors run
 * Init, so ElementNames starts as a new empty collection whichever constructor is used.
 */
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Export 
{
  public class MediaExportAudio : MediaExportBase
  {
    #region Properties
    
    private Collection<string> _elementNames;
    public Collection<string> ElementNames
    {
      get { return _elementNames; }
      set { _elementNames = value; }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// The sequence ids are handed to the base as its element ids, so callers read them back
    /// through ElementIds.
    /// </summary>
    public MediaExportAudio (Collection<SelvivikId> sequenceIds,
                             SelvivikId disciplineId,
                             SelvivikId levelId,
                             Collection<string> translationLanguages)
        : base (sequenceIds, disciplineId, levelId, translationLanguages)
    {
      Init();
    }

    public MediaExportAudio()
    {
      Init();
    }

    private void Init()
    {
      _elementNames = new Collection<string>();
    }

    #endregion
  }
}
