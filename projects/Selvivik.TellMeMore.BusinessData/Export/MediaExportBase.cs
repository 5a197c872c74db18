/*
 * Holds the settings shared by media exports: a discipline, a level, the ids of the elements to
 * export and the translation languages. The parameterized constructor keeps the caller's
 * collection references, so later changes to those collections show through these properties. The
 * parameterless constructor builds everything fresh instead.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
namespace Selvivik.TellMeMore.BusinessData.Export 
{
  public class MediaExportBase
  {
    
    #region Properties

    private SelvivikId _disciplineId;
    public SelvivikId DisciplineId
    {
      get { return _disciplineId; }
      set { _disciplineId = value; }
    }
    private SelvivikId _levelId;
    public SelvivikId LevelId
    {
      get { return _levelId; }
      set { _levelId = value; }
    }
    private Collection<SelvivikId> _elementIds;
    public Collection<SelvivikId> ElementIds
    {
      get { return _elementIds; }
      set { _elementIds = value; }
    }

    private Collection<string> _translationLanguages;
    public Collection<string> TranslationLanguages
    {
      get { return _translationLanguages; }
      set { _translationLanguages = value; }
    }

    #endregion

    #region Methods

    private void ExportItemsCollection ()
    {
    }

    #endregion

    #region Constructors

    public MediaExportBase (Collection<SelvivikId> elementIds, 
                            SelvivikId disciplineId, 
                            SelvivikId levelId,
                            Collection<string> translationLanguages)
    {
      _elementIds = elementIds;
      _disciplineId = disciplineId;
      _levelId = levelId;
      _elementIds = ElementIds;
      _translationLanguages = translationLanguages;
    }

    /// <summary>
    /// The ids are built from String.Empty and both collections are new and empty, so none of the
    /// four properties starts out null.
    /// </summary>
    public MediaExportBase ()
    {
      _disciplineId = new SelvivikId(String.Empty);
      _levelId = new SelvivikId(String.Empty);
      _elementIds = new Collection<SelvivikId>();
      _translationLanguages = new Collection<string>();
    }

    #endregion
  }
}
